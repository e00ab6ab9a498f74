/*
 * Describes one inventory entry: the name DoorTrans matches, and a selection flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class inventoryElem : MonoBehaviour
{
    public string ObjectName;

    public bool active;

}
