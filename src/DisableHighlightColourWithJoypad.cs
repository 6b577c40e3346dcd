/*
 * On console, copies the Button's colour block when enabled, then each frame sets its highlight
 * colour to the normal colour under Direct movement and back to the copied highlight otherwise, so
 * joypad users see no separate highlight.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;

public class DisableHighlightColourWithJoypad : MonoBehaviour
{
	public Color NormalHighlightColour;
	public Color JoypadHighlightColour;

    private UnityEngine.UI.ColorBlock colours;

    void OnEnable()
    {
        if(PlatformTools.IsConsole())
        {
            this.colours = this.transform.GetComponent<Button>().colors;
		    // Overwrites the inspector values: the joypad colour becomes the button's normal
		    // colour, so the Direct branch makes highlight equal normal.
		    JoypadHighlightColour = this.colours.normalColor;
    		NormalHighlightColour = this.colours.highlightedColor;
        }

    }

	void Update()
	{	
        if(PlatformTools.IsConsole())
        {
            if(KickStarter.settingsManager.movementMethod == MovementMethod.Direct)
            {
                this.colours.highlightedColor = JoypadHighlightColour;
            }
            else
            {
                this.colours.highlightedColor = NormalHighlightColour;
            }

            // ColorBlock is a struct, so the edited copy takes effect only when it is assigned
            // back to the Button here.
            this.transform.GetComponent<Button>().colors = this.colours;
        }
	}
}
