using UnityEngine;
using UnityEngine.EventSystems;
using AC;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using Rewired;
/// <summary>
/// In Direct mode, steps the dialogue selection with the vertical stick and clicks the selected
/// option on InteractionA.
/// </summary>
public class DialogueListJoypadScroller: MonoBehaviour
{
	public GameObject FirstDialogueLineButton;
    public GameObject LastDialogueLineButton;
	public bool isScrolling;
	public float scrollTime;
	public float waitForNextScrollTime;

	public GameObject selectedButton;
	public List<GameObject> dialogueOptions;
	public List<GameObject> activeButtonsList;

    private Rewired.Player player;
    public int playerId;

    public ActionListAsset selectFirstElementActionList;

    [HideInInspector]
    public
    string UpButton = "";
    [HideInInspector]
    public
    string DownButton = "";

    public void OnEnable()
    {
        this.player = ReInput.players.GetPlayer(this.playerId);
		// Active options are captured once on enable, in dialogueOptions order. Options activated
		// later cannot be reached by stepping.
		activeButtonsList = new List<GameObject>();

        foreach (GameObject button in dialogueOptions) {
			if(button.activeInHierarchy) { 

				activeButtonsList.Add(button);
				UnityEngine.Debug.Log(button);
			}
		}
        // ForceFirstElementSelection runs this action list again, so it runs twice on enable.
        selectFirstElementActionList.Interact();

        ForceFirstElementSelection();
    }

	/// <summary>
	/// OnGUI can be called several times per frame, once per GUI event.
	/// </summary>
	public void OnGUI() {
		HandleScroll ();
		HandleJoypadClick ();
	}

	public void ForceFirstElementSelection() {
        //get the first button dialogueOptions
        GameObject.Find("ButtonDialogueOption0").transform.GetComponent<Button>().Select();
        selectFirstElementActionList.Interact();
	}

	private void HandleJoypadClick() {
		// handle joupad button selected
		if (KickStarter.settingsManager.movementMethod == MovementMethod.Direct) {

			if (EventSystem.current.currentSelectedGameObject == null)
			{
				ForceFirstElementSelection ();
			}

			// do this only if game is in "use joypad mode" (in reality it's use keyboard mouse methode)
			if (KickStarter.settingsManager.movementMethod == MovementMethod.Direct) {
				// on click joypad button
				// Once a frame: the button-down lasts the whole frame, through every GUI event.
				if (selectedButton != null && Event.current.type == EventType.Repaint && KickStarter.playerInput.InputGetButtonDown ("InteractionA", false, false)) {
					selectedButton.transform.GetComponent<Button>().onClick.Invoke();
				}
			}

		}
	}

	private void HandleScroll () {
		// configurazione dialogo solo con tasti direzionali
		if (KickStarter.settingsManager.movementMethod == MovementMethod.Direct) {
			
			float vertical = player.GetAxis("Move Vertical");

			
			// A released stick or an elapsed delay allows the next step. A held stick therefore
			// steps once every waitForNextScrollTime seconds; with 0.25, that is four steps a
			// second.
			if (vertical == 0 || Time.time >= scrollTime + waitForNextScrollTime)
			{
				isScrolling = false;
				scrollTime = 0;
			}

			GameObject newObject;

			GameObject thisSelectedGameObject = EventSystem.current.currentSelectedGameObject;
			// do scrolling if the dialog has a selected button (MANDATORY because the first action could be a click directly)
			if (thisSelectedGameObject != null)
			{
                GameObject scrollButton;
                // A positive axis means up. The 0.01 threshold reacts to almost any stick
                // movement.
                if (!isScrolling && vertical >= 0.01f)
				{
					isScrolling = true;
					scrollTime = Time.time;	

					// do scrolling
					newObject = GetUpSibling(EventSystem.current.currentSelectedGameObject);
                    EventSystem.current.SetSelectedGameObject(newObject);
                    // create also click event for the new only for scrolling scenes
                    scrollButton = GameObject.Find(UpButton);

                    // If the selection did not move because it is already at the top, the button
                    // named UpButton is clicked to scroll the list.
                    if (thisSelectedGameObject.name == newObject.name && scrollButton)
					{
                        scrollButton.GetComponent<Button>().onClick.Invoke();
                    }
                    thisSelectedGameObject = newObject;
				}
				else if (!isScrolling && vertical <= -0.01f)
				{
					isScrolling = true;
					scrollTime = Time.time;

					// do scrolling
					newObject = GetBottomSibling(EventSystem.current.currentSelectedGameObject);
					EventSystem.current.SetSelectedGameObject(newObject);
                    // create also click event for the new only for scrolling scenes
                    scrollButton = GameObject.Find(DownButton);

                    // Same as above for the bottom, using the button named DownButton.
                    if (thisSelectedGameObject.name == newObject.name && scrollButton)
					{
                        scrollButton.GetComponent<Button>().onClick.Invoke();
                    }
                    thisSelectedGameObject = newObject;
                }
				

			}
		}

	}

	private GameObject GetBottomSibling(GameObject selectedObject) {

		// Buttons are matched by name, so names must be unique. The list must be non-empty; a
		// selection that is not in it stays put.
		if (selectedObject.name == activeButtonsList.Last().name) {
			return selectedObject;
		}

		int i = 0;
		for (; i < activeButtonsList.Count; i++) {
			
			if (activeButtonsList[i].name == selectedObject.name)
				return this.activeButtonsList[i + 1];
		}
		return selectedObject;
	}

	private GameObject GetUpSibling(GameObject selectedObject) {

		// Same rules as GetBottomSibling, but at the first entry the selection stays put.
		if (selectedObject.name == activeButtonsList.First().name) {
			return selectedObject;
		}

		int i = 0;
		for (; i < activeButtonsList.Count; i++) {

			if (activeButtonsList[i].name == selectedObject.name)
				return this.activeButtonsList[i - 1];
		}
		return selectedObject;
	}
}
