/*
 * Gives callers three actions: play this object's AudioSource, flip the player's stop flag, and
 * load levelToLoad with the cursor shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class cutscene : MonoBehaviour
{
    AudioSource sourcer;

    CharCtrl ctrlChar;

    public string levelToLoad;
    void Start()
    {
        ctrlChar = FindObjectOfType<CharCtrl>();
        sourcer = GetComponent<AudioSource>();
    }

    public void playSound()
    {
        sourcer.Play();
    }

    public void stopper()
    {
        // A toggle: one call freezes the player and a second call releases it.
        ctrlChar.stop = !ctrlChar.stop;
    }
    public void scener()
    {
        SceneManager.LoadScene(levelToLoad);
        Cursor.visible = true;
    }
}
