using UnityEngine;

public class RacingDrone : MonoBehaviour {
    /// <summary>
    /// Pixels moved per race tick; set by DroneRaceController.
    /// </summary>
    public int speed;
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
