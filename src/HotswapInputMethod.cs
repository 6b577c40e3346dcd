/*
 * Each frame, checks for input from the device that AC.KickStarter.settingsManager.inputMethod
 * does not currently select, and runs the matching action list, EnableMouse or EnableJoystick, to
 * switch over. Update depends on Start having filled rewiredPlayer first.
 */
using UnityEngine;
using AC;
using Rewired;

public class HotswapInputMethod : MonoBehaviour
{
    public ActionListAsset EnableJoystick;
    public ActionListAsset EnableMouse;
	
	Rewired.Player rewiredPlayer;

    void Update ()
	{   
        CheckForInputChange();
    }

    private void Start()
    {
        rewiredPlayer = Rewired.ReInput.players.GetPlayer(0);   
    }

    void OnAwake ()
	{
        rewiredPlayer = Rewired.ReInput.players.GetPlayer(0);           
    }

    void CheckForInputChange()
    {
        var mouse = ReInput.controllers.Mouse;

        // Any nonzero reading on mouse axis 0 counts as a switch to mouse.
        if (AC.KickStarter.settingsManager.inputMethod == AC.InputMethod.KeyboardOrController && mouse.GetAxis(0) != 0)
        {
            EnableMouse.Interact();
        }
        else if (AC.KickStarter.settingsManager.inputMethod == AC.InputMethod.MouseAndKeyboard)
        {
            // Only readings of magnitude 0.5 or more count, so -0.6 triggers the switch and 0.3
            // does not.
            if (Mathf.Abs(rewiredPlayer.GetAxis("Cursor Horizontal")) >= 0.5f ||
                Mathf.Abs(rewiredPlayer.GetAxis("Cursor Vertical")) >= 0.5f ||
                Mathf.Abs(rewiredPlayer.GetAxis("Move Horizontal")) >= 0.5f ||
                Mathf.Abs(rewiredPlayer.GetAxis("Move Vertical")) >= 0.5f ||
                rewiredPlayer.GetButtonDown("EndCutscene"))
            {
                EnableJoystick.Interact();
            }
        }
    }
}
