/*
 * Writes a destination name to local string 0 before running the shared action list. The pill
 * street route also sets global boolean 32 first.
 */
using UnityEngine;
using AC;
using UnityEngine.UI;

public class RouteHandler : MonoBehaviour 
{
	public ActionList GoToDestinationActionList;
	public Button button0;
	public Button button1;


	void Start () 
	{
	
	}

	void GotoApartment()
	{
		LocalVariables.SetStringValue (0, "Bike");
		GoToDestinationActionList.Interact ();
	}

	void GotoPillStreet()
	{
		GlobalVariables.SetBooleanValue (32, true, true);
		LocalVariables.SetStringValue (0, "PillStreet");
		GoToDestinationActionList.Interact ();
	}

	void GotoSlums()
	{
		LocalVariables.SetStringValue (0, "Slums");
		GoToDestinationActionList.Interact ();
	}
}
