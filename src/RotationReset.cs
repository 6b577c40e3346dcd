/*
 * Sets the local rotation to identity, at Start when ResetOnStart is true and whenever
 * ResetRotation is called.
 */
using UnityEngine;

public class RotationReset : MonoBehaviour {

    public bool ResetOnStart;
	// Use this for initialization
	public void Start () {
        if (ResetOnStart) {
            ResetRotation();
        }
	}
	
	public void ResetRotation() {
        transform.localRotation = Quaternion.Euler(0,0,0);
    }
}
