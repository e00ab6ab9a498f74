/*
 * One pause menu entry: CharCtrl flags the highlighted entry activated and calls elem on E. An
 * entry can fade out and load leveltoLoad, quit the application, or do both when both flags are
 * set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class pauseElem : MonoBehaviour
{
    [HideInInspector]
    public bool activated;

    public bool LoadLevel;
    public string leveltoLoad;
    Animator anim;

    public bool Quit;
    public void elem()
    {
        print("wasRun: " + gameObject.name);
        if (LoadLevel)
        {
            anim = GameObject.Find("fadeCanvas").transform.Find("fade").GetComponent<Animator>();
            // The coroutine waits one second while the fadeIn animation plays, then loads the
            // scene.
            StartCoroutine(levelLoad(1f));
            anim.SetBool("fadeIn", true);
        }
        if (Quit)
        {
            Application.Quit();
        }
    }

    public IEnumerator restartWait(float Wait)
    {
        yield return new WaitForSeconds(Wait);
        GameObject main = GameObject.Find("MainCanvas").gameObject;
        main.SetActive(false);
    }

    IEnumerator levelLoad(float wait)
    {

        yield return new WaitForSeconds(wait);
        GameObject canvas = GameObject.Find("MainCanvas").transform.Find("interactive").gameObject;
        // Destroys every prompt symbol that interactables parented under MainCanvas/interactive
        // before the new scene loads.
        for (int i = 0;i < canvas.transform.childCount; i++)
        {
            GameObject symbol = canvas.transform.GetChild(i).gameObject;
            Destroy(symbol);
        }
        Cursor.visible = true;
        SceneManager.LoadScene(leveltoLoad);
    }

}
