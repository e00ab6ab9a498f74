/*
 * A Unity UI digit that steps through 0–9 on each TurnMe call, shows the value in its first
 * child's Text, and flags whether it matches rightNum.
 */
using UnityEngine;
using UnityEngine.UI;

public class number : MonoBehaviour {

    [HideInInspector]
    public int curNum;
    public int rightNum;
    public bool right;

    Text TextDisplayer;
    Image MyImage;
	void Start () {
        MyImage = GetComponent<Image>();
        // The first child must carry a Text component, or TurnMe fails when it writes the digit.
        TextDisplayer = transform.GetChild(0).GetComponent<Text>();
        // Sets the initial match state; the shown text is only written later, in TurnMe.
        right = curNum == rightNum;
    }

    public void TurnMe()
    {
        print("was done");
        // Cycles 0 to 9, so 9 wraps to 0. right is recomputed on every turn.
        curNum += 1;
        if (curNum > 9)
        {
            curNum = 0;
        }
        if (curNum <= -1)
        {
            curNum = 9;
        }

        if (curNum == rightNum)
        {
            right = true;
        }
        else
        {
            right = false;
        }
        TextDisplayer.text = curNum.ToString();
    }
}
