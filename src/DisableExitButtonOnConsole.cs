/*
 * Whenever this object is enabled on a console platform, hides the assigned exit button.
 */
using UnityEngine;

public class DisableExitButtonOnConsole : MonoBehaviour
{
    public GameObject ExitButton;

    void OnEnable()
    {
        if(PlatformTools.IsConsole()) this.ExitButton.SetActive(false);
    }
}
