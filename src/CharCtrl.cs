using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CharCtrl : MonoBehaviour
{
    public float speed;
    public CharacterController controller;
    public GameObject rotater;
    public GameObject AnimHolder;
	Animator anim;
    /// <summary>
    /// When true, Update skips all movement; menus and other scripts set and clear it to freeze the
    /// player.
    /// </summary>
    public bool stop;
    Camera _camera;
    public float gravity = 20;
    Vector3 moveDirection = Vector3.zero;
    [HideInInspector]
    public bool CanInteract;
    /// <summary>
    /// Set in FixedUpdate when E was pressed while CanInteract was true; interactable scripts reset
    /// it to false once they act on it.
    /// </summary>
    public bool Interactive;
    bool interactiveWait;
    bool InteractivePressed;
    public bool CanInventory = true;

    bool Paused;
    GameObject PauseMenu;
    int pauseMenuChoice;
    public pauseElem Pelem;

    GameObject inventory;
    [HideInInspector]
    public bool InventoryActive;
    public Color ChosenColor;
    public Color NotChosenColor;
    public int curChoice;
    private bool InvOncer;

    private StartPlacer placer;
    // Use this for initialization
    void Awake()
    {
        controller = GetComponent<CharacterController>();
        anim = AnimHolder.GetComponent<Animator>();
        _camera = Camera.main;
        // Awake needs a MainCanvas with PauseMenu and Inventory children and a startplaces object;
        // if MainCanvas or startplaces cannot be found, the .gameObject access throws.
        GameObject main = GameObject.Find("MainCanvas").gameObject;
        placer = main.GetComponent<StartPlacer>();
       
        PauseMenu = main.transform.Find("PauseMenu").gameObject;
        inventory = main.transform.Find("Inventory").gameObject;
        PauseMenu.SetActive(false);
        GameObject startPlaces = GameObject.Find("startplaces").gameObject;
        // Moves the player to the startplaces child whose name equals StartPlacer.starter as text,
        // e.g. starter 2 matches a child named "2"; with no match the scene position stays, and
        // with several matches the last one wins.
        for(int i = 0;i < startPlaces.transform.childCount; i++)
        {
            if(placer.starter.ToString() == startPlaces.transform.GetChild(i).name)
            {
                transform.position = startPlaces.transform.GetChild(i).transform.position;
                print("found");
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!stop)
        {
            // Input is read only on the ground, so in the air moveDirection keeps its last
            // horizontal value while its y keeps falling.
            if (controller.isGrounded)
            {
                Vector3 forward = _camera.transform.TransformDirection(Vector3.forward);
                forward.y = 0;
                forward = forward.normalized;
                // Turning the flattened forward 90 degrees about the up axis gives right; forward
                // (0,0,1) yields right (1,0,0).
                Vector3 right = new Vector3(forward.z, 0, -forward.x);

                float hInput = Input.GetAxis("Horizontal");
                float vInput = Input.GetAxis("Vertical");
                moveDirection = hInput * right + vInput * forward;
                moveDirection *= speed;
            }

            // Only x and z are tested, so falling speed alone never counts as walking.
            float moveMagX = Mathf.Abs(moveDirection.x);
            float moveMagZ = Mathf.Abs(moveDirection.z);
            if (moveMagX > 0.1 || moveMagZ > 0.1)
            {
                Quaternion dir = Quaternion.LookRotation(moveDirection);
                // Keeping only the y and w parts leaves just the turn about the vertical axis, so
                // the falling y in moveDirection does not tilt the model.
                Quaternion XZonly = new Quaternion(0, dir.y, 0, dir.w);
                rotater.transform.rotation = Quaternion.Slerp(rotater.transform.rotation, XZonly, Time.deltaTime * 10);
                anim.SetBool("walk", true);
            }
            else
            {
                anim.SetBool("walk", false);
            }
            // Gravity builds up in y every frame; on the ground it restarts from zero because
            // moveDirection is rebuilt, while airborne with gravity 20 it reaches about -10 after
            // half a second.
            moveDirection.y -= gravity * Time.deltaTime;
            controller.Move(moveDirection * Time.deltaTime);
        }
        else
        {
            if (rotater.activeSelf)
            {
                anim.SetBool("walk", false);
            }
            
        }

        // The press is only latched here; FixedUpdate turns it into Interactive, so a press
        // between physics steps is kept until the next step.
        if (Input.GetKeyDown(KeyCode.E))
        {
            InteractivePressed = true;
        }

        if (Input.GetKeyDown(KeyCode.I))
        {
            // Opening resets the highlight to the first slot and freezes movement; closing sets
            // stop to false even if another script had set it.
            InventoryActive = !InventoryActive;
            if (InventoryActive)
            {
                inventory.SetActive(true);
                stop = true;
                curChoice = 0;
                invchoice();
            }
            else
            {
                inventory.SetActive(false);
                stop = false;
            }
        }

        if (CanInventory)
        {
            if (inventory)
            {
                // Left and right step the inventory highlight whenever CanInventory is true,
                // whether or not the inventory panel is shown.
                if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
                {
                    curChoice++;
                    invchoice();
                    InvOncer = false;
                }
                if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    curChoice--;
                    invchoice();
                    InvOncer = false;
                }
            }
        }

       
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Pausing resets the highlight to the first entry, freezes movement and clears
            // CanInteract; unpausing only unfreezes and hides the menu.
            Paused = !Paused;
            if (Paused)
            {
                pauseMenuChoice = 0;
                stop = true;
                PauseMenu.SetActive(true);
                pauseChoice();
                CanInteract = false;
            }
            else
            {
                stop = false;
                PauseMenu.SetActive(false);
            }
        }
        
        if (Paused)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                // Runs the action of the entry that pauseChoice last highlighted and stored in
                // Pelem.
                Pelem.elem();
            }
            if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
            {
                pauseMenuChoice--;
                pauseChoice();
            }
            if(Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
            {
                pauseMenuChoice++;
                pauseChoice();
            }
        }
    }

    private void FixedUpdate()
    {
        // Consumes the latched press once per physics step; without CanInteract the press is
        // dropped.
        if (InteractivePressed)
        {
            if (CanInteract)
            {
                Interactive = true;
                print("interacted");
            }
            InteractivePressed = false;
        }
    }

    public void Dying()
    {
        anim.SetBool("dead",true);
    }
    public void DyingReset()
    {
        anim.SetBool("dead", false);
    }

    IEnumerator intWait(float wait)
    {
        
        yield return new WaitForSeconds(wait);
        interactiveWait = false;
    }

    /// <summary>
    /// Wraps curChoice into range, e.g. with three slots 3 becomes 0 and -1 becomes 2, then colours
    /// every slot and marks only the chosen inventoryElem active, which conditioned.Search reads.
    /// Each child needs an Image and an inventoryElem.
    /// </summary>
    void invchoice()
    {
        if (curChoice > inventory.transform.childCount - 1)
        {
            curChoice = 0;
        }
        if (curChoice <= -1)
        {
            curChoice = inventory.transform.childCount - 1;
        }
        for (int i = 0;i < inventory.transform.childCount; i++)
        {
            Image icon = inventory.transform.GetChild(i).GetComponent<Image>();
            inventoryElem Elem = icon.GetComponent<inventoryElem>();
            if (i == curChoice)
            {
                icon.color = ChosenColor;
                Elem.active = true;
            }
            else
            {
                icon.color = NotChosenColor;
                Elem.active = false;
            }
        }
    }

    /// <summary>
    /// Same wraparound over the pause menu's children, e.g. with four entries -1 becomes 3; the
    /// highlighted entry turns red, is stored in Pelem and flagged activated, and the rest turn
    /// white.
    /// </summary>
    void pauseChoice()
    {
        if (pauseMenuChoice > PauseMenu.transform.childCount - 1)
        {
            pauseMenuChoice = 0;
        }
        if (pauseMenuChoice <= -1)
        {
            pauseMenuChoice = PauseMenu.transform.childCount - 1;
        }
        for (int i = 0; i < PauseMenu.transform.childCount; i++)
        {
            Text text = PauseMenu.transform.GetChild(i).GetComponent<Text>();
            
            if (i == pauseMenuChoice)
            {
                Pelem = text.GetComponent<pauseElem>();
                text.color = Color.red;
                Pelem.activated = true;
            }
            else
            {
                text.color = Color.white;
                text.GetComponent<pauseElem>().activated = false;
            }
        }
    }
}
