/*
 * Destroys the scene object named ControlMapper whenever this component is disabled.
 */
using Rewired.UI.ControlMapping;
using Rewired;
using UnityEngine;


public class ControlMapperDisabler : MonoBehaviour
{
    private void OnDisable()
    {       
        Destroy(GameObject.Find("ControlMapper"));         
    }
}
