using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using AC;

public class PauseForceJoypadControl : MonoBehaviour
{
	// This class will detect if player is using a Joypad.
	// If the player is using a joypad, this script will ignore the mouse movement settings.
	// This way the mouse cursor will stay in Game Scene and inside the camera view all the time when  
	// the player moves it, even if the game is paused and the Journal is active.
	
	public ActionListAsset ForceJoypadControlActionList;

	// Initialization
	public void OnEnable()
    {
		// Direct movement is taken to mean joypad use. Mouse input runs nothing here.
		if(KickStarter.settingsManager.movementMethod == MovementMethod.Direct)
        {
			ForceJoypadControlActionList.Interact();
			
		}
	}
}
