/*
 * Sets up and runs a side-scrolling drone race. ArrangeOnStartLine reads the coolant flag (global
 * boolean 91) and the jumper setting (global integer 92), speeds the drones, and shuffles them
 * onto the start markers. StartRace and StartScrollCity launch endless coroutines that step the
 * drones left and the city right. When the first drone reaches checkpoint1, one outcome cutscene
 * plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DroneRaceController : MonoBehaviour {
    public GameObject[] drones;
    public GameObject[] startMarkers;
    IEnumerator dronesCoroutine;
    IEnumerator cityScrollCoroutine;
    public float SpeedRefresh;

    public GameObject CityBg;
    public float CitySpeed;
    public GameObject checkpoint1;
    private bool isCoolantPresent;
    private int droneJumperConfiguration;
    private bool isOverclocked;
    private bool willStart = true;
    public AC.Cutscene willNotStartCutscene;
    public AC.Cutscene notOverclockCutscene;
    public AC.Cutscene overheatingCutscene;
    public AC.Cutscene correctOverclockCutscene;

    public void ArrangeOnStartLine() {
        isCoolantPresent = AC.GlobalVariables.GetBooleanValue(91);
        droneJumperConfiguration = AC.GlobalVariables.GetIntegerValue(92);

        //STORING IN CASE RESTART RACE
        AC.GlobalVariables.SetIntegerValue(107, droneJumperConfiguration);
        //IF NOT VALID CONFIGURATION
        if (droneJumperConfiguration == -1) {
            willStart = false;
        } else {
            willStart = true;
        }

        // Setting index 5 is the overclocked one.
        isOverclocked = droneJumperConfiguration == 5;

        //IS EASY MODE
        if(AC.GlobalVariables.GetBooleanValue(396)) {
            // Easy mode overrides any board, so the drone always starts overclocked on setting 5.
            // Both globals are rewritten so that a restart keeps this.
            willStart = true;
            isOverclocked = true;
            droneJumperConfiguration = 5;
            AC.GlobalVariables.SetIntegerValue(92, droneJumperConfiguration);
            AC.GlobalVariables.SetIntegerValue(107, droneJumperConfiguration);
        }

        var maxSpeed = 0;
        for (int i = 0; i < drones.Length-1; i++) {
            // Integer Random.Range excludes its upper bound, so each speed is 2, 4, 6 or 8 pixels
            // per tick; maxSpeed tracks the fastest.
            drones[i].transform.GetComponent<RacingDrone>().speed = 2 * Random.Range(1, 5);
            if (drones[i].transform.GetComponent<RacingDrone>().speed > maxSpeed) {
                maxSpeed = drones[i].transform.GetComponent<RacingDrone>().speed;
            }
        }

        // The drone at index 3 stands still on an invalid board. When not overclocked it runs 2
        // below the fastest rival, with a minimum of 1; for example, 8 gives 6. When overclocked
        // it gets 2 × 5 = 10, faster than any rival. This runs before Shuffle because index 3
        // refers to inspector order only until then.
        if(!willStart) {
            drones[3].transform.GetComponent<RacingDrone>().speed = 0;
        }else if (!isOverclocked){
            drones[3].transform.GetComponent<RacingDrone>().speed = maxSpeed - 2;
            if (drones[3].transform.GetComponent<RacingDrone>().speed < 1) {
                drones[3].transform.GetComponent<RacingDrone>().speed = 1;
            }
        } else {
            drones[3].transform.GetComponent<RacingDrone>().speed = 2* droneJumperConfiguration;
        }

        //SHUFFLE FOR RANDOM POSITIONS
        drones = Shuffle(drones);        
        //ARRANGE POSITIONS
        for (int i = 0; i < drones.Length; i++) {
            drones[i].transform.position = startMarkers[i].transform.position;

            // Sorting order rises with the start slot, so later markers draw on top; startMarkers
            // needs at least as many entries as drones.
            drones[i].GetComponent<SpriteRenderer>().sortingOrder = 3 + i;
        }
    }

    public void StartScrollCity() {
         cityScrollCoroutine = CityScrollCoroutine(CitySpeed);
            StartCoroutine(cityScrollCoroutine);
    }

    public void StartRace() {
        dronesCoroutine = MoveDrones(SpeedRefresh);
        StartCoroutine(dronesCoroutine);
    }

    IEnumerator CityScrollCoroutine(float waitTime) {
        while (true) {
            // The city moves one pixel per wait, so CitySpeed is seconds per step, and smaller
            // values scroll faster.
            CityBg.transform.position = new Vector3(CityBg.transform.position.x + PixelTools.PIXEL_SIZE, CityBg.transform.position.y, CityBg.transform.position.z);
            yield return new WaitForSeconds(waitTime);
        }
    }

    IEnumerator MoveDrones(float waitTime) {
        while (true) {
            for(int i = 0; i < drones.Length; i++) {
                // player_drone is held back when the board will not start, but every drone is
                // still checked against the checkpoint.
                if (drones[i].name != "player_drone" || (drones[i].name == "player_drone" && willStart)) {
                    drones[i].transform.position -= new Vector3(drones[i].transform.GetComponent<RacingDrone>().speed*PixelTools.PIXEL_SIZE, 0, 0);

                }
                Checkpoints(drones[i]);
            }
            yield return new WaitForSeconds(waitTime);
        }
    }

    void Checkpoints(GameObject drone) {
        // checkpoint1 deactivates on the first crossing, so only the first drone to arrive
        // triggers the single outcome cutscene.
        if(checkpoint1.activeSelf && drone.transform.position.x <= checkpoint1.transform.position.x) {
            checkpoint1.SetActive(false);
            if(!willStart) {
                willNotStartCutscene.Interact();
            }
            if(willStart && !isOverclocked) {
                notOverclockCutscene.Interact();
            }
            if(willStart && isOverclocked) {
                if(isCoolantPresent) {
                    correctOverclockCutscene.Interact();
                } else {
                    overheatingCutscene.Interact();
                    GameObject.Find("player_drone").transform.GetComponent<RacingDrone>().speed = 0;
                }
            }
        }
    }

    GameObject[] Shuffle(GameObject[] a) {
        // Fisher–Yates shuffle done in place: each position from the end swaps with a random index
        // at or below it.
        for (int i = a.Length - 1; i > 0; i--) {
            int rnd = Random.Range(0, i + 1);
            GameObject temp = a[i];
            a[i] = a[rnd];
            a[rnd] = temp;
        }
        return a;
    }
}
