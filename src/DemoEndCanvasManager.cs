/*
 * Fills two demo-end labels with translated text, pairing each label name with its dialogue-line
 * key.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class DemoEndCanvasManager : MonoBehaviour {

    public void TranslateCanvas() {
        TranslationTools.TranslateLabel("DemoEndLine0Label", "DemoEndLine0DialogueLine");
        TranslationTools.TranslateLabel("DemoEndLine1Label", "DemoEndLine1DialogueLine");
    }
	
}
