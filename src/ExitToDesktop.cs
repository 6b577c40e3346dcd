/*
 * Quits the application as soon as this component starts.
 */
using UnityEngine;

public class ExitToDesktop : MonoBehaviour
{
    void Start()
    {
        Application.Quit();
    }
}
