using UnityEngine;

public class dontDestroy : MonoBehaviour
{
    public dontDestroy()
    {
    }

    private void Awake()
    {
        // Runs in Awake so the object is marked before any scene change.
        UnityEngine.Object.DontDestroyOnLoad(transform.gameObject);
    }
}
