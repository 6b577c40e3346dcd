/*
 * For language indices 8 and 9, switches this object's UI Text to another font and shows the
 * parent TMP text through it. Start turns the mode on and records the parent's colour; OnGUI then
 * copies the parent's text and that colour onto this Text on every GUI event and makes the parent
 * fully transparent, so only the copy is seen.
 */
using UnityEngine;
using TMPro;

public class EasternFontAlternative : MonoBehaviour 
{
	public bool AlternativeEnabled;
    public Color OriginalColour;

	public void Start()
	{
		int languageId = AC.Options.GetLanguage();
		if (languageId == 8 || languageId == 9)
		{
			AlternativeEnabled = true;
			transform.GetComponent<FontSwitcher>().SetFont();
			TMP_Text parentText = this.transform.parent.gameObject.transform.GetComponent<TMP_Text>();
			// Captured here, before OnGUI first sets the parent to transparent; read any later,
			// the saved colour would itself be invisible.
			OriginalColour = parentText.color;
		}
	}

	public void OnGUI()
	{
		if (AlternativeEnabled)
		{
			GameObject parentElement = this.transform.parent.gameObject;
			TMP_Text copyText = parentElement.transform.GetComponent<TMP_Text>();
			transform.GetComponent<UnityEngine.UI.Text>().text = copyText.text;
			transform.GetComponent<UnityEngine.UI.Text>().color = OriginalColour;
			copyText.color = new Color(0f, 0f, 0f, 0f);
		}
	}
}
