using System.Collections.Generic;
using UnityEngine;
using AC;

public class MazeRandomDoors:MonoBehaviour
{
    public GameObject [] Doors;
    //0: left enabled door, 1: right enabled door (no Z switch), 2: right edible door (with Zswitch
    public GameObject[] EnabledDoors;
    //0: enabledDoorIdx=0 of EnaledDoors
    //1: enabledDoorIdx=1 of EnaledDoors
    public AC.Interaction[] ReachDoorInteractions;

    public GameObject correctDoor;
    private bool correctDoorChosen = false;

    public List<int> EnabledDoorsId = new List<int>();

    public void Start()
    {
        // Sized to all doors; slots for inactive doors stay null.
        EnabledDoors = new GameObject[Doors.Length]; //0,1: locked doors on the right (0: not dynamic, 1: dynamic)
        AC.LocalVariables.SetIntegerValue(17, 0);// viene utilizzata in Put Guy (moveTo)
        AC.GlobalVariables.SetBooleanValue(183, false, true);
        // Only doors active at Start count, so their scene activation must be set before this
        // runs.
        RandomizeDoors();
    }

    private void RandomizeDoors()
    {
        /********DOORS RANDOMIZATION*************/
        int doorId = 0, idx = 0;// door id overall on Doors, id of active doors on enabled doors
        // EnabledDoorsId keeps the index into Doors of each active door, in order.
        foreach(GameObject door in Doors)
        {
            if (door.activeInHierarchy)
            {
                EnabledDoorsId.Add(doorId);
                EnabledDoors[idx++] = door;
            }
            doorId++;
        }
    }

    public GameObject GetCorrectExit()
    {
        if (!correctDoorChosen)
        {
            // The second active door is always the correct exit, so at least two active doors are
            // needed.
            correctDoor = Doors[EnabledDoorsId[1]];
            correctDoor.GetComponent<MazeDoor>().Correct = true;
            correctDoorChosen = true;
            // Local variable 17 passes the correct door's ID on to the move actions.
            AC.LocalVariables.SetIntegerValue(17, correctDoor.GetComponent<MazeDoor>().DoorID);
        }
        return correctDoor;
    }
    public GameObject GetWrongExit()
    {
        // The first active door is always the wrong exit.
        return Doors[EnabledDoorsId[0]];
    }
    
    
    
}
