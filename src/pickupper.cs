/*
 * Gives two public steps for a pickup: desser destroys the destroyer object and clears the pickup
 * animation flag, and Unstop lets the player move again.
 */
using UnityEngine;

public class pickupper : MonoBehaviour
{
    public GameObject destroyer;
    CharCtrl ctrlChar;
    Animator anim;
    // Use this for initialization
    void Start()
    {
        ctrlChar = FindObjectOfType<CharCtrl>();
        anim = GetComponent<Animator>();
    }
    public void desser()
    {
        Destroy(destroyer);
        anim.SetBool("pickup", false);
       
    }
    public void Unstop()
    {
        ctrlChar.stop = false;
    }
}
