/*
 * Finds the scene object named "AVRSceneController" and runs its Adventure Creator Cutscene
 * through Interact. If the object or the Cutscene is missing, it logs a warning and returns.
 */
using UnityEngine;
using AC;

public class AVRSceneControllerInvoker : MonoBehaviour
{
    public bool sceneLoaded = false;

    public void Start()
    {
    }


    public void InvokeSceneAVRController() {
        // GameObject.Find matches active objects by name only, so an inactive controller counts as
        // not found.
        GameObject avrSceneController = GameObject.Find("AVRSceneController");

        if (avrSceneController == null) {
            Debug.Log("Warning: no AVR scene controller found.");
            return;
        }
	    Debug.Log("Found Avr Scene controller");
	
	
	    Cutscene cutscene = avrSceneController.GetComponent<Cutscene>();
	
	    if (cutscene != null)
        {
	        Debug.Log("Interacting with cutscene...");
		    Debug.Log(cutscene.name);
		    
		    
		    cutscene.Interact();
		    Debug.Log("Done.");
    	}
    	
    	else
    	{
    		Debug.Log("Warning: Found no cutscene component");
    	}
    }
}
