/*
 * Off console, lets the InteractionA button activate the selected UI element in the main menu or
 * while the game is paused. A Button has its onClick invoked; otherwise a Toggle is flipped and
 * reselected. The scene name is read on enable, so it reflects the scene active at that moment.
 */
using Rewired.Integration.UnityUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using AC;
using Rewired;
using UnityEngine.UI;

public class SubmitEventHandler : MonoBehaviour 
{
	Rewired.Player player;
	public int playerId = 0;
	public string sceneName;

	public void OnEnable()
	{
		player = Rewired.ReInput.players.GetPlayer (playerId);
		sceneName = SceneManager.GetActiveScene().name;
	}

	private void Update()
	{
		if (!PlatformTools.IsConsole())
		{
			this.TriggerSubmit();
		}
	}

    private void TriggerSubmit()
    {
		GameObject selectedUIElement = EventSystem.current.currentSelectedGameObject;
		if (this.sceneName == "MainMenu" || KickStarter.stateHandler.gameState == GameState.Paused)
		{
			if ((selectedUIElement != null) && KickStarter.playerInput.InputGetButtonDown("InteractionA"))
			{
				// A selected object with neither a Button nor a Toggle is ignored.
				Button button = selectedUIElement.transform.GetComponent<Button>();
				if (button)
				{
					button.onClick.Invoke();
				}
				else
				{
					Toggle toggle = selectedUIElement.transform.GetComponent<Toggle>();
					if (toggle)
					{
						toggle.isOn = !toggle.isOn;
						toggle.Select();
					}
				}
			}
		}
	}
}
