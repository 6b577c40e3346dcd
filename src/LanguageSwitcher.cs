/*
 * SetLanguage only logs the requested id; it does not change the game's language.
 */
using UnityEngine;
using AC;

public class LanguageSwitcher : MonoBehaviour 
{
	public void SetLanguage(int languageId)
    {
		Debug.Log("[DISABLED] LanguageSwitcher.cs : Setting language ID: " + languageId);
	}
}
