/*
 * Switches between two label states. The main menu shows the ready label and translates the
 * upload, cancel and ready labels, while the upload menu shows and translates the please-connect
 * label.
 */
using UnityEngine;

public class WhoreMachineCanvasManager : MonoBehaviour
{
    public GameObject ReadyLabel;
    public GameObject PleaseConnectLabel;

    public void ShowMainMenu()
    {
        PleaseConnectLabel.SetActive(false);
        ReadyLabel.SetActive(true);
        TranslationTools.TranslateLabel("UploadLabel", "UploadDialogueLine", true);
        TranslationTools.TranslateLabel("CancelLabel", "CancelDialogueLine", true);
        TranslationTools.TranslateLabel("ReadyLabel", "ReadyDialogueLine", true);
    }

    public void ShowUploadMenu()
    {
        PleaseConnectLabel.SetActive(true);
        ReadyLabel.SetActive(false);
        TranslationTools.TranslateLabel("PleaseConnectLabel", "PleaseConnectDialogueLine", true);
    }
}
