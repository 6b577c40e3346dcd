/*
 * Scrolls a UI Text leftwards. StartFx loads the first speech line of the CrackIntroText dialogue
 * option, translated for the current language, and enables scrolling; StopFx halts it.
 */
using AC;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextMeshScroller : MonoBehaviour {
    public float speed;
    public float japanese_speed;
    public bool canScroll;
    public GameObject CrackIntroText;

    public void StartFx() {
        LoadText();
        canScroll = true;
        //ADDING JPN SPECIFIC SPEED SINCE IS ONE LINE AND NOT TWO
        if (Options.GetLanguage() == 9) {
            speed = japanese_speed;
        }
    }
    public void StopFx() {
        canScroll = false;
    }
    void Update() {
        if (canScroll) {
            Scroll();
        }
    }

    void Scroll() {
        var rectTransform = this.GetComponent<RectTransform>();
        // Moves speed units per second in local space, independent of frame rate.
        rectTransform.localPosition += Vector3.left * speed * Time.deltaTime;
    }

    void LoadText() {
        try {
            List<AC.Action> actions = CrackIntroText.transform.GetComponent<DialogueOption>().GetActions();
            // An empty action list, a null first action or a non-speech action all end in the
            // catch, which only logs the error, so the label keeps its previous text.
            if (actions[0] == null) {
                throw new System.Exception("[CrackIntroText] Dialogue option obj " + CrackIntroText.name + "is empty!");
            }
            ActionSpeech theActionSpeech = (ActionSpeech)actions[0];
            string defaultText = theActionSpeech.GetTranslatableString(0);
            string lineText = defaultText;
            int lineID = theActionSpeech.lineID;
            int languageNumber = Options.GetLanguage();
            // Language 0 is Adventure Creator's original language, so its text is used as is;
            // other languages are looked up by line ID.
            if (languageNumber > 0) {
                lineText = KickStarter.runtimeLanguages.GetTranslation(defaultText, lineID, languageNumber);
            }

            transform.GetComponent<Text>().text = lineText;
        }
        catch (System.Exception ex) {
            Debug.Log(ex.Message);
        }
    }
}
