/*
 * Lets the bus exit be used differently depending on the input method. With keyboard or
 * controller, Update keeps the hotspot and the optional trigger active, and TriggerHotspot opens
 * the hotspot's interaction menus. With any other input, both are turned off and TriggerHotspot
 * runs the exit cutscene.
 */
using UnityEngine;
using AC;

public class BusExitHotspotSelector : MonoBehaviour
{
	public Hotspot BusHotspot;
	public Interaction ExitCutscene;
	public GameObject Trigger;

	void Update ()
	{
		if (KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController) 
		{
			BusHotspot.TurnOn ();

			if(Trigger!=null)
			{
				Trigger.SetActive (true);
			}
			
		} 
		else 
		{
			BusHotspot.TurnOff ();

			if(Trigger!=null)
			{
				Trigger.SetActive (false);
			}
		}
	}

	public void TriggerHotspot()
	{
		if (KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController) 
		{
			// The hotspot's world position is turned into a screen point, so the simulated cursor
			// sits over the hotspot before the menus are enabled for it.
			KickStarter.playerInput.SetSimulatedCursorPosition(KickStarter.mainCamera.Camera.WorldToScreenPoint(BusHotspot.transform.position));
			KickStarter.playerInput.ResetMouseClick();
			KickStarter.playerMenus.EnableInteractionMenus(BusHotspot);
			// The hotspot is deselected at once and then selected again before its menus are
			// shown.
			BusHotspot.DeselectInstant();

			BusHotspot.Select();
			BusHotspot.ShowInteractionMenus();
			
		} 
		else 
		{
			ExitCutscene.Interact ();
		}
	}
}
