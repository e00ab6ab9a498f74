/*
 * Shows a fixed line of talk text when the object named "controller" interacts inside this
 * object's trigger. Start finds the talk panel and builds a hidden symbol that tracks SymbolHere.
 * oncer allows the text to be shown once per visit: entering and leaving both reset it, and
 * leaving also hides the talk panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class talkAbout : MonoBehaviour
{
    public bool Active = true;
    bool ResetOncer = true;

    bool InMySpace;
    /// <summary>
    /// Set once the text is shown; blocks repeats until the controller re-enters.
    /// </summary>
    bool oncer = false;
    public GameObject mySymbol; //the symbol must have the followGUI script on it to anchor the pic in the canvas
    public GameObject SymbolHere; //the actual position of where the anchor-symbol will remain over time.

    GameObject spot;

    CharCtrl charCtrl;

    /// <summary>
    /// A plain string shown as is in TalkText.
    /// </summary>
    public string textAsset;
    GameObject talk;
    Text texter;

    // Use this for initialization
    void Start()
    {
        charCtrl = FindObjectOfType<CharCtrl>();

        GameObject canvas = GameObject.Find("MainCanvas").transform.Find("interactive").gameObject;
        talk = GameObject.Find("MainCanvas").transform.Find("talk").gameObject;

        texter = talk.transform.Find("TalkText").GetComponent<Text>();

        GameObject canvasSymbol = Instantiate(mySymbol, canvas.transform.position, canvas.transform.rotation);

        canvasSymbol.transform.SetParent(canvas.transform);
        spot = canvasSymbol;

        followGUI foll = canvasSymbol.GetComponent<followGUI>();
        foll.follow = SymbolHere;

        spot.SetActive(false);
    }


    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.name == "controller")
        {
            spot.SetActive(true);
            InMySpace = true;
            oncer = false;
            charCtrl.CanInteract = true;
        }
    }

    void FixedUpdate()
    {
        // All four must hold; !oncer stops a second press from re-showing the text during the same
        // visit.
        if (Active && InMySpace && charCtrl.Interactive && !oncer)
        {
            print("poot");
            texter.text = textAsset;
            talk.SetActive(true);
            // Cleared so the press is consumed here.
            charCtrl.Interactive = false;
            oncer = true;
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.name == "controller")
        {
            spot.SetActive(false);
            InMySpace = false;
            oncer = false;
            charCtrl.CanInteract = false;
            // Leaving the trigger closes the talk panel even if it was opened elsewhere.
            talk.SetActive(false);
        }
    }
}
