/*
 * Moves a robot between randomly chosen floor markers, keeping its floor index (local integer 2)
 * and its flags in Adventure Creator local variables shared with the scene's action lists.
 * MoveToNextMarker draws a new marker and counts the move unless local boolean 15 is set. It then
 * either runs the floor-change cutscene or places the next-move marker and plays a move or
 * floor-change cutscene.
 */
using UnityEngine;
using AC;

public class CleaningRobotController : MonoBehaviour {
    public GameObject[] floor0Markers;
    public GameObject[] floor1Markers;

    public GameObject currentMarker;
    public Cutscene moveCutscene;
    public int currentMoves;
    public int[] maxMovesPerFloor;
    public Cutscene moveFromFloor0To1Cutscene;
    public bool isMoving;
    public bool isBroken;
    public float MarkerYOffset;
    public GameObject RobotNextMoveMarker;
    public GameObject[] cutsceneMarkers;
    private GameObject randomMarker;

    // Update is called once per frame
    void Update() {

    }
    private bool playerIsSpinningHarpoon() {
        return LocalVariables.GetBooleanValue(15);
    }

    private void MoveToNextMarker() {
                var nextMarker = currentMarker;

        // Redraws until the marker's name differs from the current one, so two marker objects
        // sharing a name count as the same spot.
        while (nextMarker.name == currentMarker.name) {
            nextMarker = GetRandomMarker(GetCurrentFloor());
        }
        currentMarker = nextMarker;

        // While local boolean 15 is true the move is not counted, and local boolean 16 is set
        // instead, which sends the robot down the floor-change branch below.
        if (playerIsSpinningHarpoon()) {
            LocalVariables.SetBooleanValue(16, true);
        }
        else {
            currentMoves++;
        }

        // The floor change needs strictly more counted moves than the floor's limit, and local
        // booleans 1 and 14 must both be false. For example, a limit of 3 triggers on the fourth
        // counted move, because currentMoves is raised before this check.
        if ( currentMoves > maxMovesPerFloor[GetCurrentFloor()] && !LocalVariables.GetBooleanValue(1) && !LocalVariables.GetBooleanValue(14)) {
            //if I am not on debug
                currentMoves = 0;
                var oldFloor = GetCurrentFloor();
                SetNextFloor();
            if (oldFloor == 0) {
                    //cutiscene for floor change toggling
                    moveFromFloor0To1Cutscene.Interact();
                }     
        } else {
            // The next-move marker is placed even when local boolean 16 keeps the robot from going
            // out.
            RobotNextMoveMarker.transform.position = currentMarker.transform.position;
            //IF THE PLAYER IS SLAPPING THE ROBOT DOESNT GO OUT TO CLEAN
            //BUT STILL CHANGES NEXTMARKER TO AVOID LOOP
            if (!LocalVariables.GetBooleanValue(16)){
                moveCutscene.Interact();
            } else {
                //WHEN THE PLAYER IS SPINNING THE ROBOT CHANGES FLOOR
                moveFromFloor0To1Cutscene.Interact();

            }
        }
    }

    private void InitToRandomPoint() {
        currentMarker = GetRandomMarker(0);
        transform.position = currentMarker.transform.position;
    }
    
    /// <summary>
    /// Floors other than 0 and 1 leave randomMarker as it was, so the previous pick is returned.
    /// </summary>
    private GameObject GetRandomMarker(int floor) {
        if (floor == 0) {
            randomMarker = floor0Markers[UnityEngine.Random.Range(0, floor0Markers.Length)];
        }
        else if (floor == 1) {
            randomMarker = floor1Markers[UnityEngine.Random.Range(0, floor1Markers.Length)];
        }

        return randomMarker;
    }

    public int GetCurrentFloor() {
        return LocalVariables.GetIntegerValue(2);
    }

    public void SetCurrentFloor(int floor) {
        LocalVariables.SetIntegerValue(2, floor);
    }

    public int SetNextFloor() {
        return GetCurrentFloor();
    }

}
