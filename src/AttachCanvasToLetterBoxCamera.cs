/*
 * Points the Canvas on this object at a rendering camera. It uses the object named "Duplicated
 * Camera" when that object exists and the -disablecrt launch argument was not given, and otherwise
 * the object named "Main Camera". Start reads the command line once and then attaches. Update
 * repeats the lookup every frame, so a camera that appears or disappears later is picked up.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class AttachCanvasToLetterBoxCamera : MonoBehaviour
{

    public bool ignoreDuplicatedCamera;

    private void Start()
    {
        //parse launch parameters
        foreach (string argument in Environment.GetCommandLineArgs())
        {
            // Only an exact, case-sensitive match sets the flag, and nothing here clears it.
            if (argument == "-disablecrt")
            {
                ignoreDuplicatedCamera = true;
            }
        }

        attachToCamera();
    }
    void Update()
    {
        attachToCamera();
    }

    void attachToCamera()
    {
        GameObject duplicatedCamera = GameObject.Find("Duplicated Camera");
        Canvas thisCanvas = transform.GetComponent<Canvas>();
        if (duplicatedCamera && !ignoreDuplicatedCamera)
        {
            if (duplicatedCamera)
            {
                Camera thisCamera = (Camera)duplicatedCamera.transform.GetComponent("Camera");
                if (thisCamera)
                {
                    // If the found object has no Camera, the canvas keeps whatever camera it
                    // already had.
                    thisCanvas.worldCamera = thisCamera;
                }
            }
        }
        else
        {
            GameObject mainCamera = GameObject.Find("Main Camera");
            if (mainCamera)
            {
                Camera thisCamera = (Camera)mainCamera.transform.GetComponent("Camera");
                if (thisCamera)
                {
                    thisCanvas.worldCamera = thisCamera;
                }
            }

        }
    }
}
