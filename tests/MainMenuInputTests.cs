/*
 * Exercises the main menu, pause menu, options and input components against a scripted scene.
 * Tests set managers, platform, movement method, language and pad or Unity input, step frames, and
 * then check several results. These are which ActionLists ran (counted through runCount), what the
 * EventSystem has selected, which objects are active, and what text, colour or font labels show.
 * Label text mostly comes from dialogue lines registered with Line by ID and translated per
 * language through runtimeLanguages, where language 0 keeps the written text. Private helpers
 * build each controller with its buttons and lists, and Press sends a one-frame InteractionA
 * press.
 */
using AC;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Main menu, options, languages and input.
public class MainMenuInputTests : GameTest
{
    private static GameObject Selected => EventSystem.current.currentSelectedGameObject;

    private static void Select(GameObject go) => EventSystem.current.SetSelectedGameObject(go);

    /// <summary>
    /// One frame held and one released, so components that react to a press see it once.
    /// </summary>
    private static void Press()
    {
        Input.SetButton("InteractionA", true);
        Frame();
        Input.SetButton("InteractionA", false);
        Frame();
    }

    private static void Hover(Component target)
    {
        ExecuteEvents.Execute(target.gameObject, new PointerEventData(null), ExecuteEvents.pointerEnterHandler);
    }

    /// <summary>
    /// A one-speech asset: its text and line ID let components read a translatable label from it,
    /// and its runCount shows whether it ran.
    /// </summary>
    private static ActionListAsset Asset(string text = "", int lineID = 0)
    {
        var speech = ScriptableObject.CreateInstance<ActionSpeech>();
        speech.messageText = text;
        speech.lineID = lineID;
        var asset = ScriptableObject.CreateInstance<ActionListAsset>();
        asset.actions.Add(speech);
        return asset;
    }

