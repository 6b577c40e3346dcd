/*
 * Sets the attached Text's font size to ChineseFontSize for language index 8 or JapaneseFontSize
 * for index 9, leaving other languages unchanged; it runs on every enable and again at Start.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;

public class LanguageFontSizeSwitcher : MonoBehaviour
{
    public int ChineseFontSize;
    public int JapaneseFontSize;

    private void OnEnable() {
        SetFontSize();
    }

    public void Start() {
        SetFontSize();
    }

    private void SetFontSize() {
        if (Options.GetLanguage() == 8) {
            transform.GetComponent<Text>().fontSize = ChineseFontSize;
        }
        if (Options.GetLanguage() == 9) {
            transform.GetComponent<Text>().fontSize = JapaneseFontSize;
        }
    }
}
