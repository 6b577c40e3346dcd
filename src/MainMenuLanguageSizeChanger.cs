using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Both callbacks are empty; this component changes no sizes.
/// </summary>
public class MainMenuLanguageSizeChanger : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
