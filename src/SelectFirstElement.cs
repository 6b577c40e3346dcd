/*
 * Selects a named UI element for joypad navigation when enabled and, under Direct movement, again
 * whenever the selection becomes empty, unless one of the listed blocking objects is active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using AC;

public class SelectFirstElement : MonoBehaviour
{

	public string firstElement;
    public string[] DisablingGameObjects;

	void OnEnable()
	{
		SelectFirst();
	}

	public void Update()
	{
		if ((KickStarter.settingsManager.movementMethod == MovementMethod.Direct) 
			&& (EventSystem.current.currentSelectedGameObject == null)) {
            
 			SelectFirst();
		}
	}

	/// <summary>
	/// Clears the selection before looking up firstElement, so if that name is not found the
	/// selection stays empty and Update tries again on the next frame.
	/// </summary>
	public void SelectFirst()
	{       
        // Check if there's an open menu on a list of UI Canvases we don't want to detect
        foreach(string element in this.DisablingGameObjects)
        {
            GameObject go = GameObject.Find(element);
            if(go != null && go.activeSelf) return;
        }

        if(EventSystem.current != null) {
            EventSystem.current.SetSelectedGameObject(null);

            if (firstElement != "")
            {
                GameObject go = GameObject.Find(firstElement);
                if (go == null) return;
                
                EventSystem.current.SetSelectedGameObject(go);
            }
        }
	}
}
