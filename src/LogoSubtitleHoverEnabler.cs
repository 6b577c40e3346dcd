/*
 * Shows the assigned object's logo subtitle while the pointer is over this element and hides it
 * when the pointer leaves, through its LogoSubtitleCanvas.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using AC;

public class LogoSubtitleHoverEnabler : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
 	public GameObject LogoSubtitle;

	public void OnPointerEnter(PointerEventData eventData)
	{
        this.LogoSubtitle.transform.GetComponent<LogoSubtitleCanvas>().EnableSubtitle();
	}
	
	public void OnPointerExit(PointerEventData eventData)
	{
        this.LogoSubtitle.transform.GetComponent<LogoSubtitleCanvas>().DisableSubtitle();
    }
}
