/*
 * Handles the main menu buttons by running action lists, hiding the menu canvas before most of
 * them so that buttons on the hidden canvas cannot stay selected. Start adapts the menu to whether
 * any saves exist, the autosave-overwrite dialog takes the menu's place and turns hotspots off and
 * on, and OnGUI keeps the cursor and input systems on or off by platform and movement method.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using UnityEngine.EventSystems;


public class MainMenuController : MonoBehaviour
{
    public ActionList startGameActionList;
    public ActionList overwriteAutosaveAndStartGameActionList;
    public ActionList loadGameActionList;
    public ActionList openPreferencesActionList;
    public ActionList openLanguagesActionList;
    public ActionList openConfirmQuitActionList;

    public ActionListAsset forceJoypadActionList;
    public ActionListAsset releaseJoypadActionList;

    public ActionList EnableHotspotsActionList;
    public ActionList DisableHotspotsActionList;
    public ActionList OpenCreditsActionList;

    public GameObject UrlHotspots;

    public GameObject OverwriteAutoSaveCanvas;
    public GameObject MainMenuCanvas;

    public GameObject loadButton;
    public GameObject startButton;
    public GameObject preferencesButton;

    public GameObject PS4_SubMenuClickHandler;
    public GameObject XboxOneGamerTagCanvas;



    bool CheckForInput(bool doUserCheck = true) {
        return true;
    }

    private void Start() 
    {
        // With no saves the load button is hidden and the start and preferences buttons are linked
        // directly in explicit navigation, so moving down from start or up from preferences skips
        // the hidden button.
        int savecount = AC.KickStarter.saveSystem.GetNumSaves(true);

        if (savecount > 0)
        {
            loadButton.SetActive(true);
        }
        else
        {
            loadButton.SetActive(false);
            var startNavigation = startButton.transform.GetComponent<Button>().navigation;
            startNavigation.selectOnDown = preferencesButton.transform.GetComponent<Button>();
            startButton.transform.GetComponent<Button>().navigation = startNavigation;

            var settingsNavigation = preferencesButton.transform.GetComponent<Button>().navigation;
            settingsNavigation.selectOnUp = startButton.transform.GetComponent<Button>();
            preferencesButton.transform.GetComponent<Button>().navigation = settingsNavigation;
        }
    }

    /// <summary>
    /// Runs only while the menu canvas is active in the hierarchy, so a press that arrives while
    /// the menu is hidden does nothing; unlike the other actions it leaves the menu canvas on.
    /// </summary>
    public void StartGame() 
    {

        if (MainMenuCanvas.activeInHierarchy)
        {
            OverwriteAutoSaveCanvas.SetActive(false);
            startGameActionList.Interact();
        }
        
    }

    public void ShowOverwriteAutoSaveCanvas() {
        DisableMenuCanvas();
        OverwriteAutoSaveCanvas.SetActive(true);
        TranslationTools.TranslateLabel("OverwriteAutosaveTitle", "OverwriteAutoSaveTitleDialogueLine");
        TranslationTools.TranslateLabel("OverwriteAutosaveLabel", "OverwriteAutoSaveLabelDialogueLine");
        TranslationTools.TranslateLabel("OverwriteAutosaveYesLabel", "OverwriteAutoSaveYesDialogueLine");
        TranslationTools.TranslateLabel("OverwriteAutosaveNoLabel", "OverwriteAutoSaveNoDialogueLine");
        DisableHotspotsActionList.Interact();
    }

    /// <summary>
    /// Hides both the menu and the dialog and turns hotspots back on; the menu returns only through
    /// EnableMenuCanvas.
    /// </summary>
    public void CloseOverwriteAutoSaveCanvas() {
        DisableMenuCanvas();
        OverwriteAutoSaveCanvas.SetActive(false);
        EnableHotspotsActionList.Interact();
    }

    public void ForceGameStart() {
        DisableMenuCanvas();
        overwriteAutosaveAndStartGameActionList.Interact();
    }

    public void LoadGame() {
        if (MainMenuCanvas.activeInHierarchy)
        {
            DisableMenuCanvas();
            loadGameActionList.Interact();
        }
    }

    public void OpenPreferences() {
        if (MainMenuCanvas.activeInHierarchy)
        {
            DisableMenuCanvas();
            openPreferencesActionList.Interact();
        }
    }
    public void OpenLanguage()
    {
        if (MainMenuCanvas.activeInHierarchy)
        {
            DisableMenuCanvas();
            openLanguagesActionList.Interact();
        }
    }

    /// <summary>
    /// On a console the credits action list runs instead of the quit confirmation, and the menu
    /// canvas stays active.
    /// </summary>
    public void QuitGame()
    {
        if (MainMenuCanvas.activeInHierarchy)
        {
            if (PlatformTools.IsConsole())
                OpenCreditsActionList.Interact();
            else
            {
                DisableMenuCanvas();
                openConfirmQuitActionList.Interact();
            }
        }
    }

    /// <summary>
    /// Clears the EventSystem selection before hiding, so no button on the hidden canvas keeps
    /// focus.
    /// </summary>
    void DisableMenuCanvas() {
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(null);
        MainMenuCanvas.SetActive(false);
    }

    public void EnableMenuCanvas() {
        MainMenuCanvas.SetActive(true);
    }

    /// <summary>
    /// OnGUI can run several times per frame, so these settings are applied on every GUI event: off
    /// for direct movement on a console, on in every other case.
    /// </summary>
    public void OnGUI()
    {
        if (KickStarter.settingsManager.movementMethod == MovementMethod.Direct && PlatformTools.IsConsole())
        {
            KickStarter.stateHandler.SetCursorSystem(false);
            KickStarter.stateHandler.SetInputSystem(false);
        }
        else
        {
            KickStarter.stateHandler.SetCursorSystem(true);
            KickStarter.stateHandler.SetInputSystem(true);
        }
    }

    /// <summary>
    /// Stores 1 under the LanguageChosen key in PlayerPrefs.
    /// </summary>
    public void SavePreferredLanguage() {
        PlayerPrefs.SetInt("LanguageChosen", 1);
    }
}
