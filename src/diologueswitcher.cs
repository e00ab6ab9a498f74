/*
 * Puts its text into the shared talk box and shows it whenever the object named controller enters
 * this trigger; the box is found under MainCanvas as talk/TalkText in Start, and nothing here
 * hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class diologueswitcher : MonoBehaviour
{GameObject talk;
    Text texter;
    public string text;
    // Use this for initialization
    void Start()
    {
        GameObject canvas = GameObject.Find("MainCanvas").gameObject;
        talk = canvas.transform.Find("talk").gameObject;
        texter = talk.transform.Find("TalkText").GetComponent<Text>();
    }

    void OnTriggerEnter(Collider coll)
    {

        if (coll.gameObject.name == "controller")
        {
            texter.text = text;
            talk.SetActive(true);
        }

    }
}
