/*
 * Picks a random drone look, path and start delay and hands them to scene scripting.
 * GetRandomDrone asks GetNextDrone for an id from 0 to 18 that is not in excludedDronesId and
 * differs from the previous pick. It puts the matching controller on spriteChild's Animator and
 * writes the id, a path index and a delay to global variables 66, 67 and 69. Only then does it run
 * StartTimerActionList. previousDroneId is the only state kept between calls; it starts at -1, so
 * the first pick has nothing to avoid.
 */
using UnityEngine;

public class RandomizedDrone : MonoBehaviour {

    public AC.ActionList StartTimerActionList;
    public GameObject[] path = new GameObject[10];
    public GameObject spriteChild;
    /// <summary>
    /// Count of drone ids rolled by GetNextDrone, matching the nineteen fields d0Controller to
    /// d18Controller that the switch maps them to.
    /// </summary>
    private int maxControllers = 19;
    public int maxPaths = 2;
    public int maxDelay = 30;
    public int minDelay = 0;
    private int previousDroneId = -1;
    public int[] excludedDronesId;

    public RuntimeAnimatorController d0Controller;
    public RuntimeAnimatorController d1Controller;
    public RuntimeAnimatorController d2Controller;
    public RuntimeAnimatorController d3Controller;
    public RuntimeAnimatorController d4Controller;
    public RuntimeAnimatorController d5Controller;
    public RuntimeAnimatorController d6Controller;
    public RuntimeAnimatorController d7Controller;
    public RuntimeAnimatorController d8Controller;
    public RuntimeAnimatorController d9Controller;
    public RuntimeAnimatorController d10Controller;
    public RuntimeAnimatorController d11Controller;
    public RuntimeAnimatorController d12Controller;
    public RuntimeAnimatorController d13Controller;
    public RuntimeAnimatorController d14Controller;
    public RuntimeAnimatorController d15Controller;
    public RuntimeAnimatorController d16Controller;
    public RuntimeAnimatorController d17Controller;
    public RuntimeAnimatorController d18Controller;

    void GetRandomDrone()
    {
        // Only a fallback, since GetNextDrone returns 0 to 18 and each of those values has its own
        // case.
        RuntimeAnimatorController droneController = d0Controller;
        var droneId = GetNextDrone();
        switch (droneId)
        {
            
            case 0:
                droneController = d0Controller;
                break;
            case 1:
                droneController = d1Controller;
                break;
            case 2:
                droneController = d2Controller;
                break;

            case 3:
                droneController = d3Controller;
                break;

            case 4:
                droneController = d4Controller;
                break;
            case 5:
                droneController = d5Controller;
                break;
            case 6:
                droneController = d6Controller;
                break;
            case 7:
                droneController = d7Controller;
                break;
            case 8:
                droneController = d8Controller;
                break;
            case 9:
                droneController = d9Controller;
                break;
            case 10:
                droneController = d10Controller;
                break;
            case 11:
                droneController = d11Controller;
                break;

            case 12:
                droneController = d12Controller;
                break;

            case 13:
                droneController = d13Controller;
                break;
            case 14:
                droneController = d14Controller;
                break;
            case 15:
                droneController = d15Controller;
                break;
            case 16:
                droneController = d16Controller;
                break;
            case 17:
                droneController = d17Controller;
                break;
            case 18:
                droneController = d18Controller;
                break;
        }

        spriteChild.GetComponent<Animator>().runtimeAnimatorController = droneController;
        AC.GlobalVariables.SetIntegerValue(66,droneId,true);

        // Random.Range on ints excludes the upper bound, so maxPaths 2 gives path 0 or 1.
        var pathIndex = Random.Range(0, maxPaths);
        AC.GlobalVariables.SetIntegerValue(67, pathIndex, true);

        // The upper bound is excluded, so the defaults 0 and 30 give a delay of 0 to 29 and equal
        // bounds return minDelay.
        var delay = Random.Range(minDelay, maxDelay);
        AC.GlobalVariables.SetIntegerValue(69, delay, true);

        StartTimerActionList.Interact();
    }

    /// <summary>
    /// Picks a random drone id, moving one step on if it equals the previous id, until it is not excluded
    /// </summary>
    /// <returns></returns>
    int GetNextDrone()
    {
        var nextDroneId = 0;
        bool idOk = false;
        while (!idOk)
        {
            nextDroneId = Random.Range(0, maxControllers);
           
            // A repeat moves to the next id and wraps 18 to 0, so a roll equal to previous id 18
            // becomes 0; an accepted id therefore always differs from the previous one, and the id
            // after the previous one is twice as likely.
            if (nextDroneId == previousDroneId)
            {
                nextDroneId = (nextDroneId + 1) % maxControllers;
            }
             
            // An excluded id rolls again. If the exclusions cover every id except the previous
            // one, or all nineteen, the loop never exits.
            idOk = IsAllowedDrone(nextDroneId);
        }

        // Stored so that the next call avoids this id.
        previousDroneId = nextDroneId;
        return nextDroneId;
    }

    /// <summary>
    /// Checks that the given drone is not in the excluded drone list
    /// </summary>
    /// <param name="droneId"></param>
    /// <returns></returns>
    bool IsAllowedDrone(int droneId)
    {
        // Linear scan, so an empty excludedDronesId allows every id.
        for (int j = 0; j < excludedDronesId.Length; j++)
        {
            if (excludedDronesId[j] == droneId)
            {
                return false;
            }        
        }
        return true;
    }
}
