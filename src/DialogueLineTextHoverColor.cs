/*
 * Colours a dialogue option's label, which is the Text on its first child. The label takes the
 * highlight colour while hovered or selected, and otherwise white or the already-chosen colour.
 * Pointer hover is ignored in Direct movement mode, where selection events drive the colour
 * instead. A selection also registers this button as the DialogueListJoypadScroller's
 * selectedButton, so that scroller can click it. FixedUpdate keeps reapplying the chosen or
 * unchosen colour whenever isMouseOver is false.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using AC;

public class DialogueLineTextHoverColor : MonoBehaviour , IPointerEnterHandler,ISelectHandler,IDeselectHandler,IPointerExitHandler
{
    private bool isMouseOver = false;

    public bool isAlreadyChosen = false;

    private byte r = 0x23;
    private byte g = 0xa9;
    private byte b = 0xbc;


    private byte rAlreadyChosen = 0x73;
    private byte gAlreadyChosen = 0x73;
    private byte bAlreadyChosen = 0x73;

    public GameObject ParentCanvas;

    public void OnPointerEnter(PointerEventData eventData)
   {
        if (KickStarter.settingsManager.movementMethod != MovementMethod.Direct) {
            SetHighlightColour();
        }
    }

    public void OnSelect(BaseEventData eventData)
    {
        SetHighlightColour();
        ParentCanvas.transform.GetComponent<DialogueListJoypadScroller>().selectedButton = this.gameObject;
    }

    public void OnDeselect(BaseEventData eventData)
    {
        RestoreColour();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (KickStarter.settingsManager.movementMethod != MovementMethod.Direct)
        {
            RestoreColour();
        }
    }

    private void SetHighlightColour() {
        Text txt = (Text)transform.GetChild (0).GetComponent ("Text");
        txt.color = new Color32(r, g, b, 255);

        // This flag is what stops FixedUpdate from overwriting the highlight.
        isMouseOver = true;
    }

    private void RestoreColour()
    {
        Text txt = (Text)transform.GetChild (0).GetComponent ("Text");

        isMouseOver = false;
        if (!isAlreadyChosen)
        {
            txt.color = Color.white;
        }
        else
        {
            txt.color = new Color32(rAlreadyChosen, gAlreadyChosen, bAlreadyChosen, 255);
        }
    }
	/// <summary>
	/// The change shows at the next FixedUpdate, unless the label is highlighted.
	/// </summary>
	public void setChosen(bool chosen) {
		this.isAlreadyChosen = chosen;
	}
	public bool getChosen() {
		return this.isAlreadyChosen;
	}

	/// <summary>
	/// Setting this to false from outside lets FixedUpdate repaint over a highlight.
	/// </summary>
	public void setIsMouseOver(bool isMouseOver) {
		this.isMouseOver = isMouseOver;
	}

    /*
     * Set color of this button's text
     */
    public void setTextColour(bool chosen){

        Text txt = (Text)transform.GetChild (0).GetComponent ("Text");

        if(chosen){
            txt.color = new Color32(rAlreadyChosen, gAlreadyChosen, bAlreadyChosen, 255);
        } else {
            txt.color = Color.white;
        }
    }

    public void FixedUpdate()
    {
        if (!isMouseOver){
            setTextColour(this.isAlreadyChosen);
        }
    }
}
