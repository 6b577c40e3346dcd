using System.Collections.Generic;
using UnityEngine;
using AC;
using System.Linq;


public class MazeRiddleNumbers : MonoBehaviour
{
    void Start()
    {
    }

    /// <summary>
    /// Obtain the subtitle text of a number, read from the dialogue option object "IcelandRandomNumberDialogueOption (N)" where N is the number
    /// </summary>
    /// <param name="number">number to convert in string</param>
    /// <param name="ucFirst">uppercase the first character</param>
    /// <returns></returns>
    public string GetNumberString(int number, bool ucFirst=false)
    {
        //dialogueOption with number display text
        Debug.Log("Sto cercando la stringa " + number.ToString());
        // Returns an empty string if the lookup fails.
        string text = GetTextString(number);
        if (ucFirst)
            text = UppercaseFirst(text);
        return text;
    }

    string UppercaseFirst(string s)
    {
        // Check for empty string.
        if (string.IsNullOrEmpty(s))
        {
            return string.Empty;
        }
        // Return char and concat substring.
        char[] a = s.ToCharArray();
        // Only the first char is changed; the rest of the text is kept as it is.
        a[0] = char.ToUpper(a[0]);
        return new string(a);
    }

    /// <summary>
    /// Reads the number's word from the first speech action of the scene object named after it, so
    /// that object must be present and active.
    /// </summary>
    string GetTextString(int number)
    {
        try
        {
            string dialObjName = "IcelandRandomNumberDialogueOption (" + number.ToString() + ")";
            GameObject dialogueOption = GameObject.Find(dialObjName);

            if (dialogueOption == null)
                throw new System.Exception("[MazeRiddleNumber] Dialogue option obj " + dialObjName + "not found");

            List<Action> actions = dialogueOption.transform.GetComponent<DialogueOption>().GetActions();

            // Indexing an empty action list throws, which the catch below turns into an empty
            // string.
            if (actions[0] == null)
                throw new System.Exception("[MazeRiddleNumber] Dialogue option obj " + dialObjName + "is empty!");

            // The cast throws if the first action is not speech; that also yields an empty string.
            ActionSpeech actionSpeech = (ActionSpeech)actions[0];

            string outputText = actionSpeech.GetTranslatableString(0);
            string translatedText = outputText;

            int lineID = actionSpeech.lineID;
            int languageNumber = Options.GetLanguage();


            // Language 0 uses the text as written; other languages look it up by its line ID.
            if (languageNumber > 0)
                translatedText = AC.KickStarter.runtimeLanguages.GetTranslation(outputText, lineID, languageNumber);
            
            return translatedText;
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
            return "";
        }
    }


}
