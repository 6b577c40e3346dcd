/*
 * Sets the translator's CalibrationWindowOpened flag true while this component is enabled, and
 * false once it is disabled.
 */
using AC;
using UnityEngine;

public class CalibrationConsoleSignaler : MonoBehaviour
{
    public void OnEnable()
    {
        // Throws if no active object named InterfaceTranslator exists.
        GameObject.Find("InterfaceTranslator").transform.GetComponent<ControlMapperTranslator>().CalibrationWindowOpened = true;
    }

    public void OnDisable()
    {
        GameObject.Find("InterfaceTranslator").transform.GetComponent<ControlMapperTranslator>().CalibrationWindowOpened = false;
    }
}
