/*
 * Writes whether this door is the correct one into global boolean 183.
 */
using UnityEngine;

public class MazeDoor:  MonoBehaviour
{
    public GameObject DoorMarker;
    public int DoorID;
    public bool Correct;

    public void ValidateDoor()
    {
        AC.GlobalVariables.SetBooleanValue(183, Correct, true);
    }
}
