/*
 * At Start, runs the assigned ForceJoypadActionList on console platforms only; on other platforms
 * nothing happens.
 */
using UnityEngine;


public class ForceJoypadForConsole : MonoBehaviour {

    public  AC.ActionListAsset ForceJoypadActionList;
    // Use this for initialization
    void Start()
    {
        if (PlatformTools.IsConsole())
        {
            ForceJoypadActionList.Interact();
        }
    }
}
