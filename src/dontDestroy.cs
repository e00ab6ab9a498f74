/*
 * Keeps the attached GameObject alive across scene loads, marking it once in Awake.
 */
using UnityEngine;

public class dontDestroy : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
