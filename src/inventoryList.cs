/*
 * Holds names of picked-up objects; pickUp adds to it and hides matching objects on start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class inventoryList : MonoBehaviour
{

    public List<string> testers;


    public void adder(string name)
    {
        testers.Add(name);
    }
}
