/*
 * Opens a combination panel when the object named controller stands in this trigger and interacts.
 * Start spawns a prompt symbol under MainCanvas/interactive that follows SymbolHere and is shown
 * only while the player is inside. Interaction activates Combo, freezes the player and sets Active
 * false, so it cannot reopen until shotComDown.Shutter or leaving the trigger sets Active back to
 * true.
 */
using UnityEngine;

public class StartCombi : MonoBehaviour
{
    public bool Active = true;
    bool InMySpace;
    bool oncer;
    bool ResetOncer = true;
    public GameObject mySymbol;
    public GameObject SymbolHere;
    [HideInInspector]
    public GameObject spot;
    CharCtrl charCtrl;
    public GameObject Combo;
    // Use this for initialization
    void Start()
    {
        charCtrl = FindObjectOfType<CharCtrl>();
        GameObject canvas = GameObject.Find("MainCanvas").transform.Find("interactive").gameObject;
        GameObject spawnedObj = Instantiate(mySymbol, canvas.transform.position, canvas.transform.rotation);
        spawnedObj.transform.SetParent(canvas.transform);
        spot = spawnedObj;
        followGUI fol = spawnedObj.GetComponent<followGUI>();
        fol.follow = SymbolHere;
        spot.SetActive(false);
    }

    void OnTriggerEnter(Collider coll)
    {
        
        if (coll.gameObject.name == "controller")
        {
            charCtrl.CanInteract = true;
            spot.SetActive(true);
            InMySpace = true;
        }

    }

    void Update()
    {
        if (Active)
        {
            if (InMySpace)
            {
                if (charCtrl.Interactive)
                {
                    Combo.SetActive(true);
                    charCtrl.stop = true;
                    Active = false;
                    // CanInteract stays true so E keeps producing Interactive for the panel, and
                    // Interactive is cleared to consume this press.
                    charCtrl.CanInteract = true;
                    charCtrl.Interactive = false;
                }

            }
        }
        
    }

    private void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.name == "controller")
        {
            charCtrl.CanInteract = false;
            spot.SetActive(false);
            InMySpace = false;
            Active = true;
        }
    }
}
