/*
 * Runs a combination-lock panel: left and right move a highlight across interactiveObj, and E
 * either turns the highlighted number or, on a shotComDown element, closes the panel. After each
 * turn Test checks whether every digit under the numbers child is right. Once solved, the panel
 * lights only its shotComDown element, shows solvedObject, records its own name in inventoryList
 * and can point transitionDoor at another scene. Start restores that solved state from
 * inventoryList and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class combinationCtrl : MonoBehaviour
{
    CharCtrl ctrlChar;
    public GameObject[] interactiveObj;

    GameObject curChosen;
    public number numnum;
    public int curChoice;
    public bool solved;

    public shotComDown shutMeDown;

    private bool solvedOncer;

    Color chosen = Color.white;
    Color notChosen = Color.grey;

    public GameObject solvedObject;

    inventoryList listed;

    public bool changeScene;
    public string changeSceneTo;

    public DoorTrans transitionDoor;
    // Use this for initialization
    void Start()
    {
        ctrlChar = FindObjectOfType<CharCtrl>();
        // Highlight and Test run once before the object hides itself, so numnum or shutMeDown is
        // set and an already correct combination counts as solved.
        activate();
        Test();
        gameObject.SetActive(false);

        listed = FindObjectOfType<inventoryList>();
        // A name stored in inventoryList by an earlier solve puts the panel straight into its
        // solved look: only the shotComDown element is lit and solvedObject is shown.
        for (int i = 0;i < listed.testers.Count; i++)
        {
            if (listed.testers[i] == gameObject.name)
            {
                solved = true;
                for (int a = 0;a < interactiveObj.Length; a++)
                {
                    Image img = interactiveObj[a].gameObject.GetComponent<Image>();
                    if (interactiveObj[a].GetComponent<shotComDown>() != null)
                    {
                        img.color = chosen;
                        shutMeDown = interactiveObj[a].GetComponent<shotComDown>();
                    }
                    else
                    {
                        img.color = notChosen;
                    }
                }
                solvedObject.SetActive(true);
            }
        }
    }


    void Update()
    {
        if (!solved)
        {
            // Arrow keys are ignored while the inventory is open, because CharCtrl uses the same
            // keys there.
            if (!ctrlChar.InventoryActive)
            {
                if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
                {
                    curChoice++;
                    activate();
                }

                if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    curChoice--;
                    activate();
                }
            }
            // Set every frame while unsolved: inventory navigation stays blocked and CanInteract
            // stays on, so E keeps producing Interactive.
            ctrlChar.CanInventory = false;

            ctrlChar.CanInteract = true;
            if (numnum != null)
            {

                if (ctrlChar.Interactive)
                {
                    print("this is it");
                    // Turning a digit changes its state, then Test rechecks the whole code.
                    numnum.TurnMe();
                    Test();
                    ctrlChar.Interactive = false;
                }
            }
            else if(shutMeDown != null)
            {
                if (ctrlChar.Interactive)
                {
                    shutMeDown.Shutter();
                    ctrlChar.Interactive = false;
                }
            }
        }
        else
        {
            // After solving, E closes the panel through the shotComDown that the solved-state loop
            // stored.
            if (ctrlChar.Interactive)
            {
                shutMeDown.Shutter();
                ctrlChar.Interactive = false;
            }
            // solvedOncer limits this work, including the adder call, to one run per instance.
            if (!solvedOncer)
            {
                
                for (int i = 0; i < interactiveObj.Length; i++)
                {
                    Image img = interactiveObj[i].gameObject.GetComponent<Image>();
                    if (interactiveObj[i].GetComponent<shotComDown>() != null)
                    {
                        img.color = chosen;
                        shutMeDown = interactiveObj[i].GetComponent<shotComDown>();
                    }
                    else
                    {
                        img.color = notChosen;
                    }
                }
                solvedObject.SetActive(true);

                listed.adder(gameObject.name);
                if (changeScene)
                {
                    transitionDoor.level = changeSceneTo;
                }
                solvedOncer = true;
            }
        }
    }
    public void activate()
    {
        // Wraparound as in the inventory: with five elements 5 becomes 0 and -1 becomes 4. The
        // chosen element decides what E does: a number component makes it numnum and clears
        // shutMeDown, otherwise shutMeDown takes its shotComDown, which may be null.
        if (curChoice> interactiveObj.Length - 1)
        {
            curChoice = 0;
        }
        if (curChoice <= -1)
        {
            curChoice = interactiveObj.Length - 1;
        }
        for (int i = 0; i < interactiveObj.Length; i++)
        {
            
            Image img = interactiveObj[i].GetComponent<Image>();
            if(i == curChoice)
            {
                img.color = chosen;
                curChosen = interactiveObj[i].gameObject;
            }
            else
            {
                img.color = notChosen;
            }
        }
        if (curChosen.GetComponent<number>() != null)
        {
            numnum = curChosen.GetComponent<number>();
            shutMeDown = null;
            print("number found");
        }
        else
        {
            numnum = null;
            shutMeDown = curChosen.GetComponent<shotComDown>();
            print("number not found");
        }
    }

    void Test()
    {
        // Needs a child named numbers whose children all carry number. solved becomes true only
        // when rightCount equals the child count, e.g. three of four right leaves it unsolved;
        // with no children 0 equals 0 and it counts as solved. Nothing here sets solved back to
        // false.
        GameObject numbers = transform.Find("numbers").gameObject;
        int rightCount = 0;
        for (int i = 0; i < numbers.transform.childCount; i++)
        {
            number digit = numbers.transform.GetChild(i).GetComponent<number>();
            if (digit.right)
            {
                rightCount += 1;
            }
        }
        if (rightCount == numbers.transform.childCount)
        {
            solved = true;
        }
    }
}
