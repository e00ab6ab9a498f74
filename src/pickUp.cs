/*
 * Lets the object named "controller" pick this object up by interacting inside its trigger,
 * putting a copy of adderObject under the MainCanvas Inventory panel. Start finds the canvas
 * panels, the character's Animator, the pickupper and the inventoryList, builds a hidden symbol
 * that tracks SymbolHere, and hides this object if its name is already in the list. FixedUpdate
 * calls AddMe on interaction and clears CharCtrl.Interactive. AddMe does nothing when a copy is
 * already in the inventory; otherwise it adds one, stops the character, starts the "pickup"
 * animation, hands this object to pickupper and records its name.
 */
using UnityEngine;
using UnityEngine.UI;

public class pickUp : MonoBehaviour
{
    public bool Active = true;
    bool ResetOncer = true;

    bool InMySpace;
    public GameObject mySymbol; //the symbol must have the followGUI script on it to anchor the pic in the canvas
    public GameObject SymbolHere; //the actual position of where the anchor-symbol will remain over time.

    GameObject spot;

    CharCtrl charCtrl;

    GameObject inventory;

    public GameObject adderObject;

    Animator anim;

    pickupper pick;

    inventoryList listed;
    // Use this for initialization
    void Start()
    {
        charCtrl = FindObjectOfType<CharCtrl>();
        GameObject controller = GameObject.Find("controller");
        GameObject rotater = controller.transform.Find("Rotater").gameObject;
        anim = rotater.transform.Find("prota").GetComponent<Animator>();



        GameObject canvas = GameObject.Find("MainCanvas").transform.Find("interactive").gameObject;
        inventory = GameObject.Find("MainCanvas").transform.Find("Inventory").gameObject;

        GameObject canvasSymbol = Instantiate(mySymbol, canvas.transform.position, canvas.transform.rotation);

        canvasSymbol.transform.SetParent(canvas.transform);
        spot = canvasSymbol;

        followGUI foll = canvasSymbol.GetComponent<followGUI>();
        foll.follow = SymbolHere;

        spot.SetActive(false);

        pick = FindObjectOfType<pickupper>();
        listed = FindObjectOfType<inventoryList>();

        // Matching is by gameObject.name, so every pickup sharing a name is hidden once that name
        // is recorded.
        for (int i = 0; i < listed.testers.Count; i++)
        {
            if(listed.testers[i] == gameObject.name)
            {
                gameObject.SetActive(false);
            }
        }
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

    void FixedUpdate()
    {

        if (Active && InMySpace && charCtrl.Interactive)
        {
            AddMe();
            charCtrl.Interactive = false;
        }

    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.name == "controller")
        {
            charCtrl.CanInteract = false;
            spot.SetActive(false);
            InMySpace = false;
        }
    }

    void AddMe()
    {
        bool check = true;

        // With adderObject named "Key", an existing child "Key(Clone)" keeps check false and
        // nothing is added.
        for (int i = 0; i < inventory.transform.childCount; i++)
        {
            // Instantiated copies get "(Clone)" added to their name.
            if (inventory.transform.GetChild(i).name == adderObject.name + "(Clone)")
            {
                check = false;
            }
        }

        if (check)
        {
            GameObject go = Instantiate(adderObject, inventory.transform.position, inventory.transform.rotation);
            go.transform.SetParent(inventory.transform);
            charCtrl.stop = true;
            anim.SetBool("pickup", true);
            // This object is passed to pickupper instead of being destroyed here.
            pick.destroyer = gameObject;
            listed.adder(gameObject.name);
            // Only the prompt symbol is destroyed; the object itself stays until pickupper acts on
            // it.
            Destroy(spot);
        }
    }
}
