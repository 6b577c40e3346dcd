/*
 * On disable, except on Switch, selects ButtonStart when both it and a current EventSystem exist.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MainMenuButtonSelector : MonoBehaviour
{
    void OnDisable()
    {
        if(PlatformTools.IsSwitch()) return;

        GameObject go = GameObject.Find("ButtonStart");
        if(go != null && EventSystem.current != null)
        {
            EventSystem.current.SetSelectedGameObject(go);
        }
    }
}
