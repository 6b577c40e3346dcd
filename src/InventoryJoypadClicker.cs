/*
 * Tracks whether the pointer is over this object: isSelected turns true on pointer enter and false
 * on pointer exit. InventorySlotID is only stored here.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InventoryJoypadClicker : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public bool isSelected;
    public int InventorySlotID;

    public void OnPointerEnter(PointerEventData eventData)
    {
        isSelected = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isSelected = false;
    }

	private void Update()
	{
	}
}
