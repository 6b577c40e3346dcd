using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AC;

/// <summary>
/// Reads UI strings from the first speech action of a dialogue option or action list asset, in
/// the active language.
/// </summary>
public static class TranslationTools
{
    /// <summary>
    /// Reads the first action of the named DialogueOption as speech and translates it when the
    /// language is not 0. On any failure it logs and returns an empty string.
    /// </summary>
    public static string GetTextString(string dialogueLineName)
    {
        try
        {
            GameObject dialogueOptionObj = GameObject.Find(dialogueLineName);

            if (dialogueOptionObj == null)
            {
                throw new System.Exception("[TranslationTools] Dialogue option obj " + dialogueLineName + " not found");
            }

            List<AC.Action> actions = dialogueOptionObj.transform.GetComponent<DialogueOption>().GetActions();

            if (actions[0] == null)
            {
                throw new System.Exception("[TranslationTools] Dialogue option obj " + dialogueLineName + " is empty!");
            }

            return GetTranslatedString((ActionSpeech)actions[0]);
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
            return "";
        }
    }

    /// <summary>
    /// Puts the dialogue line's text on the UI Text of the object named labelName.
    /// </summary>
    /// <param name="flag">Passed by some callers; none tells what it is for, so it changes nothing.</param>
    public static void TranslateLabel(string labelName, string dialogueLineName, bool flag = false)
    {
        GameObject.Find(labelName).transform.GetComponent<Text>().text = GetTextString(dialogueLineName);
    }

    /// <summary>
    /// The same for the first action of an action list asset. On any failure it logs and returns
    /// an empty string.
    /// </summary>
    public static string GetTranslatedStringFromActionListAsset(ActionListAsset actionListAsset)
    {
        try
        {
            List<AC.Action> actions = actionListAsset.actions;

            if (actions[0] == null)
            {
                throw new System.Exception("[TranslationTools] Action list asset " + actionListAsset.name + " is empty!");
            }

            return GetTranslatedString((ActionSpeech)actions[0]);
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
            return "";
        }
    }

    /// <summary>
    /// Language 0 uses the text as written; other languages look it up by its line ID.
    /// </summary>
    static string GetTranslatedString(ActionSpeech speech)
    {
        string message = speech.GetTranslatableString(0);
        int activeLanguage = Options.GetLanguage();
        if (activeLanguage > 0)
        {
            message = KickStarter.runtimeLanguages.GetTranslation(message, speech.lineID, activeLanguage);
        }
        return message;
    }
}
