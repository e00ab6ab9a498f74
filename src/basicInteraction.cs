/*
 * Shows a floating prompt symbol while the object named controller is inside this trigger, but an
 * interaction here only clears the Interactive flag with no further effect. Start spawns the
 * symbol from mySymbol under MainCanvas/interactive and points its followGUI at SymbolHere.
 */
using UnityEngine;
using UnityEngine.UI;

public class basicInteraction : MonoBehaviour {
    public bool Active = true;
    bool InMySpace;
    bool oncer;
    bool ResetOncer = true;
    public GameObject mySymbol;
    public GameObject SymbolHere;
    GameObject spot;
    CharCtrl charCtrl;
    // Use this for initialization
    void Start()
    {
        charCtrl = FindObjectOfType<CharCtrl>();
        GameObject canvas = GameObject.Find("MainCanvas").transform.Find("interactive").gameObject;
        GameObject spawnedObj = Instantiate(mySymbol, canvas.transform.position, canvas.transform.rotation);
        // Assigning parent keeps the symbol's world position, as SetParent with its default
        // argument does.
        spawnedObj.transform.parent = canvas.transform;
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
                    

                    // Clearing the flag consumes the press so it does not stay set for other
                    // listeners.
                    charCtrl.Interactive = false;
                }
                
            }
            
        }
        
    }

    private void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.name == "controller")
        {
            // Leaving also clears CanInteract, so E presses are dropped until another trigger sets
            // it again.
            charCtrl.CanInteract = false;
            spot.SetActive(false);
            InMySpace = false;
            
        }
    }
}
