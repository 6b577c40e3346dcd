/*
 * Carries the player's place across a scene change using Adventure Creator global variables.
 * SavePlayerPosition stores the scene name, world position, a saved flag and the 2D camera name,
 * blocks the player, and destroys this object. After that, TeleportPlayerToMarker moves the player
 * back when the active scene matches. AllowOnStartActionsWhenGamePlayIsRestored waits for the
 * start cutscene to end, then unblocks the player, clears the saved values and restores the
 * camera.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using AC;

public class RememberPlayerPosition : MonoBehaviour
{

    public void SavePlayerPosition()
    {

        GameObject playerObj      = KickStarter.player.gameObject;
        Scene activeScene         = SceneManager.GetActiveScene();

        // Save the player's position,
        GlobalVariables.SetStringValue(262 /* currentScene */, activeScene.name, true);
        GlobalVariables.SetBooleanValue(263 /* RestorePlayerPosition_hasSavedPlayerMarker */, true, true);
        // Stores the world position, not the local one, and Teleport later uses it in world space.
        GlobalVariables.SetVector3Value(264 /* RestorePlayerPosition_playerMarkerVector3Position */, playerObj.transform.position, true);

        // and block the player (using previously created global variable in Adventure Creator)
        GlobalVariables.SetBooleanValue(74 /* BlockPlayer_isBlockingPlayer */, true, true);

        // Also save the 2D camera name
        GlobalVariables.SetStringValue(302 /* RestorePlayerPosition_previousCameraName */, KickStarter.mainCamera.attachedCamera.name, true);

        KickStarter.player.GetSpriteDirectionInt(false);
        
        Debug.Log("[RememberPlayerPosition] Saved Player Position");
        
        // *exeunt*
        
        Destroy(this.gameObject);
    }


    public void TeleportPlayerToMarker()
    {
        // The flag stays true until ResetTeleportValues clears it, so this can teleport again if
        // it is called more than once before that.
        if (GlobalVariables.GetBooleanValue(263 /* RestorePlayerPosition_hasSavedPlayerMarker */, true))
        {
            // Check that we are in the correct *to* scene
            Scene activeScene = SceneManager.GetActiveScene();
            // Example: if scene A was saved but scene B is active, the teleport is skipped and the
            // values are kept for A.
            if (activeScene.name == GlobalVariables.GetStringValue(262 /* currentScene */, true))
            {
                Debug.Log("[RememberPlayerPosition] Restoring player position");

                // teleport and preserve visual component            
                KickStarter.player.Teleport( GlobalVariables.GetVector3Value(264 /* RestorePlayerPosition_playerMarkerVector3Position */, true) , /* preserveVisualDirection */ true);
            }
        }
    }

    /// <summary>
    /// Clears the scene, flag and position but not the camera name, which ResetCameraToPrevious
    /// reads right after.
    /// </summary>
    private void ResetTeleportValues()
    {
        Debug.Log("[RememberPlayerPosition] Resetting player position variables");

        GlobalVariables.SetStringValue(262 /* currentScene */, "" , true);
        GlobalVariables.SetBooleanValue(263 /* RestorePlayerPosition_hasSavedPlayerMarker */, false, true);
        GlobalVariables.SetVector3Value(264 /* RestorePlayerPosition_playerMarkerVector3Position */, Vector3.zero , true);
    }

    // see: https://www.adventurecreator.org/forum/projects-showcase/topic/making-a-multi-scene-game-in-ac-parts-1-3
    public void ResetCameraToPrevious()
    {

        string newCamName = GlobalVariables.GetStringValue(302 /* RestorePlayerPosition_previousCameraName */, true);

        // find the next camera
        GameObject nextCamObj   = GameObject.Find(newCamName);
        GameCamera2D nextCam    = nextCamObj.transform.GetComponent<GameCamera2D>();

        Debug.Log("[RememberPlayerPosition] Restoring camera to: " + nextCam.name);

        // A zero transition time followed by SnapToAttached makes the view jump to the saved
        // camera instead of blending to it.
        KickStarter.mainCamera.SetGameCamera(nextCam, 0, MoveMethod.Linear, null, false, true);
        KickStarter.mainCamera.SnapToAttached();
        
        Debug.Log("[RememberPlayerPosition] Fading in camera and turning player...");
        ActionListAsset asset = (ActionListAsset)Resources.Load("PlayerPositionRestorer/CameraFadeIn");
        asset.Interact();
    }

    public void AllowOnStartActionsWhenGamePlayIsRestored()
    {
        // check whether we are in the correct scene
        Scene scene                 = SceneManager.GetActiveScene();
        string loadedScene          = GlobalVariables.GetStringValue(262 /* currentScene */, true);
        // If the saved scene is a different one, nothing starts here and the stored values stay in
        // place for that scene.
        if (scene.name == loadedScene) {
            Debug.Log("[RememberPlayerPosition] Starting 'Allow Player Teleport' coroutine ");
            StartCoroutine(AllowOnStartActions());
        }
        else {
            Debug.Log("[RememberPlayerPosition] Player location will be restored in the next scene: " + loadedScene);
            
        }
    }    

    // https://www.adventurecreator.org/scripting-guide/class_a_c_1_1_state_handler.html#a9868ebe4d4ce4a31e89e56c6a8722ab9
    private IEnumerator AllowOnStartActions()
    {
        // wait for cutscene on start to finish
        while (!KickStarter.stateHandler.IsPaused() && !KickStarter.stateHandler.IsInGameplay())
        {
            // Waits one frame at a time until the state handler reports gameplay or pause, which
            // means the on-start cutscene has given back control.
            yield return null;
        }
        
        Debug.Log("[RememberPlayerPosition] OnStart cutscene ended. Re-enabling player: Teleport action");

        // Re-enable player teleport (using previously created global variable in Adventure Creator)
        GlobalVariables.SetBooleanValue(74 /* BlockPlayer_isBlockingPlayer */, false, true);

        // The order matters: first the block flag is lifted, then the saved values are cleared,
        // then the camera is restored from the name the reset leaves in place.
        ResetTeleportValues();
        
        ResetCameraToPrevious();

        // Destroying the GameObject also stops this coroutine, so execution never resumes after
        // the final yield.
        Destroy(this.gameObject);

        yield return null;
    }

}
