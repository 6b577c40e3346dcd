/*
 * Translates the credits label every time the object is enabled, and again whenever
 * TranslateCredits is called directly.
 */
using UnityEngine;

public class CreditsCanvasManager : MonoBehaviour {

   public void OnEnable()
    {
        TranslateCredits();
    }


    public void TranslateCredits()
    {
        TranslationTools.TranslateLabel("CreditsText", "CreditsTextDialogueLine");
    }
}
