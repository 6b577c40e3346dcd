/*
 * Sets six row labels, Row0Text to Row5Text, by passing each label name and a matching
 * dialogue-line key to TranslationTools.TranslateLabel, split into top, middle and bottom groups
 * so each group can be refreshed on its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class BBSCanvasManager : MonoBehaviour {


    public void TranslateTop()
    {
        TranslationTools.TranslateLabel("Row0Text", "BBSTextDialogueOptionRow0");
        TranslationTools.TranslateLabel("Row1Text", "BBSTextDialogueOptionRow1");

    }

    public void TranslateMiddle()
    {
        TranslationTools.TranslateLabel("Row2Text", "BBSTextDialogueOptionRow2");
        TranslationTools.TranslateLabel("Row3Text", "BBSTextDialogueOptionRow3");
        TranslationTools.TranslateLabel("Row4Text", "BBSTextDialogueOptionRow4");
    }

    public void TranslateBottom()
    {
        TranslationTools.TranslateLabel("Row5Text", "BBSTextDialogueOptionRow5");
    }


}
