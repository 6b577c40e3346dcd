/*
 * Makes a Selectable follow the pointer: hovering selects it unless the EventSystem is already in
 * the middle of a selection, and losing selection sends a pointer exit so its hover highlight
 * clears.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Selectable))]

public class HighlightFix : MonoBehaviour, IPointerEnterHandler, IDeselectHandler {
    public void OnPointerEnter(PointerEventData eventData) {
        if (!EventSystem.current.alreadySelecting)
            EventSystem.current.SetSelectedGameObject(this.gameObject);
    }

    public void OnDeselect(BaseEventData eventData) {
        this.GetComponent<Selectable>().OnPointerExit(null);
    }
}
