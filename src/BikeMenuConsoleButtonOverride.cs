using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Writes the selected UI object's name to the log every frame, or "NULL" when nothing is selected.
/// </summary>
public class BikeMenuConsoleButtonOverride : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (EventSystem.current.currentSelectedGameObject != null) 
			Debug.Log(EventSystem.current.currentSelectedGameObject.name);
		else
			Debug.Log("NULL");
	}
}
