/*
 * Runs a door that, when the object named "controller" stands in its trigger and interacts, either
 * loads another scene or tries to unlock itself with the selected inventory item. Start looks up
 * the MainCanvas panels and creates an on-screen symbol that tracks SymbolHere; the trigger
 * callbacks show or hide that symbol and set InMySpace and CharCtrl.CanInteract. FixedUpdate acts
 * on CharCtrl.Interactive and clears it, so one press is handled once. An unlocked door starts the
 * fade and loads the scene one second later through openDoor; a locked door calls Search, which
 * shows a talk message that stopTalk hides after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DoorTrans : MonoBehaviour
{
    AudioSource aud;
    public AudioClip lockedAud;
    public AudioClip unLockedAud;
    /// <summary>
    /// When false, FixedUpdate ignores interaction with this door.
    /// </summary>
    public bool Active = true;
    bool ResetOncer = true;

    bool InMySpace;
    public GameObject mySymbol; //the symbol must have the followGUI script on it to anchor the pic in the canvas
    public GameObject SymbolHere; //the actual position of where the anchor-symbol will remain over time.

    GameObject spot;

    CharCtrl charCtrl;

    public bool locked;

    /// <summary>
    /// ObjectName an active inventory element must have for Search to unlock the door.
    /// </summary>
    public string lockedSearcher;
    /// <summary>
    /// Scene name passed to SceneManager.LoadScene in openDoor.
    /// </summary>
    public string level;
    /// <summary>
    /// Copied into StartPlacer.starter just before the scene loads.
    /// </summary>
    public int Where;

    public string UnlockedTalk = "I unlocked it... yay";
    public string lockedTalk = "it's locked";

    public string wrong = "tha's not right";
    StartPlacer placer;
    Animator anim;
    GameObject inventory;
    /// <summary>
    /// Not cleared before a search, so with no active element it keeps the name found by an earlier
    /// Search.
    /// </summary>
    string curstring;
    /// <summary>
    /// When set, the inventory entry that unlocked the door is destroyed.
    /// </summary>
    public bool DestroyOnInt;
    GameObject curObj;

    GameObject talk;
    Text texter;

    // Use this for initialization
    void Start()
    {
        charCtrl = FindObjectOfType<CharCtrl>();
        aud = GetComponent<AudioSource>();

        // The symbol is parented here, and openDoor destroys every child of this panel before
        // loading.
        GameObject canvas = GameObject.Find("MainCanvas").transform.Find("interactive").gameObject;
        inventory = GameObject.Find("MainCanvas").transform.Find("Inventory").gameObject;

        talk = GameObject.Find("MainCanvas").transform.Find("talk").gameObject;

        texter = talk.transform.Find("TalkText").GetComponent<Text>();


        GameObject canvasSymbol = Instantiate(mySymbol, canvas.transform.position, canvas.transform.rotation);

        canvasSymbol.transform.SetParent(canvas.transform);
        spot = canvasSymbol;

        followGUI foll = canvasSymbol.GetComponent<followGUI>();
        // mySymbol must carry followGUI or this line throws.
        foll.follow = SymbolHere;

        // Hidden until the controller enters the trigger.
        spot.SetActive(false);

        placer = GameObject.Find("MainCanvas").GetComponent<StartPlacer>();

        anim = GameObject.Find("fadeCanvas").transform.Find("fade").GetComponent<Animator>();
    }

    void OnTriggerEnter(Collider coll)
    {
        // Only the object named "controller" counts as the player.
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
        if (Active && InMySpace && charCtrl.Interactive)
        {
            if (!locked)
            {
                // The scene loads one second after the fade animation is started on the next line.
                StartCoroutine(openDoor(1));

                anim.SetBool("fadeIn", true);

                charCtrl.stop = true;
                print("nine");

                aud.clip = unLockedAud;
                aud.Play();

                charCtrl.Interactive = false;
            }
            else
            {
                // A successful Search only sets locked to false; the door opens on the next
                // interaction.
                Search();

                aud.clip = lockedAud;
                aud.Play();
            }
            // Cleared in both branches so the same press is not handled again next FixedUpdate.
            charCtrl.Interactive = false;
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.name == "controller")
        {
            StopCoroutine(stopTalk(2));
            charCtrl.CanInteract = false;
            spot.SetActive(false);
            InMySpace = false;
        }
    }

    /// <summary>
    /// The loop keeps the last child whose inventoryElem is active, e.g. children A (active), B, C
    /// (active) give C's ObjectName. With the inventory panel hidden, the plain locked message is
    /// shown instead.
    /// </summary>
    void Search()
    {
        if (inventory.activeSelf)
        {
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
                if (DestroyOnInt)
                {
                    Destroy(curObj);
                }

                talk.SetActive(true);
                texter.text = UnlockedTalk;
            }
            else
            {
                talk.SetActive(true);
                texter.text = wrong;
            }
        }
        else
        {
            talk.SetActive(true);
            texter.text = lockedTalk;
        }
        print(curstring);
        // Hides the talk panel after two seconds.
        StartCoroutine(stopTalk(2));
        charCtrl.Interactive = false;

    }


    IEnumerator stopTalk(float wait)
    {
        yield return new WaitForSeconds(wait);
        talk.SetActive(false);
    }

    IEnumerator openDoor(float wait)
    {
        yield return new WaitForSeconds(wait);

        GameObject canvas = GameObject.Find("MainCanvas").transform.Find("interactive").gameObject;
        // Removes all interactive symbols, this door's included, before the scene changes.
        for (int i = 0; i < canvas.transform.childCount; i++)
        {
            GameObject symbol = canvas.transform.GetChild(i).gameObject;
            Destroy(symbol);
        }


        placer.starter = Where;

        GameObject talk = GameObject.Find("MainCanvas").transform.Find("talk").gameObject;
        if (inventory.activeSelf)
        {
            inventory.SetActive(false);
        }

        if (talk.activeSelf)
        {
            talk.SetActive(false);
        }

        SceneManager.LoadScene(level);
    }
}
