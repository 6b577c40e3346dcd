/*
 * Reports selection changes of an interaction button to the InteractionMenuBrowse on the object
 * named InteractionCanvas: select stores the selected object, and deselect clears it so that
 * component puts its previous selection back.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InteractionSelectableButton : MonoBehaviour, ISelectHandler, IDeselectHandler
{
	public void OnSelect(BaseEventData eventData)
    {
        GameObject.Find("InteractionCanvas").transform.GetComponent<InteractionMenuBrowse>().selectedItem = eventData.selectedObject;
    }

    public void OnDeselect(BaseEventData eventData)
    {
        GameObject.Find("InteractionCanvas").transform.GetComponent<InteractionMenuBrowse>().selectedItem = null;
    }
}
