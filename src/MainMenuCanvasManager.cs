/*
 * Sets each main menu label to its translated dialogue line through
 * TranslationTools.TranslateLabel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuCanvasManager : MonoBehaviour {


    public void TranslateLabels()
    {
        TranslationTools.TranslateLabel("StartJourneyLabel", "StartJourneyDialogueLine");
        TranslationTools.TranslateLabel("LoadJourneyLabel", "LoadJourneyDialogueLine");
        TranslationTools.TranslateLabel("PreferencesLabel", "PreferencesDialogueLine");
        TranslationTools.TranslateLabel("LanguageLabel", "LanguageDialogueLine");
        // On consoles, the QuitLabel slot shows the credits line instead of the quit line.
        if (PlatformTools.IsConsole())
        {
            TranslationTools.TranslateLabel("QuitLabel", "CreditsLabelDialogueLine");
        } else
        {
            TranslationTools.TranslateLabel("QuitLabel", "QuitDialogueLine");
        }
    }

}
