using UnityEngine;

public class followGUI : MonoBehaviour
{
    public GameObject follow;
    // Update is called once per frame
    void Update()
    {
        // Converts the world position to screen pixels every frame. This matches a screen-space
        // overlay canvas.
        gameObject.transform.position = Camera.main.WorldToScreenPoint(follow.transform.position);
    }
}
