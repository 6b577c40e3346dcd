/*
 * Each frame, keeps the pause menu's save button in step with whether saving is locked, and
 * rewires the resume and load buttons' navigation so joypad movement skips a hidden save button.
 * Each branch acts only when the button's state disagrees with the lock, so navigation is
 * rewritten once per change. While saving is locked, a selection outside the six pause buttons is
 * pulled back to the resume button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using AC;

public class DisableSaveButton : MonoBehaviour
{
    public GameObject resumeButton;
    public GameObject saveButton;
    public GameObject loadButton;

	void Update()
	{	
        // Unlocked but hidden: show save and chain resume down to save and load up to save.
        // Navigation is a struct, so each copy is edited and then assigned back.
        if(!PlayerMenus.IsSavingLocked(null) && !this.saveButton.activeInHierarchy)
        {
            this.saveButton.SetActive(true);

			UnityEngine.UI.Navigation resumeNavigation = this.resumeButton.transform.GetComponent<Button>().navigation;
			resumeNavigation.selectOnDown = this.saveButton.transform.GetComponent<Button>();
			this.resumeButton.transform.GetComponent<Button>().navigation = resumeNavigation;

			UnityEngine.UI.Navigation loadNavigation = this.loadButton.transform.GetComponent<Button>().navigation;
			loadNavigation.selectOnUp = this.saveButton.transform.GetComponent<Button>();
			this.loadButton.transform.GetComponent<Button>().navigation = loadNavigation;
        }
        else if (PlayerMenus.IsSavingLocked(null) && this.saveButton.activeInHierarchy)
        {
            // Locked but shown: hide save and link resume and load to each other directly.
            this.saveButton.SetActive(false);

			UnityEngine.UI.Navigation resumeNavigation = this.resumeButton.transform.GetComponent<Button>().navigation;
			resumeNavigation.selectOnDown = this.loadButton.transform.GetComponent<Button>();
			this.resumeButton.transform.GetComponent<Button>().navigation = resumeNavigation;

			UnityEngine.UI.Navigation loadNavigation = this.loadButton.transform.GetComponent<Button>().navigation;
			loadNavigation.selectOnUp = this.resumeButton.transform.GetComponent<Button>();
			this.loadButton.transform.GetComponent<Button>().navigation = loadNavigation;
        }
        
        List<string> buttons = new List<string>();
            buttons.Add("ResumeButton");
            buttons.Add("SaveButton");
            buttons.Add("LoadButton");
            buttons.Add("PreferencesButton");
            buttons.Add("ExitToMainMenuButton");
            buttons.Add("ExitToDesktopButton");

        if(PlayerMenus.IsSavingLocked(null)) 
        {
            if(EventSystem.current != null) 
            {
                GameObject go = EventSystem.current.currentSelectedGameObject;

                if(go != null && go.name != null)
                {
                    // A null selection is left alone; only a selected object whose name is not in
                    // the list above is moved to the resume button.
                    if(!buttons.Contains(go.name)) EventSystem.current.SetSelectedGameObject(resumeButton);
                }
            }
        }
	}
}
