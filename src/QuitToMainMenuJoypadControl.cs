/*
 * Drives a Yes/No quit-to-main-menu prompt. OnEnable fetches the Rewired player and gives both
 * buttons one sprite state with the console or PC highlight sprite. On console it also selects No.
 * On console in Direct movement mode, Update keeps the selection on one of the two buttons and
 * moves it with the horizontal axis. On InteractionA it runs the action list of whichever button
 * is selected, found by object name.
 */
using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Rewired;

public class QuitToMainMenuJoypadControl : MonoBehaviour
{
    public GameObject QuitToMainMenuYes;
    public GameObject QuitToMainMenuNo;


	private Rewired.Player player;
	public int playerId;
	public ActionListAsset QuitYesActionList;
	public ActionListAsset QuitNoActionList;

    public Sprite pcOverrideHighlight;
    public Sprite consoleOverrideHighlight;

    public void OnEnable()
    {
		this.player = ReInput.players.GetPlayer(this.playerId);

        if (PlatformTools.IsConsole())
        {
            // Any sprite not overridden below keeps the Yes button's value, and both buttons end up
            // sharing it.
            SpriteState ss = QuitToMainMenuYes.transform.GetComponent<Button>().spriteState;
            // SpriteState is a struct, so these edits change only the local copy until it is
            // assigned back.
            ss.highlightedSprite = consoleOverrideHighlight;
            ss.pressedSprite = consoleOverrideHighlight;
            ss.disabledSprite = consoleOverrideHighlight;

            QuitToMainMenuYes.transform.GetComponent<Button>().spriteState = ss;
            QuitToMainMenuNo.transform.GetComponent<Button>().spriteState = ss;

            if (EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(QuitToMainMenuNo);
            }
        }
        else
        {
            SpriteState ss = QuitToMainMenuYes.transform.GetComponent<Button>().spriteState;
            ss.highlightedSprite = pcOverrideHighlight;
            ss.pressedSprite = pcOverrideHighlight;
            ss.disabledSprite = pcOverrideHighlight;

            QuitToMainMenuYes.transform.GetComponent<Button>().spriteState = ss;
            QuitToMainMenuNo.transform.GetComponent<Button>().spriteState = ss;
        }
    }

    void Update()
    {
        if (PlatformTools.IsConsole())
        {
            if (KickStarter.settingsManager.movementMethod == MovementMethod.Direct)
            {

                // Any selection outside the two buttons, or no selection at all, falls back to No,
                // so the name checks below have a selection to read.
                if ((EventSystem.current.currentSelectedGameObject == null) ||
                (EventSystem.current.currentSelectedGameObject.name != "QuitToMainMenuYes" && EventSystem.current.currentSelectedGameObject.name != "QuitToMainMenuNo"))
                {
                    EventSystem.current.SetSelectedGameObject(QuitToMainMenuNo);
                }

				// Pushing right to 0.5 or beyond selects Yes, and left to -0.5 or beyond selects
				// No. Held input just reselects the same button each frame, so no repeat timer is
				// needed.
				float hor = player.GetAxis( "Move Horizontal");

                if (hor >= 0.5f)
                {
                    EventSystem.current.SetSelectedGameObject(QuitToMainMenuYes);
                }
                else if (hor <= -0.5f)
                {
                    EventSystem.current.SetSelectedGameObject(QuitToMainMenuNo);
                }


                //check for selected button
                if (KickStarter.playerInput.InputGetButtonDown("InteractionA", false,false))
                {

                    // The object names must match these strings exactly, or the press does
                    // nothing.
                    if (EventSystem.current.currentSelectedGameObject.name == "QuitToMainMenuYes")
                    {
                        //clickYes
                        QuitYesActionList.Interact();
                    }
                    else if (EventSystem.current.currentSelectedGameObject.name == "QuitToMainMenuNo")
                    {
                        //clickNo
                        QuitNoActionList.Interact();
                    }

                }

            }
        }
    }
}
