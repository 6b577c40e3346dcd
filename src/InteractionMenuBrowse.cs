/*
 * Lets a gamepad drive the interaction menu when the game uses direct movement. OnEnable builds
 * the ordered list of visible buttons; OnGUI keeps a button selected, closes the menu on
 * InteractionB, clicks the selected button on InteractionA and moves the selection left or right
 * from the stick. selectedItem is written by InteractionSelectableButton's select and deselect
 * handlers, and previousSelectedItem remembers the last selection so it can be put back when
 * selection is lost.
 */
using UnityEngine.UI;
using Rewired;
using UnityEngine;
using AC;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

public class InteractionMenuBrowse : MonoBehaviour 
{
	public GameObject selectedItem;
	public GameObject previousSelectedItem;
	public GameObject[] ButtonsList;
    public List<GameObject> ActiveButtonsList;
	public ActionListAsset forceDirectControlActionList;
	public ActionListAsset disableDirectControlActionList;
	Rewired.Player player;

	public int playerId = 0;
	/// <summary>
	/// True from a stick step until the stick returns to the dead zone or waitForNextScrollTime
	/// seconds pass; no further step happens meanwhile.
	/// </summary>
	public bool isScrolling;
    /// <summary>
    /// Time.time of the last step, or 0 after a reset.
    /// </summary>
    public float scrollTime;
    public float waitForNextScrollTime;

    private void CheckForButtonClose()
	{
		if (KickStarter.playerInput.InputGetButtonDown("InteractionB"))
		{
			PlayerMenus.GetMenuWithName("Interaction").ForceOff();
		}
	}
	
    public void CheckForJoypad()
	{
		// Direct movement lets raycasts pass through and runs the force action list; any other
		// method blocks raycasts again and runs the disable list.
		if (KickStarter.settingsManager.movementMethod == MovementMethod.Direct)
		{
			transform.GetComponent<CanvasGroup>().blocksRaycasts = false;
			forceDirectControlActionList.Interact();
		}
		else
		{
			transform.GetComponent<CanvasGroup>().blocksRaycasts = true;
			disableDirectControlActionList.Interact();
		}
	}

	private void OnEnable()
	{
        this.player = Rewired.ReInput.players.GetPlayer(this.playerId);

		// Clearing both makes the next OnGUI select the first active button.
		previousSelectedItem = null;
		selectedItem = null;
		
		if (KickStarter.settingsManager.movementMethod == MovementMethod.Direct)
		{
			// repopulate list of active interaction option buttons in the correct order
			this.ActiveButtonsList = new List<GameObject>();
			foreach (GameObject button in ButtonsList)
			{
				// Keeps the ButtonsList order and skips buttons whose menu element is missing or
				// hidden, so the stick steps only between shown options.
				if (this.CheckElement(button.name))
				{
					this.ActiveButtonsList.Add(button);
				}
			}
		}

	}

	public void OnGUI()
	{
		if (KickStarter.settingsManager.movementMethod == MovementMethod.Direct)
		{
			this.CheckForButtonClose();

			if (selectedItem == null && previousSelectedItem == null)
			{
				// Nothing selected since enable: start on the first visible button.
				EventSystem.current.SetSelectedGameObject(ActiveButtonsList[0]);
			}
			else if (selectedItem == null)
			{
				// Selection was lost because a deselect cleared selectedItem: put it back on the
				// last known button.
				EventSystem.current.SetSelectedGameObject(previousSelectedItem);
			}
			else
			{
				// Tracks the current selection so it can be restored after a later deselect.
				previousSelectedItem = EventSystem.current.currentSelectedGameObject;
				// Once a frame: the button-down lasts the whole frame, through every GUI event.
				if (Event.current.type == EventType.Repaint && KickStarter.playerInput.InputGetButtonDown("InteractionA"))
				{
					selectedItem.transform.GetComponent<Button>().onClick.Invoke();
				}
			}
		}

		if (KickStarter.settingsManager.movementMethod == MovementMethod.Direct)
		{
			this.HandleConsoleJoypadNavigation();
		}
	}

    private void HandleConsoleJoypadNavigation()
    {
        float horizontalAxis = this.player.GetAxis("Move Horizontal");

		if ((horizontalAxis >= -0.49f && horizontalAxis <= 0.49f) || 
			Time.time >= scrollTime + waitForNextScrollTime)
        {
            // Resets when the stick is inside ±0.49 or the repeat delay has passed. Example: with
            // waitForNextScrollTime 0.3 and the stick held at 0.8, a step fires at once and again
            // every 0.3 s. Values between 0.49 and 0.5 neither reset nor step.
            isScrolling = false;
            scrollTime = 0.0f;
        }

		if (!isScrolling && horizontalAxis >= 0.5f)
        {
            isScrolling = true;
            scrollTime = Time.time;

            GameObject rightSibling = this.GetRightSibling(EventSystem.current.currentSelectedGameObject);
			// A null sibling leaves the selection where it is.
			if (rightSibling != null)
			{
				EventSystem.current.SetSelectedGameObject(rightSibling);
				this.selectedItem = rightSibling;
			}
        }
        else if (!isScrolling && horizontalAxis <= -0.5f)
        {
            isScrolling = true;
            scrollTime = Time.time;

            GameObject leftSibling = this.GetLeftSibling(EventSystem.current.currentSelectedGameObject);
			if (leftSibling != null)
			{
				EventSystem.current.SetSelectedGameObject(leftSibling);
				this.selectedItem = leftSibling;
			}
        }
    }

	private GameObject GetRightSibling(GameObject selectedObject)
	{
		// stop user from going right if it is the last element in the list
		if (selectedObject.name == this.ActiveButtonsList.Last().name)
        {
            return selectedObject;
        }

        GameObject buttonObjectRightness = null;
        try
        {
			// Scans for the button whose name equals the selection's and takes the next one; for
			// buttons A, B, C with B selected the result is C. A name not in the list runs the
			// index past the end, and the caught exception yields null.
			int index = 0;
            while (true)
            {
                if (this.ActiveButtonsList[index].name == selectedObject.name)
                {
                    buttonObjectRightness = this.ActiveButtonsList[index + 1];
                    break;
                }
                index ++;
            }
        }
        catch (System.ArgumentOutOfRangeException)
        {
            buttonObjectRightness = null;
        }

        return buttonObjectRightness;
	}

    private GameObject GetLeftSibling(GameObject selectedObject)
    {
		// stop user from going left if it is the first element in the list 
        if (selectedObject.name == this.ActiveButtonsList.First().name)
        {
			return selectedObject;
		}

		GameObject buttonObjectLeftness = null;

        try
        {
			// Same scan as GetRightSibling but takes the previous button; index 0 cannot match
			// here because the first button was handled above, so index - 1 stays in range.
			int index = 0;
            while (true)
            {
                if (this.ActiveButtonsList[index].name == selectedObject.name)
                {
                    buttonObjectLeftness = this.ActiveButtonsList[index - 1];
                    break;
                }
                index++;
            }
        }
        catch (System.ArgumentOutOfRangeException)
        {
            buttonObjectLeftness = null;
        }

        return buttonObjectLeftness;
	}

    private bool CheckElement(string elementToCheck)
    {
        // True only when the Interaction menu has an element of that name and it is visible.
        MenuElement specificElement = PlayerMenus.GetElementWithName("Interaction", elementToCheck);
        if (specificElement != null && specificElement.IsVisible)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
