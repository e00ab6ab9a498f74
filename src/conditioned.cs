/*
 * A lockable interactable: while the object named controller is in its trigger a prompt follows
 * SymbolHere, and E presses are handled in FixedUpdate. Unlocked, it just shows UnlockedTalk;
 * locked, Search compares the item highlighted in the open inventory with lockedSearcher and on a
 * match unlocks, plays a sound, enables turnOnners, can retarget transitionDoor and stores its
 * name in inventoryList. Start reads that list, so an object unlocked before comes back unlocked
 * with turnOnners on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class conditioned : MonoBehaviour {

    AudioSource aud;
    public AudioClip lockedAud;
    public AudioClip unLockedAud;

    bool InMySpace;
    public GameObject mySymbol;
    public GameObject SymbolHere;
    GameObject spot;
    CharCtrl charCtrl;
    public bool locked;
    public string lockedSearcher;
    Animator anim;
    GameObject inventory;

    string curstring;
    public bool DestroyOnInt;
    GameObject curObj;

    GameObject talk;
    Text texter;
    public string UnlockedTalk = "I unlocked it... yay";
    public string lockedTalk = "it's locked";
    public string wrong = "tha's not right";

    inventoryList listed;

    public List<GameObject> turnOnners;

    public bool changeScene;
    public string changeSceneTo;

    public DoorTrans transitionDoor;
    public bool Active = true;
    bool ResetOncer = true;
    // Use this for initialization
    void Start ()
    {
        // Needs an AudioSource on this object, MainCanvas children interactive, Inventory and talk
        // with TalkText, and fadeCanvas/fade.
        charCtrl = FindObjectOfType<CharCtrl>();
        aud = GetComponent<AudioSource>();
        GameObject canvas = GameObject.Find("MainCanvas").transform.Find("interactive").gameObject;
        inventory = GameObject.Find("MainCanvas").transform.Find("Inventory").gameObject;
        talk = GameObject.Find("MainCanvas").transform.Find("talk").gameObject;
        texter = talk.transform.Find("TalkText").GetComponent<Text>();
        GameObject spawnedObj = Instantiate(mySymbol, canvas.transform.position, canvas.transform.rotation);
        spawnedObj.transform.SetParent(canvas.transform);
        spot = spawnedObj;
        followGUI fol = spawnedObj.GetComponent<followGUI>();
        fol.follow = SymbolHere;
        spot.SetActive(false);

        anim = GameObject.Find("fadeCanvas").transform.Find("fade").GetComponent<Animator>();
        
        listed = FindObjectOfType<inventoryList>();
        // Names in testers mark objects already unlocked; a match clears locked and re-enables
        // every turnOnners entry.
        for (int i = 0; i < listed.testers.Count; i++)
        {
            if (listed.testers[i] == gameObject.name)
            {
                locked = false;
                for(int a = 0; a < turnOnners.Count; a++)
                {
                    turnOnners[a].SetActive(true);
                }    
            }
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        
        if (coll.gameObject.name == "controller")
        {
            print("this this");
            spot.SetActive(true);
            InMySpace = true;
            charCtrl.CanInteract = true;
            
        }

    }

    void FixedUpdate()
    {
        if (Active)
        {
            if (InMySpace)
            {
                if (charCtrl.Interactive)
                {
                    // Interactive is cleared on both branches, and again inside Search, so one
                    // press gives one response.
                    if (!locked)
                    {
                        talk.SetActive(true);
                        texter.text = UnlockedTalk;
                        charCtrl.Interactive = false;
                    }
                    else
                    {
                        Search();
                    }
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
            // Leaving hides the talk box along with any message this object showed.
            talk.SetActive(false);
        }
    }

    void Search()
    {
        // An item can be used only while the inventory panel is open; with it closed the player
        // gets the locked sound and lockedTalk.
        if (inventory.activeSelf)
        {
            // Takes the last child whose inventoryElem is active, which invchoice keeps to one; if
            // none is active, curstring and curObj keep their values from the previous search.
            for (int i = 0; i < inventory.transform.childCount; i++)
            {
                GameObject invChild = inventory.transform.GetChild(i).gameObject;

                inventoryElem Elem = invChild.GetComponent<inventoryElem>();
                if (Elem.active)
                {
                    curstring = Elem.ObjectName;
                    curObj = invChild;
                }
            }
            if (curstring == lockedSearcher)
            {
                locked = false;
                // DestroyOnInt removes the used inventory entry found by the loop above.
                if (DestroyOnInt)
                {
                    Destroy(curObj);
                }
                talk.SetActive(true);
                texter.text = UnlockedTalk;
                aud.clip = unLockedAud;
                aud.Play();
                for(int i = 0; i < turnOnners.Count;i++)
                {
                    turnOnners[i].SetActive(true);
                }

                if (changeScene)
                {
                    transitionDoor.level = changeSceneTo;
                }
                // Recording the name lets Start restore the unlocked state when the scene is
                // loaded again.
                listed.adder(gameObject.name);
            }
            else
            {
                talk.SetActive(true);
                texter.text = wrong;
            }

        }
        else
        {
            aud.clip = lockedAud;
            aud.Play();
            talk.SetActive(true);
            texter.text = lockedTalk;
        }
        print(curstring);
        charCtrl.Interactive = false;
    }

    
}
