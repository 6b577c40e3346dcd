/*
 * Each frame, hides the shift-down button when any child slot image shows the EmptySlot sprite;
 * nothing here shows it again.
 */
using UnityEngine;

public class ShiftDownButtonDisabler : MonoBehaviour 
{
	public GameObject ShiftDownButton;

    private void LateUpdate()
	{
		this.CheckForEmptyInventoryItem();
	}

	public bool CheckForEmptyInventoryItem()
	{
		// Becomes false as soon as one empty slot is found; stays true when every child's sprite
		// has another name.
		bool noEmptySlot = true;

		foreach (Transform item in this.transform)
		{
			if (item.GetComponent<UnityEngine.UI.Image>().sprite.name == "EmptySlot")
			{
				noEmptySlot = false;
				this.ShiftDownButton.SetActive(false);
				break;
			}
		}

		return noEmptySlot;
	}
}
