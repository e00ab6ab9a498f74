/*
 * Drives a menu screen: on start it moves itself last among its siblings and destroys any
 * MainCanvas found. Its public methods quit the application, or load leveltoLoad either at once or
 * one second after starting the fade, hiding the cursor first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class menu : MonoBehaviour
{
    public string leveltoLoad;

    public Animator anim;
    // Use this for initialization
    void Start()
    {
        transform.SetAsLastSibling();

        if (GameObject.Find("MainCanvas") != null)
        {
            GameObject mainCanvas = GameObject.Find("MainCanvas").gameObject;
            Destroy(mainCanvas);
        }
    }

    public void quit()
    {
        Application.Quit();
    }

    public void loadAlevel()
    {
        StartCoroutine(levelLoad(1));
        anim.SetBool("fadeIn", true);
    }

    IEnumerator levelLoad(float wait)
    {
        yield return new WaitForSeconds(wait);
        Cursor.visible = false;
        SceneManager.LoadScene(leveltoLoad);
    }

    public void loadAnotherlevel()
    {
        SceneManager.LoadScene(leveltoLoad);
    }
}
