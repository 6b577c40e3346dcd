/*
 * Each OnGUI pass shows or hides a logo subtitle text. It is visible only while enabled and while
 * the language index is 8 or 9, and its translated text is fetched again only when that index
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using AC;

public class LogoSubtitleCanvas : MonoBehaviour
{
    public bool SubtitleEnabled;
    
    public Color LogoColor = new Color(255, 255, 255, 255);
    public ActionListAsset LogoSubtitleActionList;
    /// <summary>
    /// Starts at 0, which neither accepted index equals, so the first visible pass always loads the
    /// translation.
    /// </summary>
    public int CurrentLanguageID = 0;

    public void OnGUI()
    {
        ShowLogo();
    }

    public void EnableSubtitle()
    {
        this.SubtitleEnabled = true;
    }

    public void DisableSubtitle()
    {
        this.SubtitleEnabled = false;
    }

    public void ShowLogo()
    {
        int CurrentLanguage = Options.GetLanguage();

        if (this.SubtitleEnabled && (CurrentLanguage == 8 || CurrentLanguage == 9))
        {
            this.transform.GetComponent<Text>().color = this.LogoColor;
            if (CurrentLanguage != this.CurrentLanguageID)
            {
                this.transform.GetComponent<Text>().text = TranslationTools.GetTranslatedStringFromActionListAsset(LogoSubtitleActionList);
                this.CurrentLanguageID = CurrentLanguage;
            }
        }
        else
        {
            // Hiding uses a fully transparent colour rather than disabling the Text.
            this.transform.GetComponent<Text>().color = new Color(0, 0, 0, 0);
        }
    }
}
