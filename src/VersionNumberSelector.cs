/*
 * At Start, fills the attached Text with "V. " followed by the string in global variable 83.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionNumberSelector : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<Text>().text = "V. " + AC.GlobalVariables.GetStringValue(83);
    }
}
