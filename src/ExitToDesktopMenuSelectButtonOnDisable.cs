/*
 * When this object is disabled, except on Switch, moves joypad selection to a ResumeButton if one
 * is found, or to ButtonQuit when the active scene is MainMenu.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class ExitToDesktopMenuSelectButtonOnDisable: MonoBehaviour
{
    void OnDisable()
    {
        if(PlatformTools.IsSwitch()) return;

        GameObject resume = GameObject.Find("ResumeButton");
        if(resume != null)
        {
            EventSystem.current.SetSelectedGameObject(resume);
        }
        else
        {
		    if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                EventSystem.current.SetSelectedGameObject(GameObject.Find("ButtonQuit"));
            }
        }
    }
}
