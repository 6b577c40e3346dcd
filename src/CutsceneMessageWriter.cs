/*
 * Writes global string variable 56, in the active language, into textElement's Text.
 */
using UnityEngine;

public class CutsceneMessageWriter : MonoBehaviour
{
	public GameObject textElement;

	private void SetElementText(){
		textElement.GetComponent<UnityEngine.UI.Text> ().text =  AC.GlobalVariables.GetStringValue (56, true, AC.Options.GetLanguage ());
	}
}
