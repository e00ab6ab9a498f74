/*
 * When the object named controller enters this trigger, hides the shared talk box and sets
 * StartCutscene on the assigned Animator to begin the cutscene animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class startCutscene : MonoBehaviour
{
    GameObject talk;
    public Animator anim;
    // Use this for initialization
    void Start()
    {
        GameObject canvas = GameObject.Find("MainCanvas").gameObject;
        talk = canvas.transform.Find("talk").gameObject;
    }
    public void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.name == "controller")
        {
            talk.SetActive(false);
            anim.SetBool("StartCutscene",true);
        }
    }
}
