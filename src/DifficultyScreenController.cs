/*
 * Runs the difficulty screen. Each frame it shows translated texts for selectedItem. On consoles
 * or with direct movement it also picks Hard or Easy from the Rewired horizontal axis and starts
 * the game on InteractionA. Both start methods write global boolean 396 (true for easy), release
 * console joypad control and run startGameActionList. DroneRaceController reads that boolean.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;
using UnityEngine.SceneManagement;
using Rewired;
using UnityEngine.EventSystems;

using Options = AC.Options;

public class DifficultyScreenController : MonoBehaviour {

    public Text Title;
    public Text Description;
    public GameObject selectedItem;
    public AC.ActionList startGameActionList;

    public GameObject HardButton;
    public GameObject EasyButton;

    public AC.ActionListAsset ForceJoypad;
    public AC.ActionListAsset ReleaseJoypad;

    Rewired.Player player;
    public int playerId;

    private void OnEnable() {
        player = ReInput.players.GetPlayer(playerId);
    }

    // Use this for initialization
    void Start () {
        if(PlatformTools.IsConsole()) {
            ForceJoypad.Interact();
            selectedItem = HardButton;
            HardButton.transform.GetComponent<UnityEngine.UI.Button>().Select();
        }
	}
	
	// Update is called once per frame
	void Update () {
            SetTexts();
            CheckForJoypad();
    }

    private void CheckForJoypad() {
        // Off console with point-and-click movement, the EventSystem selection is cleared every
        // frame, so only pointer hover through DifficultyButtonSelector sets selectedItem.
        if(!PlatformTools.IsConsole() && KickStarter.settingsManager.movementMethod != MovementMethod.Direct) {
            EventSystem.current.SetSelectedGameObject(null);
        }

        if(PlatformTools.IsConsole() || KickStarter.settingsManager.movementMethod == MovementMethod.Direct) {
            float moveVal = player.GetAxis("Move Horizontal");

            // On console, focus that drifts to any object other than the two difficulty buttons is
            // pulled back to HardButton.
            if(EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.name != "HardButton" && EventSystem.current.currentSelectedGameObject.name != "EasyButton" && PlatformTools.IsConsole()) {
                selectedItem = HardButton;
                HardButton.transform.GetComponent<UnityEngine.UI.Button>().Select();
            }

            // The ±0.5 dead zone ignores small stick movement. For example, an axis value of 0.7
            // selects EasyButton and -0.7 selects HardButton.
            if (moveVal > 0.5f) {
                selectedItem = EasyButton;
                EasyButton.transform.GetComponent<UnityEngine.UI.Button>().Select();
                if (!PlatformTools.IsConsole()) {
                    // On desktop the simulated cursor jumps to the chosen button's side of the
                    // screen: world x 5 for Easy and -5 for Hard, projected by the main camera.
                    KickStarter.playerInput.SetSimulatedCursorPosition(KickStarter.mainCamera.Camera.WorldToScreenPoint(new Vector3(5, 2, 0)));
                }
            }
            else if (moveVal < -0.5f) {
                selectedItem = HardButton;
                HardButton.transform.GetComponent<UnityEngine.UI.Button>().Select();
                if (!PlatformTools.IsConsole()) {
                    KickStarter.playerInput.SetSimulatedCursorPosition(KickStarter.mainCamera.Camera.WorldToScreenPoint(new Vector3(-5, 2, 0)));
                }
            }

            // On desktop with direct movement selectedItem stays null until hover or stick input
            // sets it; until then the button does nothing.
            if (selectedItem != null && KickStarter.playerInput.InputGetButtonDown("InteractionA")) {
                if (selectedItem.name == "HardButton") {
                    StartHardMode();
                }
                if (selectedItem.name == "EasyButton") {
                    StartEasyMode();
                }
            }
        }

    }

    /// <summary>
    /// Update calls this every frame, so the labels are rewritten each frame; with a null
    /// selectedItem the previous texts stay.
    /// </summary>
    private void SetTexts() {
        if(selectedItem != null) {
            // Buttons are matched by GameObject name here and in CheckForJoypad, so the scene
            // objects must keep the names HardButton and EasyButton.
            if (selectedItem.name == "HardButton") {
                TranslationTools.TranslateLabel("TitleText", "DifficultyScreen_HardTitle");
                TranslationTools.TranslateLabel("DescriptionText", "DifficultyScreen_HardDescription");
            }
            if (selectedItem.name == "EasyButton") {
                TranslationTools.TranslateLabel("TitleText", "DifficultyScreen_EasyTitle");
                TranslationTools.TranslateLabel("DescriptionText", "DifficultyScreen_EasyDescription");
            }
        }
    }

    private void ReleaseJoypadControl() {
        // Only consoles forced joypad control in Start, so only they release it.
        if(PlatformTools.IsConsole()) {
            ReleaseJoypad.Interact();
        }        
    }

    public void StartEasyMode() {
        ReleaseJoypadControl();
        // Global boolean 396 set to true is what makes DroneRaceController force the overclocked
        // setting.
        GlobalVariables.SetBooleanValue(396, true);
        startGameActionList.Interact();
    }

    public void StartHardMode() {
        ReleaseJoypadControl();
        GlobalVariables.SetBooleanValue(396, false);
        startGameActionList.Interact();
    }
}
