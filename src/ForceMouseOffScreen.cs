/*
 * Under Direct movement, parks the simulated cursor when enabled on console and, if asked, puts it
 * back over the player when disabled.
 */
using UnityEngine;

using AC;

public class ForceMouseOffScreen : MonoBehaviour
{
    public bool CenterMouseOnDisable = false;
    void OnEnable()
    {
        if(KickStarter.settingsManager.movementMethod == MovementMethod.Direct)
        {
            if(PlatformTools.IsConsole())
            {
                // Projects the world origin to screen space and places the simulated cursor there.
                KickStarter.playerInput.SetSimulatedCursorPosition(KickStarter.mainCamera.Camera.WorldToScreenPoint(new Vector3(0f,0f,0f)));
            }
        }

    }

    void OnDisable()
    {

        if(this.CenterMouseOnDisable)
        {
            // Example: a player at (2, 0, 5) puts the cursor at the screen point of (2, 4.75, 5),
            // above the player in world units.
            if(KickStarter.settingsManager.movementMethod == MovementMethod.Direct)
            {
                    Vector3 playerPos = KickStarter.player.transform.position; // capture player position

                    Vector3 mouseOffset = new Vector3(0f, 4.75f, 0f);     // Relative to the player

                    // Warp mouse cursor to always be on top of the player
                    KickStarter.playerInput.SetSimulatedCursorPosition(KickStarter.mainCamera.Camera.WorldToScreenPoint(playerPos + mouseOffset));
            }
        }

    }
}