    private static Sprite Pic(string name)
    {
        // A texture-less sprite used only for its name and identity.
        Sprite s = Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero);
        s.name = name;
        return s;
    }

    private static Camera MainCam()
    {
        // The camera sits at (3, 1, -10), and the cursor tests compare the simulated cursor with
        // its WorldToScreenPoint results.
        KickStarter.mainCamera = Make<MainCamera>("MainCamera", c => c.gameObject.AddComponent<Camera>());
        KickStarter.mainCamera.transform.position = new Vector3(3f, 1f, -10f);
        return KickStarter.mainCamera.Camera;
    }

    private static MainMenuController MainMenu(int saves)
    {
        Managers();
        // numSaves decides whether the controller shows the load button.
        KickStarter.saveSystem = new SaveSystem { numSaves = saves };
        Events();
        return Make<MainMenuController>("MainMenuController", m =>
        {
            m.MainMenuCanvas = Obj("MainMenuCanvas");
            m.OverwriteAutoSaveCanvas = Obj("OverwriteCanvas");
            m.startButton = Button("ButtonStart", null, m.MainMenuCanvas).gameObject;
            m.loadButton = Button("ButtonLoad", null, m.MainMenuCanvas).gameObject;
            m.preferencesButton = Button("ButtonPreferences", null, m.MainMenuCanvas).gameObject;
            // Every ActionList field gets a cutscene named after the field, so each test can check
            // which list ran through runCount.
            foreach (var f in typeof(MainMenuController).GetFields())
            {
                if (f.FieldType == typeof(ActionList)) f.SetValue(m, Cutscene(f.Name));
            }
        });
    }

    [Fact]
    public void MainMenuWithoutSavesHidesLoadAndLinksStartToPreferences()
    {
        var menu = MainMenu(0);
        Frame();
        Button start = menu.startButton.GetComponent<Button>(), prefs = menu.preferencesButton.GetComponent<Button>();
        // With no saves the load button is hidden and navigation links start and preferences
        // directly, both ways.
        Assert.False(menu.loadButton.activeSelf);
        Assert.Same(prefs, start.navigation.selectOnDown);
        Assert.Same(start, prefs.navigation.selectOnUp);

        var saved = MainMenu(1);
        saved.loadButton.SetActive(false);
        Frame();
        // With a save, a frame turns the load button back on even after something deactivated it.
        Assert.True(saved.loadButton.activeSelf);
    }

    [Fact]
    public void MenuEntriesRunTheirListsOnlyWhileTheMenuCanvasShows()
    {
        var menu = MainMenu(1);
        Select(menu.loadButton);
        // LoadGame runs its list once, hides the menu canvas and clears the selection.
        menu.LoadGame();
        Assert.Equal(1, menu.loadGameActionList.runCount);
        Assert.False(menu.MainMenuCanvas.activeSelf);
        Assert.Null(Selected);
        menu.LoadGame();
        menu.StartGame();
        menu.OpenPreferences();
        menu.OpenLanguage();
        menu.QuitGame();
        // With the canvas hidden, no entry starts anything, so only the first LoadGame reached
        // AdvGame.
        Assert.Single(AdvGame.runs);

        // The overwrite dialog's Yes starts with the menu hidden.
        menu.ForceGameStart();
        Assert.Equal(1, menu.overwriteAutosaveAndStartGameActionList.runCount);
        menu.EnableMenuCanvas();
        menu.OverwriteAutoSaveCanvas.SetActive(true);
        // With the overwrite dialog shown, StartGame runs the start list and hides the dialog.
        menu.StartGame();
        Assert.Equal(1, menu.startGameActionList.runCount);
        Assert.False(menu.OverwriteAutoSaveCanvas.activeSelf);
        menu.SavePreferredLanguage();
        // SavePreferredLanguage stores 1 under LanguageChosen.
        Assert.Equal(1, PlayerPrefs.GetInt("LanguageChosen"));
    }

    [Fact]
    public void QuitAsksToConfirmOnPcButOpensCreditsOnConsole()
    {
        var menu = MainMenu(1);
        // On PC, Quit runs the confirm list and hides the menu canvas.
        menu.QuitGame();
        Assert.Equal(1, menu.openConfirmQuitActionList.runCount);
        Assert.False(menu.MainMenuCanvas.activeSelf);

        menu.EnableMenuCanvas();
        Application.platform = RuntimePlatform.Switch;
        // On Switch, Quit runs the credits list instead and leaves the canvas showing.
        menu.QuitGame();
        Assert.Equal(1, menu.OpenCreditsActionList.runCount);
        Assert.Equal(1, menu.openConfirmQuitActionList.runCount);
        Assert.True(menu.MainMenuCanvas.activeSelf);
    }

    [Fact]
    public void OverwriteDialogTranslatesItsLabelsAndSwitchesHotspots()
    {
        var menu = MainMenu(1);
        // Each "OverwriteAutosave" label is filled from the matching
        // "OverwriteAutoSave...DialogueLine" line; the "?" start text shows each one is
        // overwritten.
        foreach (string label in new[] { "Title", "Label", "YesLabel", "NoLabel" }) Label("OverwriteAutosave" + label, "?");
        Line("OverwriteAutoSaveTitleDialogueLine", "Overwrite?", 5);
        Line("OverwriteAutoSaveLabelDialogueLine", "The autosave is lost", 6);
        KickStarter.runtimeLanguages.SetTranslation(5, 2, "Sovrascrivere?");
        Options.SetLanguage(2);
        menu.ShowOverwriteAutoSaveCanvas();
        Assert.True(menu.OverwriteAutoSaveCanvas.activeSelf);
        Assert.Equal("Sovrascrivere?", TextOf("OverwriteAutosaveTitle"));
        // No translation keeps the text; no line at all gives "".
        Assert.Equal("The autosave is lost", TextOf("OverwriteAutosaveLabel"));
        Assert.Equal("", TextOf("OverwriteAutosaveNoLabel"));
        // Showing the dialog also runs the disable-hotspots list, and closing it runs the
        // enable-hotspots list.
        Assert.Equal(1, menu.DisableHotspotsActionList.runCount);

        menu.CloseOverwriteAutoSaveCanvas();
        Assert.False(menu.OverwriteAutoSaveCanvas.activeSelf);
        Assert.Equal(1, menu.EnableHotspotsActionList.runCount);
    }

    [Fact]
    public void MenuTurnsCursorAndInputOffOnlyForDirectControlOnConsole()
    {
        MainMenu(1);
        StateHandler state = KickStarter.stateHandler;
        KickStarter.settingsManager.movementMethod = MovementMethod.Direct;
        Frame();
        // Direct movement on PC leaves the cursor and input systems on; only a console with Direct
        // turns both off, and point-and-click turns them back on.
        Assert.True(state.cursorSystemOn && state.inputSystemOn);
        Application.platform = RuntimePlatform.PS4;
        Frame();
        Assert.False(state.cursorSystemOn);
        Assert.False(state.inputSystemOn);
        KickStarter.settingsManager.movementMethod = MovementMethod.PointAndClick;
        Frame();
        Assert.True(state.cursorSystemOn && state.inputSystemOn);
    }

    [Fact]
    public void MainMenuLabelsTranslatedAndConsolesShowCreditsForQuit()
    {
        Managers();
        foreach (string n in new[] { "StartJourney", "LoadJourney", "Preferences", "Language", "Quit" }) Label(n + "Label");
        Line("StartJourneyDialogueLine", "Start", 1);
        Line("QuitDialogueLine", "Quit", 2);
        Line("CreditsLabelDialogueLine", "Credits", 3);
        // Language 0 uses the text as written, whatever the table holds.
        KickStarter.runtimeLanguages.SetTranslation(1, 0, "Wrong");
        var manager = Make<MainMenuCanvasManager>("MainMenuCanvas");
        manager.TranslateLabels();
        Assert.Equal("Start", TextOf("StartJourneyLabel"));
        Assert.Equal("Quit", TextOf("QuitLabel"));

        Application.platform = RuntimePlatform.XboxOne;
        // On Xbox One the Quit label shows the credits line instead.
        manager.TranslateLabels();
        Assert.Equal("Credits", TextOf("QuitLabel"));
    }

    [Fact]
    public void GamepadInteractionAOpensTheSelectedMenuEntryOnPcOnly()
    {
        var menu = MainMenu(1);
        // The trigger turns an InteractionA press on the selected entry into that entry's action.
        Make<PcJoypadMenuButtonTrigger>("JoypadTrigger");
        Select(menu.loadButton);
        Press();
        Assert.Equal(1, menu.loadGameActionList.runCount);

        menu.EnableMenuCanvas();
        Application.platform = RuntimePlatform.PS4;
        Select(menu.loadButton);
        Press();
        // On PS4 the same press does nothing, so the count stays at 1.
        Assert.Equal(1, menu.loadGameActionList.runCount);
    }

    [Fact]
    public void LogoSubtitleShowsWhileHoveredInChineseOrJapaneseOnly()
    {
        Managers();
        var logo = Make<LogoSubtitleCanvas>("LogoSubtitle", l =>
        {
            l.gameObject.AddComponent<Text>();
            l.LogoSubtitleActionList = Asset("Logo", 4);
        });
        var hover = Make<LogoSubtitleHoverEnabler>("Logo", h => h.LogoSubtitle = logo.gameObject);
        Text text = logo.GetComponent<Text>();
        KickStarter.runtimeLanguages.SetTranslation(4, 8, "标志");
        KickStarter.runtimeLanguages.SetTranslation(4, 9, "ロゴ");
        Options.SetLanguage(8);
        // While hovered, languages 8 and 9 show their translation in LogoColor.
        Hover(hover);
        Frame();
        Assert.Equal("标志", text.text);
        Assert.Equal(logo.LogoColor, text.color);
        Options.SetLanguage(9);
        Frame();
        Assert.Equal("ロゴ", text.text);
        // Any other language hides the subtitle by alpha 0, and leaving the hover hides it even in
        // language 9.
        Options.SetLanguage(3);
        Frame();
        Assert.Equal(0f, text.color.a);
        Options.SetLanguage(9);
        hover.OnPointerExit(null);
        Frame();
        Assert.Equal(0f, text.color.a);
    }

    private static DifficultyScreenController Difficulty()
    {
        Managers();
        Events();
        Label("TitleText");
        Label("DescriptionText");
        // Title lines for both modes; the screen writes the hovered or selected mode's title into
        // TitleText.
        Line("DifficultyScreen_HardTitle", "Hard");
        Line("DifficultyScreen_EasyTitle", "Easy");
        var screen = Make<DifficultyScreenController>("DifficultyScreen", c =>
        {
            c.HardButton = Button("HardButton").gameObject;
            c.EasyButton = Button("EasyButton").gameObject;
            c.startGameActionList = Cutscene("StartRace");
            c.ForceJoypad = Asset();
            c.ReleaseJoypad = Asset();
        });
        // Each button's selector points back at the screen so hover and selection on it reach the
        // controller.
        screen.HardButton.AddComponent<DifficultyButtonSelector>().ScreenController = screen.gameObject;
        screen.EasyButton.AddComponent<DifficultyButtonSelector>().ScreenController = screen.gameObject;
        return screen;
    }

    [Fact]
    public void DifficultyFollowsTheHoveredButtonAndStartsTheChosenMode()
    {
        var screen = Difficulty();
        // Hover changes the title without selecting the button.
        Hover(screen.EasyButton.transform);
        Frame();
        Assert.Equal("Easy", TextOf("TitleText"));
        Assert.Null(Selected);
        Select(screen.HardButton);
        Frame();
        Assert.Equal("Hard", TextOf("TitleText"));

        // Easy sets global 396 true and Hard sets it false; both run the start list, and on PC the
        // joypad is never released.
        screen.StartEasyMode();
        Assert.True(GlobalVariables.GetBooleanValue(396));
        screen.StartHardMode();
        Assert.False(GlobalVariables.GetBooleanValue(396));
        Assert.Equal(2, screen.startGameActionList.runCount);
        Assert.Equal(0, screen.ReleaseJoypad.runCount);
    }

    [Fact]
    public void ConsoleDifficultyIsForcedToJoypadAndPickedWithTheStick()
    {
        Application.platform = RuntimePlatform.PS4;
        var screen = Difficulty();
        Frame();
        // On console the screen forces the joypad once and preselects Hard.
        Assert.Equal(1, screen.ForceJoypad.runCount);
        Assert.Same(screen.HardButton, Selected);
        Hover(screen.EasyButton.transform);
        // Hover is ignored on console, so selectedItem stays Hard.
        Assert.Same(screen.HardButton, screen.selectedItem);
        Select(Obj("Stray"));
        // A stray selection is pulled back to Hard on the next frame.
        Frame();
        Assert.Same(screen.HardButton, Selected);

        // A stick push of 0.8 picks Easy, and the press then starts easy mode and releases the
        // joypad once.
        Pad.SetAxis("Move Horizontal", 0.8f);
        Press();
        Assert.Same(screen.EasyButton, Selected);
        Assert.True(GlobalVariables.GetBooleanValue(396));
        Assert.Equal(1, screen.ReleaseJoypad.runCount);
    }

    [Fact]
    public void DesktopDirectControlMovesTheCursorOverTheStickChoice()
    {
        var screen = Difficulty();
        KickStarter.settingsManager.movementMethod = MovementMethod.Direct;
        // Without a stick choice the press starts nothing.
        Press();
        Assert.Equal(0, screen.startGameActionList.runCount);
        Camera cam = MainCam();
        Pad.SetAxis("Move Horizontal", -0.9f);
        Frame();
        Assert.Same(screen.HardButton, Selected);
        // A stick push of -0.9 picks Hard and moves the simulated cursor to the screen point of
        // world (-5, 2, 0) through the main camera.
        Assert.Equal((Vector2)cam.WorldToScreenPoint(new Vector3(-5, 2, 0)), KickStarter.playerInput.simulatedCursorPosition);
        // Within the 0.5 dead zone nothing is picked, and off console a stray focus stays.
        Pad.SetAxis("Move Horizontal", 0.4f);
        Select(Obj("Stray"));
        Frame();
        Assert.Equal("Stray", Selected.name);
    }

    private static InputManagerOverride Keys(MovementMethod movement = MovementMethod.PointAndClick)
    {
        // Sets the movement method and makes the override that reads and writes key bindings.
        Managers(movement);
        return Make<InputManagerOverride>("InputManager");
    }

    [Fact]
    public void SavedBindingsLoadIntoLabelsAndDriveButtonDown()
    {
        PlayerPrefs.SetString("InputMap", "K");
        Text label = Label("RedefineMapKeyText");
        var keys = Keys();
        // The saved InputMap binding reaches the label on start, and only its key K makes Map read
        // as down.
        Assert.Equal("K", label.text);
        Input.SetKey(KeyCode.M, true);
        Assert.False(KickStarter.playerInput.InputGetButtonDown("Map"));
        Input.SetKey(KeyCode.K, true);
        Assert.True(KickStarter.playerInput.InputGetButtonDown("Map"));
        // Loading another scene leaves the override alive.
        SceneManager.LoadScene("MainMenu");
        Assert.True(keys != null);
    }

    [Fact]
    public void RebindingChecksTheOtherActionsAndPersistsUntilReset()
    {
        Text label = Label("RedefineJournalKeyText");
        var keys = Keys();
        // KeyAlreadyAssigned looks only at the other actions: J belongs to Journal, so it clashes
        // for Map but not for Journal, and the lowercase "j" does not match.
        Assert.True(keys.KeyAlreadyAssigned("Map", "J"));
        Assert.False(keys.KeyAlreadyAssigned("Journal", "J"));
        Assert.False(keys.KeyAlreadyAssigned("Map", "j"));
        // SetKey saves the binding under "Input" plus the action name and makes the new key drive
        // that action at once.
        Assert.True(keys.SetKey("Journal", "K"));
        Assert.Equal("K", PlayerPrefs.GetString("InputJournal"));
        Input.SetKey(KeyCode.K, true);
        Assert.True(KickStarter.playerInput.InputGetButtonDown("Journal"));
        // K is now taken by Journal, so binding it to Jump fails and Jump stays unbound.
        Assert.False(keys.SetKey("Jump", "K"));
        Assert.Equal("", keys.GetKey("Jump"));

        // Reset restores J in the preference and label, so K no longer triggers Journal.
        keys.ResetToDefault();
        Assert.Equal("J", PlayerPrefs.GetString("InputJournal"));
        Assert.Equal("J", label.text);
        Assert.False(KickStarter.playerInput.InputGetButtonDown("Journal"));
    }

    [Fact]
    public void ButtonDownReadsRewiredInDirectUnityForOtherNamesNoneOnConsole()
    {
        var keys = Keys();
        Pad.SetButton("Inventory", true);
        // Under point and click the pad's Inventory button is not read; under Direct it is.
        Assert.False(KickStarter.playerInput.InputGetButtonDown("Inventory"));
        KickStarter.settingsManager.movementMethod = MovementMethod.Direct;
        Assert.True(KickStarter.playerInput.InputGetButtonDown("Inventory"));
        Input.SetButton("Submit", true);
        // A name with no binding, like Submit, falls back to Unity's buttons.
        Assert.True(KickStarter.playerInput.InputGetButtonDown("Submit"));
        // A binding that is no KeyCode name reads as up.
        keys.SetKey("Map", "Banana");
        Assert.False(KickStarter.playerInput.InputGetButtonDown("Map"));

        // On Switch neither the key binding nor Unity's Submit reads as down.
        Application.platform = RuntimePlatform.Switch;
        Input.SetKey(KeyCode.I, true);
        Assert.False(KickStarter.playerInput.InputGetButtonDown("Inventory"));
        Assert.False(KickStarter.playerInput.InputGetButtonDown("Submit"));
    }

    [Fact]
    public void SceneLoadsInstallHeldUpAndAxisDelegatesExceptOnXboxOne()
    {
        Keys(MovementMethod.Direct);
        PlayerInput input = KickStarter.playerInput;
        Pad.SetButton("InteractionB", true);
        Pad.SetAxis("Move Horizontal", 0.7f);
        Input.SetButton("InteractionB", true);
        Application.platform = RuntimePlatform.XboxOne;
        // On Xbox One a scene load leaves input on Unity's buttons, which hold InteractionB down.
        SceneManager.LoadScene("MainMenu");
        Assert.True(input.InputGetButton("InteractionB"));

        Input.SetButton("InteractionB", false);
        Application.platform = RuntimePlatform.WindowsPlayer;
        SceneManager.LoadScene("Street");
        // After loading Street on Windows Unity's button is up, yet InteractionB and the 0.7 axis
        // now come from the pad.
        Assert.True(input.InputGetButton("InteractionB"));
        Assert.Equal(0.7f, input.InputGetAxis("Move Horizontal"));
        Frame();
        Pad.SetButton("InteractionB", false);
        // The pad's release after a frame reads as button up.
        Assert.True(input.InputGetButtonUp("InteractionB"));
        Pad.SetButton("InteractionB", true);
        Application.platform = RuntimePlatform.PS4;
        // On PS4 the held pad button reads as up.
        Assert.False(input.InputGetButton("InteractionB"));

        // Point and click reads Unity's input.
        KickStarter.settingsManager.movementMethod = MovementMethod.PointAndClick;
        Input.SetAxis("Move Horizontal", -1f);
        Assert.Equal(-1f, input.InputGetAxis("Move Horizontal"));
    }

    [Fact]
    public void HotswapSwitchesWhenTheOtherDeviceMoves()
    {
        Managers();
        KickStarter.settingsManager.inputMethod = InputMethod.KeyboardOrController;
        var swap = Make<HotswapInputMethod>("Hotswap", h =>
        {
            h.EnableJoystick = Asset();
            h.EnableMouse = Asset();
        });
        Pad.SetAxis("Move Vertical", 1f);
        // In keyboard-or-controller mode pad movement runs nothing, and a mouse axis move runs
        // EnableMouse.
        Frame();
        Assert.Empty(AdvGame.runs);
        Rewired.ReInput.controllers.Mouse.SetAxis(0, -2f);
        Frame();
        Assert.Equal(1, swap.EnableMouse.runCount);

        KickStarter.settingsManager.inputMethod = InputMethod.MouseAndKeyboard;
        Pad.SetAxis("Move Vertical", -0.4f);
        Frame();
        // In mouse-and-keyboard mode a -0.4 vertical push runs nothing, but a -0.5 cursor axis
        // runs EnableJoystick.
        Assert.Equal(0, swap.EnableJoystick.runCount);
        Pad.SetAxis("Cursor Horizontal", -0.5f);
        Frame();
        Assert.Equal(1, swap.EnableJoystick.runCount);
        Pad.SetAxis("Cursor Horizontal", 0f);
        // A pad button also swaps back; after two frames EnableJoystick has run a second time.
        Pad.SetButton("EndCutscene", true);
        Frame();
        Frame();
        Assert.Equal(2, swap.EnableJoystick.runCount);
    }

    [Fact]
    public void InteractionAClicksTheSelectedButtonOrFlipsTheToggle()
    {
        // In the MainMenu scene Submit works without pausing.
        SceneManager.LoadScene("MainMenu");
        Managers();
        Events();
        int clicks = 0;
        Button start = Button("ButtonStart", () => clicks++);
        Toggle toggle = Obj("SubtitlesToggle", null, typeof(Toggle)).GetComponent<Toggle>();
        Make<SubmitEventHandler>("Submit");
        Select(start.gameObject);
        Press();
        Assert.Equal(1, clicks);
        Select(toggle.gameObject);
        Press();
        // A toggle is flipped rather than clicked, and it keeps the selection.
        Assert.True(toggle.isOn);
        Assert.Same(toggle.gameObject, Selected);
    }

    [Fact]
    public void SubmitWorksElsewhereOnlyWhilePausedAndNeverOnConsole()
    {
        Managers();
        Events();
        int clicks = 0;
        Select(Button("ResumeButton", () => clicks++).gameObject);
        Make<SubmitEventHandler>("Submit");
        // Outside the main menu scene Submit clicks nothing until the game is paused; on Xbox One
        // it does nothing even while paused.
        Press();
        Assert.Equal(0, clicks);
        KickStarter.stateHandler.gameState = GameState.Paused;
        Press();
        Assert.Equal(1, clicks);
        Application.platform = RuntimePlatform.XboxOne;
        Press();
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void FirstElementReselectedUnderDirectUnlessAMenuCoversIt()
    {
        Managers();
        Events();
        GameObject first = Button("ResumeButton").gameObject;
        Make<SelectFirstElement>("PauseMenu", s =>
        {
            s.firstElement = "ResumeButton";
            s.DisablingGameObjects = new[] { "SaveMenu" };
        });
        // The named first element is selected at start.
        Assert.Same(first, Selected);
        Select(null);
        Frame();
        // Under point and click a lost selection is left empty; under Direct the next frame
        // reselects the first element.
        Assert.Null(Selected);
        KickStarter.settingsManager.movementMethod = MovementMethod.Direct;
        Frame();
        Assert.Same(first, Selected);
        // While an object named SaveMenu exists, nothing is reselected.
        Obj("SaveMenu");
        Select(null);
        Frame();
        Assert.Null(Selected);
    }

    [Fact]
    public void HoverSelectsTheButtonAndLosingSelectionDropsItsHover()
    {
        Events();
        Button load = Button("LoadButton");
        load.gameObject.AddComponent<HighlightFix>();
        Hover(load);
        Assert.Same(load.gameObject, Selected);
        // Hover selects the button and sets the Selectable's private pointer-inside flag, read
        // here by reflection.
        Assert.True(Field<bool>(load, "isPointerInside"));
        Select(Button("SaveButton").gameObject);
        // Selecting another button clears the flag on the first.
        Assert.False(Field<bool>(load, "isPointerInside"));
    }

    [Fact]
    public void ClosingMainMenuPanelsGivesFocusBackToTheirButtons()
    {
        SceneManager.LoadScene("MainMenu");
        Events();
        GameObject start = Button("ButtonStart").gameObject, load = Button("ButtonLoad").gameObject, quit = Button("ButtonQuit").gameObject;
        // In the MainMenu scene each panel selects its own button on disable: load menu to Load,
        // exit prompt to Quit, preferences to Start.
        Make<LoadMenuSelectButtonOnDisable>("LoadMenu").gameObject.SetActive(false);
        Assert.Same(load, Selected);
        Make<ExitToDesktopMenuSelectButtonOnDisable>("ExitPrompt").gameObject.SetActive(false);
        Assert.Same(quit, Selected);
        Make<MainMenuButtonSelector>("Preferences").gameObject.SetActive(false);
        Assert.Same(start, Selected);
    }

    [Fact]
    public void ClosingPausePanelsFocusesResumeExceptOnSwitch()
    {
        Events();
        GameObject resume = Button("ResumeButton").gameObject;
        Button("ButtonStart");
        var load = Make<LoadMenuSelectButtonOnDisable>("LoadMenu").gameObject;
        var exit = Make<ExitToDesktopMenuSelectButtonOnDisable>("ExitPrompt").gameObject;
        // Outside the main menu both panels select Resume when disabled.
        load.SetActive(false);
        Assert.Same(resume, Selected);
        Select(null);
        exit.SetActive(false);
        Assert.Same(resume, Selected);

        // On Switch no panel selects anything when disabled.
        Application.platform = RuntimePlatform.Switch;
        Select(null);
        load.SetActive(true);
        load.SetActive(false);
        exit.SetActive(true);
        exit.SetActive(false);
        Make<MainMenuButtonSelector>("Preferences").gameObject.SetActive(false);
        Assert.Null(Selected);
    }

    [Fact]
    public void ExitButtonIsHiddenOnConsoleOnly()
    {
        var pc = Make<DisableExitButtonOnConsole>("PauseMenu", d => d.ExitButton = Obj("ExitToDesktopButton"));
        Assert.True(pc.ExitButton.activeSelf);
        // The exit button is hidden on enable only on console, so PC keeps it.
        Application.platform = RuntimePlatform.PS4;
        var ps4 = Make<DisableExitButtonOnConsole>("PauseMenu", d => d.ExitButton = Obj("ExitToDesktopButton"));
        Assert.False(ps4.ExitButton.activeSelf);
    }

    private static Button Tinted()
    {
        return Make<DisableHighlightColourWithJoypad>("ResumeButton", d =>
        {
            Button b = d.gameObject.AddComponent<Button>();
            b.colors.normalColor = Color.red;
            b.colors.highlightedColor = Color.green;
        }).GetComponent<Button>();
    }

    [Fact]
    public void ConsoleJoypadHighlightTakesTheNormalColour()
    {
        Managers(MovementMethod.Direct);
        Button pc = Tinted();
        Frame();
        // Direct movement on PC keeps the green highlight; on PS4 the highlight takes the normal
        // red, and point and click brings green back.
        Assert.Equal(Color.green, pc.colors.highlightedColor);
        Application.platform = RuntimePlatform.PS4;
        Button ps4 = Tinted();
        Frame();
        Assert.Equal(Color.red, ps4.colors.highlightedColor);
        KickStarter.settingsManager.movementMethod = MovementMethod.PointAndClick;
        Frame();
        Assert.Equal(Color.green, ps4.colors.highlightedColor);
    }

    [Fact]
    public void SaveButtonShowsWhileSavingIsUnlockedElseNavigationSkipsIt()
    {
        Events();
        Button resume = Button("ResumeButton"), save = Button("SaveButton"), load = Button("LoadButton");
        GameObject stray = Obj("Hotspot");
        save.gameObject.SetActive(false);
        Make<DisableSaveButton>("PauseMenu", d =>
        {
            d.resumeButton = resume.gameObject;
            d.saveButton = save.gameObject;
            d.loadButton = load.gameObject;
        });
        Select(stray);
        // With saving unlocked, a frame shows Save, routes navigation through it, and leaves a
        // stray selection alone.
        Frame();
        Assert.True(save.gameObject.activeSelf);
        Assert.Same(save, resume.navigation.selectOnDown);
        Assert.Same(save, load.navigation.selectOnUp);
        Assert.Same(stray, Selected);

        PlayerMenus.savingLocked = true;
        // Once saving is locked, Save is hidden, Resume and Load link directly, and the selection
        // moves to Resume.
        Frame();
        Assert.False(save.gameObject.activeSelf);
        Assert.Same(load, resume.navigation.selectOnDown);
        Assert.Same(resume, load.navigation.selectOnUp);
        Assert.Same(resume.gameObject, Selected);
    }

    private static QuitToMainMenuJoypadControl QuitPrompt()
    {
        Events();
        return Make<QuitToMainMenuJoypadControl>("QuitPrompt", q =>
        {
            q.QuitToMainMenuYes = Button("QuitToMainMenuYes").gameObject;
            q.QuitToMainMenuNo = Button("QuitToMainMenuNo").gameObject;
            q.QuitYesActionList = Asset();
            q.QuitNoActionList = Asset();
            q.pcOverrideHighlight = Pic("PcHighlight");
            q.consoleOverrideHighlight = Pic("ConsoleHighlight");
        });
    }

    [Fact]
    public void QuitPromptHighlightPerPlatformAndConsoleStickPicksYesOrNo()
    {
        Managers(MovementMethod.Direct);
        var prompt = QuitPrompt();
        Button no = prompt.QuitToMainMenuNo.GetComponent<Button>();
        Pad.SetAxis("Move Horizontal", 1f);
        Frame();
        // On PC the prompt uses the PC highlight sprite and selects nothing, even with the stick
        // pushed.
        Assert.Same(prompt.pcOverrideHighlight, no.spriteState.highlightedSprite);
        Assert.Null(Selected);
        prompt.gameObject.SetActive(false);
        Application.platform = RuntimePlatform.PS4;
        // On PS4, enabling the prompt sets the console sprite and selects No.
        prompt.gameObject.SetActive(true);
        Assert.Same(prompt.consoleOverrideHighlight, no.spriteState.highlightedSprite);
        Assert.Same(prompt.QuitToMainMenuNo, Selected);
        Pad.SetAxis("Move Horizontal", 0.7f);
        // A push of 0.7 picks Yes, and 0.3 leaves the choice alone.
        Frame();
        Assert.Same(prompt.QuitToMainMenuYes, Selected);
        Pad.SetAxis("Move Horizontal", 0.3f);
        Frame();
        Assert.Same(prompt.QuitToMainMenuYes, Selected);
        // With the stick at 0.3, a stray selection is pulled back to No.
        Select(Obj("Elsewhere"));
        Frame();
        Assert.Same(prompt.QuitToMainMenuNo, Selected);
        // A press runs the selected answer's list, first No, then Yes after the stick picks it.
        Press();
        Assert.Equal(1, prompt.QuitNoActionList.runCount);
        Pad.SetAxis("Move Horizontal", 0.7f);
        Press();
        Assert.Equal(1, prompt.QuitYesActionList.runCount);
    }

    [Fact]
    public void InteractionAClosesTheCorruptedDataMenu()
    {
        Managers();
        var menu = new Menu("PS4_CorruptedData");
        PlayerMenus.AddMenu(menu);
        menu.TurnOn();
        Make<CorruptedDataCanvasCloser>("CorruptedDataCanvas");
        // The corrupted-data menu stays on until InteractionA closes it.
        Frame();
        Assert.True(menu.IsOn());
        Press();
        Assert.False(menu.IsOn());
    }

    [Fact]
    public void PauseForcesJoypadControlOnlyUnderDirectMovement()
    {
        Managers();
        var pause = Make<PauseForceJoypadControl>("PauseMenu", p => p.ForceJoypadControlActionList = Asset());
        // Under point and click, enabling runs nothing; under Direct, re-enabling the pause menu
        // runs the force list once.
        Assert.Equal(0, pause.ForceJoypadControlActionList.runCount);
        KickStarter.settingsManager.movementMethod = MovementMethod.Direct;
        pause.gameObject.SetActive(false);
        pause.gameObject.SetActive(true);
        Assert.Equal(1, pause.ForceJoypadControlActionList.runCount);
    }

    private static JoypadImageHandler JoypadImage()
    {
        return Make<JoypadImageHandler>("Preferences", j =>
        {
            j.imageAnimator = Obj("JoypadImage", null, typeof(Animator)).GetComponent<Animator>();
            j.JoypadLabelContainerXboxOne = Obj("XboxLabels");
            j.JoypadLabelContainerPS4 = Obj("PS4Labels");
            j.JoypadLabelContainerSwitch = Obj("SwitchLabels");
            j.JoypadImagePs4Alternative = Obj("PS4Image");
            j.JoypadImagePs4Alternative.SetActive(false);
            // The label asset's line ID 12 is the one translated in the preferences test.
            j.LabelMapLabel = Asset("Map", 12);
        });
    }

    [Fact]
    public void PreferencesShowTheConsolesJoypadAndTranslateLabels()
    {
        Managers();
        Application.platform = RuntimePlatform.XboxOne;
        Text map = Label("PreferencesMapLabel");
        KickStarter.runtimeLanguages.SetTranslation(12, 5, "Karte");
        Options.SetLanguage(5);
        var joypad = JoypadImage();
        Assert.Equal("joypad_xboxone", joypad.imageAnimator.currentState);
        Assert.True(joypad.JoypadLabelContainerXboxOne.activeSelf);
        Assert.False(joypad.JoypadLabelContainerSwitch.activeSelf);
        Assert.Equal("Karte", map.text);

        joypad.gameObject.SetActive(false);
        Application.platform = RuntimePlatform.Switch;
        // The platform is read on enable, so after reactivation Switch gets its own state and
        // labels.
        joypad.gameObject.SetActive(true);
        Assert.Equal("joypad_switch", joypad.imageAnimator.currentState);
        Assert.False(joypad.JoypadLabelContainerXboxOne.activeSelf);
        Assert.True(joypad.JoypadLabelContainerSwitch.activeSelf);
    }

    [Fact]
    public void Ps4ShowsTheStillJoypadImageAndPcShowsNone()
    {
        Managers();
        Application.platform = RuntimePlatform.PS4;
        var joypad = JoypadImage();
        // On PS4 the Animator is disabled with its object hidden, and the still image and PS4
        // labels show instead.
        Assert.False(joypad.imageAnimator.enabled);
        Assert.False(joypad.imageAnimator.gameObject.activeSelf);
        Assert.True(joypad.JoypadImagePs4Alternative.activeSelf);
        Assert.True(joypad.JoypadLabelContainerPS4.activeSelf);
        Assert.False(joypad.JoypadLabelContainerXboxOne.activeSelf);

        joypad.gameObject.SetActive(false);
        Application.platform = RuntimePlatform.WindowsPlayer;
        joypad.gameObject.SetActive(true);
        // On PC after reactivation the PS4 labels are hidden.
        Assert.False(joypad.JoypadLabelContainerPS4.activeSelf);
    }

    [Fact]
    public void SliderColoursFollowItsSelection()
    {
        Events();
        var slider = Make<JoypadSliderColorSelector>("MusicSlider", s =>
        {
            s.Background = Obj("Background", null, typeof(Image));
            s.FillArea = Obj("Fill", null, typeof(Image));
            s.SelectedBackgroundColour = Color.yellow;
            s.SelectedFillAreaColour = Color.red;
            s.NormalBackgroundColour = Color.gray;
            s.NormalFillAreaColour = Color.blue;
        });
        Image background = slider.Background.GetComponent<Image>(), fill = slider.FillArea.GetComponent<Image>();
        Frame();
        // Unselected, the slider shows the normal colours; once selected, the next frame switches
        // both images to the selected colours.
        Assert.Equal(Color.gray, background.color);
        Assert.Equal(Color.blue, fill.color);
        Select(slider.gameObject);
        Frame();
        Assert.Equal(Color.yellow, background.color);
        Assert.Equal(Color.red, fill.color);
    }

    [Fact]
    public void CalibrationWindowFlagFollowsTheWindow()
    {
        var translator = Obj("InterfaceTranslator", null, typeof(ControlMapperTranslator)).GetComponent<ControlMapperTranslator>();
        var window = Make<CalibrationConsoleSignaler>("CalibrationWindow");
        // The translator's flag is set while the calibration window is active and cleared when it
        // is deactivated.
        Assert.True(translator.CalibrationWindowOpened);
        window.gameObject.SetActive(false);
        Assert.False(translator.CalibrationWindowOpened);
    }

    [Fact]
    public void ClosingTheControlsPageDestroysTheControlMapper()
    {
        GameObject mapper = Obj("ControlMapper");
        var page = Make<ControlMapperDisabler>("ControlsPage");
        Frame();
        // The ControlMapper object survives while the page is open and is destroyed once the page
        // is deactivated.
        Assert.True(mapper != null);
        page.gameObject.SetActive(false);
        Frame();
        Assert.True(mapper == null);
    }

    [Fact]
    public void FontFollowsTheLanguageAndIsKeptPastJapanese()
    {
        Font latin = new Font("Latin"), chinese = new Font("Chinese"), japanese = new Font("Japanese");
        var switcher = Make<FontSwitcher>("Label", s =>
        {
            s.gameObject.AddComponent<Text>();
            s.DefaultFont = latin;
            s.ChineseFont = chinese;
            s.JapaneseFont = japanese;
        });
        Text text = switcher.GetComponent<Text>();
        Assert.Same(latin, text.font);
        Options.SetLanguage(8);
        Frame();
        // In language 8 the font stays Latin until ForceOnGUI is set, then turns Chinese.
        Assert.Same(latin, text.font);
        switcher.ForceOnGUI = true;
        Frame();
        Assert.Same(chinese, text.font);
        Options.SetLanguage(9);
        Frame();
        Assert.Same(japanese, text.font);
        // Language 10 leaves the Japanese font in place.
        Options.SetLanguage(10);
        Frame();
        Assert.Same(japanese, text.font);
    }

    private static Text Sized()
    {
        return Make<LanguageFontSizeSwitcher>("Label", s =>
        {
            // 14 is the size every other language keeps.
            s.gameObject.AddComponent<Text>().fontSize = 14;
            s.ChineseFontSize = 20;
            s.JapaneseFontSize = 24;
        }).GetComponent<Text>();
    }

    [Fact]
    public void FontSizeChangesForChineseAndJapaneseOnly()
    {
        Options.SetLanguage(8);
        Assert.Equal(20, Sized().fontSize);
        Options.SetLanguage(9);
        Assert.Equal(24, Sized().fontSize);
        Options.SetLanguage(2);
        Assert.Equal(14, Sized().fontSize);
    }

    [Fact]
    public void ChineseMirrorsTheTmpTextIntoALegacyText()
    {
        Options.SetLanguage(8);
        TMP_Text title = Obj("Title", null, typeof(TMP_Text)).GetComponent<TMP_Text>();
        title.text = "Hello";
        title.color = Color.cyan;
        var chinese = new Font("Chinese");
        // The mirror is made as a child of the TMP title and uses its FontSwitcher's Chinese font.
        var alt = Make<EasternFontAlternative>("CJK", e =>
        {
            e.gameObject.AddComponent<Text>();
            e.gameObject.AddComponent<FontSwitcher>().ChineseFont = chinese;
        }, title.gameObject);
        Text text = alt.GetComponent<Text>();
        Frame();
        title.text = "Bye";
        Frame();
        // In Chinese the legacy Text copies the title's text and colour each frame, and the title
        // is hidden by alpha 0.
        Assert.Equal("Bye", text.text);
        Assert.Equal(Color.cyan, text.color);
        Assert.Same(chinese, text.font);
        Assert.Equal(0f, title.color.a);

        Options.SetLanguage(0);
        TMP_Text latin = Obj("Subtitle", null, typeof(TMP_Text)).GetComponent<TMP_Text>();
        // In language 0 the TMP text stays visible.
        Make<EasternFontAlternative>("CJK", e => e.gameObject.AddComponent<Text>(), latin.gameObject);
        Frame();
        Assert.Equal(1f, latin.color.a);
    }

    [Fact]
    public void LanguageSwitcherOnlyLogs()
    {
        // SetLanguage only logs; the current language stays 0.
        Make<LanguageSwitcher>("Languages").SetLanguage(3);
        Assert.Equal(0, Options.GetLanguage());
        Assert.Contains("[DISABLED] LanguageSwitcher.cs : Setting language ID: 3", Log);
    }

    [Fact]
    public void CutsceneMessageShowsGlobalString56()
    {
        Text label = Label("Message");
        GlobalVariables.SetStringValue(56, "Italiano");
        // SetElementText writes string global 56 into the target label.
        Make<CutsceneMessageWriter>("Writer", w => w.textElement = label.gameObject).SendMessage("SetElementText");
        Assert.Equal("Italiano", label.text);
    }

    [Fact]
    public void ConsoleDirectControlParksTheCursorAtTheWorldOrigin()
    {
        Managers(MovementMethod.Direct);
        Camera cam = MainCam();
        Make<ForceMouseOffScreen>("Journal");
        // On PC the cursor is left at zero.
        Assert.Equal(Vector2.zero, KickStarter.playerInput.simulatedCursorPosition);
        Application.platform = RuntimePlatform.Switch;
        Make<ForceMouseOffScreen>("Journal");
        // On Switch with Direct movement the cursor is parked at the screen point of the world
        // origin.
        Assert.Equal((Vector2)cam.WorldToScreenPoint(Vector3.zero), KickStarter.playerInput.simulatedCursorPosition);
    }

    [Fact]
    public void ClosingCanPutTheCursorAboveThePlayerUnderDirectControl()
    {
        Managers(MovementMethod.Direct);
        Camera cam = MainCam();
        Player(new Vector3(2f, 1f, 0f));
        var journal = Make<ForceMouseOffScreen>("Journal", f => f.CenterMouseOnDisable = true);
        journal.gameObject.SetActive(false);
        // 4.75 units above the player.
        Assert.Equal((Vector2)cam.WorldToScreenPoint(new Vector3(2f, 5.75f, 0f)), KickStarter.playerInput.simulatedCursorPosition);
        KickStarter.settingsManager.movementMethod = MovementMethod.PointAndClick;
        KickStarter.playerInput.simulatedCursorPosition = Vector2.zero;
        journal.gameObject.SetActive(true);
        journal.gameObject.SetActive(false);
        Assert.Equal(Vector2.zero, KickStarter.playerInput.simulatedCursorPosition);
    }

    [Fact]
    public void DebugLabelShowsTheFineTuningAxes()
    {
        Pad.SetAxis("MouseFineTuningA", 0.5f);
        Pad.SetAxis("MouseFineTuningB", -0.25f);
        var debug = Make<TestLettura>("Debug", d => d.gameObject.AddComponent<Text>());
        // The debug label is checked only after a "Rewired Input Manager" object exists, with each
        // axis value on its own line.
        Frame();
        Obj("Rewired Input Manager");
        Frame();
        Assert.Equal(0.5f + "\n" + -0.25f, debug.GetComponent<Text>().text);
    }

    [Fact]
    public void EmptySaveSlotTargetsTheEmptyImage()
    {
        Image empty = Obj("EmptyImage", null, typeof(Image)).GetComponent<Image>();
        var slot = Make<SaveButtonForceEmptyImage>("SaveSlot", s =>
        {
            s.gameObject.AddComponent<Image>().sprite = Pic("Slot1");
            s.gameObject.AddComponent<Button>();
            s.EmptyImage = empty;
        });
        Button button = slot.GetComponent<Button>();
        Frame();
        // While the slot shows another sprite the button targets its own image; the EmptySlot
        // sprite switches the target to EmptyImage.
        Assert.Same(slot.GetComponent<Image>(), button.targetGraphic);
        slot.GetComponent<Image>().sprite = Pic("EmptySlot");
        Frame();
        Assert.Same(empty, button.targetGraphic);
    }

    [Fact]
    public void GamerTagCanvasFocusesStartAndHidesItself()
    {
        Events();
        GameObject start = Button("ButtonStart").gameObject;
        var canvas = Make<XboxOneMainMenuGamerTagCanvas>("GamerTagCanvas");
        Frame();
        // After one frame the canvas has selected the start button and deactivated itself.
        Assert.Same(start, Selected);
        Assert.False(canvas.gameObject.activeSelf);
    }

    [Fact]
    public void CreditsAreTranslatedEachTimeTheCanvasShows()
    {
        Managers();
        Text label = Label("CreditsText");
        Line("CreditsTextDialogueLine", "Made by", 9);
        KickStarter.runtimeLanguages.SetTranslation(9, 1, "Fatto da");
        var credits = Make<CreditsCanvasManager>("Credits");
        // The label is translated on every enable, so a language change shows after reactivation.
        Assert.Equal("Made by", label.text);
        credits.gameObject.SetActive(false);
        Options.SetLanguage(1);
        credits.gameObject.SetActive(true);
        Assert.Equal("Fatto da", label.text);
    }

    [Fact]
    public void DemoEndTranslatesBothLines()
    {
        Managers();
        Text first = Label("DemoEndLine0Label"), second = Label("DemoEndLine1Label");
        Line("DemoEndLine0DialogueLine", "Thanks", 1);
        Line("DemoEndLine1DialogueLine", "More soon", 2);
        KickStarter.runtimeLanguages.SetTranslation(2, 6, "Bald mehr");
        Options.SetLanguage(6);
        Make<DemoEndCanvasManager>("DemoEnd").TranslateCanvas();
        Assert.Equal("Thanks", first.text);
        Assert.Equal("Bald mehr", second.text);
    }

    [Fact]
    public void CreditLineFadesInAndOutToTheExactAlpha()
    {
        Managers();
        Line("CodeBy", "Code by");
        var fader = Make<TextFader>("CreditLine", f => f.gameObject.AddComponent<Text>());
        Text text = fader.GetComponent<Text>();
        // SetTransparent leaves white text at alpha 0.
        fader.SetTransparent();
        Assert.Equal(new Color(1, 1, 1, 0), text.color);
        // FadeIn(1) writes the "CodeBy" line's text.
        fader.FadeIn(1);
        Assert.Equal("Code by", text.text);
        Frame(0.15f);
        Frame(0.15f);
        // After two 0.15 s steps the fade is only partway.
        Assert.InRange(text.color.a, 0.1f, 0.9f);
        // 0.15 s steps of a 0.5 s fade stop the loop at 0.9; the end sets 1.
        for (int i = 0; i < 5; i++) Frame(0.15f);
        Assert.Equal(1f, text.color.a);
        fader.FadeOut();
        // Seven 0.15 s steps, 1.05 s in total, fade the text fully out to alpha 0.
        for (int i = 0; i < 7; i++) Frame(0.15f);
        Assert.Equal(0f, text.color.a);
    }
}
