using UnityEngine;

/// <summary>
/// Every method is empty, so this component has no effect at run time.
/// </summary>
public class MainCameraAttacher : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

	void DisableMe() {
	}
}
