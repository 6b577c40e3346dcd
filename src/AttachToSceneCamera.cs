using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//This script is meant for GameObjects that lack components usually related to Cameras like Canvases, Animators and any other componenent that works with Camera on the fly

//It is useful for automatically switch the camera and their pixel perfect variants like Unity Pixel Perfect Camera,
// CRT Effect Camera and the like that work with Canvas as plugins.

//Extend this script with preconditions setters when there is a complex desingn with multiples cameras and different conditions for
//each game state  
public class AttachToSceneCamera : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
       
    }

    void OnBecomeActive()
    {
        attachToCamera();
    }

    // Update is called once per frame
    void Update()
    {
        // This runs every frame, so the canvas follows the camera after a switch, at the cost of a
        // Find each frame.
        attachToCamera();
    }

    /// <summary>
    /// Points this object's Canvas at the scene camera, using "Duplicated Camera" in the two named
    /// scenes and "Main Camera" everywhere else.
    /// </summary>
    void attachToCamera()
    {
        GameObject gameCamera;
        if (SceneManager.GetActiveScene().name == "TerminalPillStreet" || SceneManager.GetActiveScene().name == "CrackIntro")//any other intro/menu/bee scene
        {
            gameCamera = GameObject.Find("Duplicated Camera");

        }
        else
        {
            gameCamera = GameObject.Find("Main Camera");
        }


        Canvas scenarioCanvas = transform.GetComponent<Canvas>();

        if(gameCamera)
        {
            Camera unityPixelCamera = (Camera)gameCamera.transform.GetComponent("Camera");
            if(unityPixelCamera)
            {
                    scenarioCanvas.worldCamera = unityPixelCamera;
            }
        }

    }
}
