/*
 * Copies global string 154 into global string 178 when StoreLocation runs.
 */
using UnityEngine;

public class StorePreviousBusLocation : MonoBehaviour
{
    void StoreLocation()
    {
        AC.GlobalVariables.SetStringValue(178, AC.GlobalVariables.GetStringValue(154, true));
    }
}
