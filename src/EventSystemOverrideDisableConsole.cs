/*
 * Off console, deactivates the assigned console event-system override at start; on console it
 * stays as set in the scene.
 */
using UnityEngine;
using AC;

public class EventSystemOverrideDisableConsole : MonoBehaviour 
{
	public GameObject EventSystemOverrideConsole;

	void Start () 
	{
		if (!PlatformTools.IsConsole())
		{
			this.EventSystemOverrideConsole.SetActive(false);
		}
	}
}
