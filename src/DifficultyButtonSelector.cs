/*
 * Reports this button to the DifficultyScreenController as its selectedItem when the pointer
 * enters the button or it gains UI selection, which drives the screen's title and description.
 * Consoles skip this because the controller picks the selection there itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class DifficultyButtonSelector : MonoBehaviour, ISelectHandler, IPointerEnterHandler {
    public GameObject ScreenController;

    public void OnPointerEnter(PointerEventData eventData) {
        if(!PlatformTools.IsConsole()) {
            ScreenController.transform.GetComponent<DifficultyScreenController>().selectedItem = transform.gameObject;
        }
    }

    public void OnSelect(BaseEventData eventData) {
        if (!PlatformTools.IsConsole()) {
            ScreenController.transform.GetComponent<DifficultyScreenController>().selectedItem = transform.gameObject;
        }
    }
}
