/*
 * On start, moves its object last among its siblings.
 */
using UnityEngine;

public class moveToBottom : MonoBehaviour {
    void Start()
    {
        transform.SetAsLastSibling();
    }
}
