using UnityEngine;

public class ControlMapperTranslator : MonoBehaviour
{
    /// <summary>
    /// True while the controller calibration window is open; set by CalibrationConsoleSignaler.
    /// </summary>
    public bool CalibrationWindowOpened = false;
}
