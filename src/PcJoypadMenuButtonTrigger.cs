/*
 * On non-console platforms, checks the selected UI object each frame and, when InteractionA is
 * pressed, runs the matching MainMenuController action.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using AC;

public class PcJoypadMenuButtonTrigger : MonoBehaviour
{
	void Update()
	{		
		// Nothing happens when no object is selected or when the selected name is not one of the
		// five buttons below.
		if((!PlatformTools.IsConsole()) && (EventSystem.current.currentSelectedGameObject != null))
		{
			string optionName = EventSystem.current.currentSelectedGameObject.name;

			// MainMenuController is looked up by object name on each press. Example: with
			// ButtonLoad selected, an InteractionA press calls LoadGame.
			if(optionName == "ButtonStart" && KickStarter.playerInput.InputGetButtonDown("InteractionA"))
			{
				GameObject.Find("MainMenuController").transform.GetComponent<MainMenuController>().StartGame();
			}
			else if(optionName == "ButtonLoad" && KickStarter.playerInput.InputGetButtonDown("InteractionA"))
			{
				GameObject.Find("MainMenuController").transform.GetComponent<MainMenuController>().LoadGame();
			}
			else if(optionName == "ButtonPreferences" && KickStarter.playerInput.InputGetButtonDown("InteractionA"))
			{
				GameObject.Find("MainMenuController").transform.GetComponent<MainMenuController>().OpenPreferences();
			}
			else if(optionName == "ButtonLanguage" && KickStarter.playerInput.InputGetButtonDown("InteractionA"))
			{
				GameObject.Find("MainMenuController").transform.GetComponent<MainMenuController>().OpenLanguage();
			}
			else if(optionName == "ButtonQuit" && KickStarter.playerInput.InputGetButtonDown("InteractionA"))
			{
				GameObject.Find("MainMenuController").transform.GetComponent<MainMenuController>().QuitGame();
			}
		}
	}
}
