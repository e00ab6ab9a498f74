/*
 * Holds the start index that CharCtrl.Awake compares, as text, with the child names of startplaces
 * to place the player.
 */
using UnityEngine;

public class StartPlacer : MonoBehaviour {

    public int starter;
}
