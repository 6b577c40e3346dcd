/*
 * Turns off the menu named Interaction whenever the pointer leaves this UI element.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using AC;

public class CloseMenuOnMouseOut : MonoBehaviour,IPointerExitHandler 
{
	public void OnPointerExit(PointerEventData eventData)
    {
		PlayerMenus.GetMenuWithName("Interaction").TurnOff(true);
    }
}
