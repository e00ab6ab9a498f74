/*
 * Shows text in the shared talk box under MainCanvas as soon as the scene starts; stopDialogue
 * hides the box again.
 */
using UnityEngine;
using UnityEngine.UI;

public class finalStart : MonoBehaviour
{
    GameObject talk;
    Text texter;
    public string text;
    // Use this for initialization
    void Start()
    {
        GameObject canvas = GameObject.Find("MainCanvas").gameObject;
        talk = canvas.transform.Find("talk").gameObject;
        texter = talk.transform.Find("TalkText").GetComponent<Text>();
        texter.text = text;
        talk.SetActive(true);
    }

    void stopDialogue()
    {
        talk.SetActive(false);
    }
}
