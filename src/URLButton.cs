/*
 * Opens URL through Application.OpenURL when OpenURL is called, but only while the current
 * EventSystem has no selected object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class URLButton : MonoBehaviour {

    public string URL;

    public void OpenURL()
    {
        if (EventSystem.current.currentSelectedGameObject == null)
        {
            Application.OpenURL(URL);
        }
    }
}
