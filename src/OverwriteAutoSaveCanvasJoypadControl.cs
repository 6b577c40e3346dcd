/*
 * Declares inspector references, a Rewired player, highlight sprites and selection state for an
 * overwrite-autosave canvas; with no methods, it does nothing by itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AC;
using Rewired;

public class OverwriteAutoSaveCanvasJoypadControl : MonoBehaviour
{
    public GameObject ConfirmOverwrite;
    public GameObject CloseCanvas;

    private Rewired.Player player;
    public int playerId = 0;

    public GameObject MainMenuController;
	public Sprite pcOverrideHighlight;
	public Sprite consoleOverrideHighlight;

    public bool selectedYes = false;

    private Button.ButtonClickedEvent defaultButtonEvent = null;
}
