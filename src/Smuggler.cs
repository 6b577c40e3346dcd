/*
 * Positions a smuggler relative to the player. SetPosition aligns smugglerCamera with the main
 * camera and checks where the player falls across its viewport. From 45% across rightward, it
 * moves SmugglerMarker to the player's left and runs the walk cutscene. Otherwise it calls
 * SmugglerAppear and sets global boolean 115.
 */
using UnityEngine;


public class Smuggler : MonoBehaviour
{
    public float currentXOffset;
    public float currentYOffset;

    public GameObject smugglerCamera;
    public GameObject smugglerMarker;

    public AC.ActionListAsset walkCutscene;



    void SetPosition()
    {
        //This script is called at the start of the cutscene that makes the smuggler appear.
        smugglerMarker = GameObject.Find("SmugglerMarker");

        //get player position
        Vector3 playerPosition = GameObject.Find("The Player (Nathan)").transform.position;

        //get current camera position
        GameObject mainCam = GameObject.Find("Main Camera");
        smugglerCamera.transform.position = mainCam.transform.position;


        Vector3 playerPosRelativeToCamera = smugglerCamera.GetComponent<Camera>().WorldToViewportPoint(playerPosition);

        if (playerPosRelativeToCamera.x >= 0.45f)
        {
            // For example, a player at viewport x 0.55 gives 0.1, and the marker goes 0.1 /
            // PIXEL_SIZE units to the player's left.
            float viewportDifference = playerPosRelativeToCamera.x - 0.45f;

            Vector3 markerPosition = new Vector3(playerPosition.x - (viewportDifference/PixelTools.PIXEL_SIZE), playerPosition.y, playerPosition.z);

            smugglerMarker.transform.position = markerPosition;

            this.walkCutscene.Interact();
        }
        else
        {
            SmugglerAppear();
            AC.GlobalVariables.SetBooleanValue(115, true);
        }
    }
    void SmugglerAppear()
    {

        // Places the smuggler at the viewport offsets, 500 units in front of the camera tagged
        // MainCamera.
        Vector3 worldPoint = Camera.main.ViewportToWorldPoint(new Vector3(currentXOffset, currentYOffset, 500));
        
        transform.position = worldPoint;
        AC.GlobalVariables.SetBooleanValue(101, false);


    }

}
