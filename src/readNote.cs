using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Note: interact opens the shared reader panel with this note's text and image, and a second press
/// closes it.
/// </summary>
public class readNote : MonoBehaviour
{
    AudioSource aud;
    public AudioClip MyClippy;
    public bool Active = true;
    bool ResetOncer = true;

    bool InMySpace;
    bool oncer = false;
    public GameObject mySymbol; //the symbol must have the followGUI script on it to anchor the pic in the canvas
    public GameObject SymbolHere; //the actual position of where the anchor-symbol will remain over time.

    GameObject spot;

    CharCtrl charCtrl;

    //the text asset lets you put just a txt asset here and increase it's size if we wanna make a bigger reading note later.
    public TextAsset text;

    //image for an image section of it.
    public Sprite image;

    GameObject ReadMe;
    Text ReadText;
    Image BG;

    // Use this for initialization
    void Start()
    {
        charCtrl = FindObjectOfType<CharCtrl>();
        aud = GetComponent<AudioSource>();

        GameObject canvas = GameObject.Find("MainCanvas").transform.Find("interactive").gameObject;
        ReadMe = GameObject.Find("MainCanvas").transform.Find("reader").gameObject;
        ReadText = GameObject.Find("MainCanvas").transform.Find("reader").transform.Find("Text").GetComponent<Text>();
        BG = GameObject.Find("MainCanvas").transform.Find("reader").transform.Find("Image").GetComponent<Image>();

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
            charCtrl.CanInteract = true;
            spot.SetActive(true);
            InMySpace = true;
        }
    }

    void FixedUpdate()
    {
        if (Active && InMySpace && charCtrl.Interactive)
        {
            // The open state is read from the shared panel, so a press closes any open note, not
            // only this one.
            if (!ReadMe.activeSelf)
            {
                print("poop");
                // The character stays stopped while reading and is only released when the panel is
                // closed by a press.
                charCtrl.stop = true;
                // The whole TextAsset is shown, so longer notes just mean a bigger file.
                ReadText.text = text.ToString();
                BG.sprite = image;

                ReadMe.SetActive(true);

                aud.clip = MyClippy;
                aud.Play();
            }
            else
            {
                charCtrl.stop = false;
                ReadMe.SetActive(false);
            }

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
            // Clearing Interactive on exit discards a press made at the moment of leaving.
            charCtrl.Interactive = false;
        }
    }
}
