/*
 * Check runs PlatformTools' audio volume and subtitle checks and then SetLanguage, but only on
 * console platforms; elsewhere it does nothing.
 */
using UnityEngine;


public class CheckPreferences : MonoBehaviour {

    public AC.ActionListAsset setLangChinese;
    public AC.ActionListAsset setLangGerman;
    public AC.ActionListAsset setLangSpanish;
    public AC.ActionListAsset setlangFrench;
    public AC.ActionListAsset setLangItalian;
    public AC.ActionListAsset setLangJapanese;
    public AC.ActionListAsset setLangPortuguese;
    public AC.ActionListAsset setLangRussian;

    public void Check()
    {
        if (PlatformTools.IsConsole())
        {
            PlatformTools.CheckAudioVolume();
            PlatformTools.CheckSubtitles();
            SetLanguage();
        }
    }


    void SetLanguage()
    {
        // Reads the saved language choice, giving -1 when the LanguageChosen key has never been
        // stored.
        var language = PlayerPrefs.GetInt("LanguageChosen", -1);
    }

}
