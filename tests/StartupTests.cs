/*
 * Tests the start-up components: platform connector, bundled loader, the resource database, the
 * preload and splash scene chain, forced save and input settings, achievement routing,
 * per-platform event systems, and small labels and render effects. Each test sets the platform,
 * screen or scene through the harness, then advances Frames by seconds to cross the components'
 * timed delays. The helpers at the end build inactive objects, named sprites, cameras that survive
 * scene loads, and the pair of event systems that the selector switches between.
 */
using AC;
using Rewired.Integration.UnityUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Start-up, platform and achievements.
public class StartupTests : GameTest
{
    [Fact]
    public void PlatformConnectorSetsUpGogThenLoadsLogoSplashAndSurvivesIt()
    {
        // The music volume is set to 0.3 first, so the test can show the connector leaves it
        // unchanged.
        AC.KickStarter.music = new AC.Music();
        AC.Options.SetMusicVolume(0.3f);
        var gog = Obj("GOGConnector", null, typeof(StatsAndAchievements));
        gog.SetActive(false);
        var connector = Make<PlatformConnector>("PlatformConnector", c =>
        {
            c.marketPlace = PlatformConnector.MarketPlace.GOG;
            c.gogConnector = gog;
        });
        // The connector object is inactive and parented under the connector, and it is switched on
        // during start-up.
        gog.transform.SetParent(connector.transform);

        // After half a second the input restore action list has run once, but LogoSplash is not
        // loaded yet. It arrives within another second, and the connector survives that load.
        Frames(0.5f);
        Assert.True(gog.activeInHierarchy);
        Assert.Equal(0.3f, AC.KickStarter.music.volume);
        Assert.Contains("Initializing PC version", Log);
        Assert.Equal(1, Resources.Load<AC.ActionListAsset>("ActionLists/InputRestore/Input_RestorePreferredMethod").runCount);
        Assert.NotEqual("LogoSplash", SceneManager.GetActiveScene().name);

        Frames(1f);
        Assert.Equal("LogoSplash", SceneManager.GetActiveScene().name);
        Assert.True(connector != null);
    }

    [Fact]
    public void PlatformConnectorForcesTheLargestResolutionOnATinyLinuxWindow()
    {
        AC.KickStarter.music = new AC.Music();
        // On Linux with a 200 × 600 window, the connector switches to the largest listed
        // resolution, 1280 × 720, in FullScreenWindow. PreventGameStart keeps it from loading any
        // scene.
        Application.platform = RuntimePlatform.LinuxPlayer;
        Screen.resolutions = new[] { new Resolution { width = 800, height = 600 }, new Resolution { width = 1280, height = 720 } };
        Screen.SetResolution(200, 600, FullScreenMode.Windowed);
        Make<PlatformConnector>("PlatformConnector", c => c.PreventGameStart = true);

        Frame();
        Assert.Equal(1280, Screen.width);
        Assert.Equal(FullScreenMode.FullScreenWindow, Screen.fullScreenMode);
    }

    [Fact]
    public void BundledObjectLoaderSpawnsResourceLoaderThenStartsGameEngineAndConsoleSplash()
    {
        var engine = Obj("GameEngine");
        engine.SetActive(false);
        var text = Label("Debug");
        Make<BundledObjectLoader>("Loader", b => { b.GameEngine = engine; b.debugText = text; });

        // The first frame creates a ResourceLoader that already has resources.
        Frame();
        Assert.NotEmpty(GameObject.Find("ResourceLoader").GetComponent<ResourceLoader>().resources);
        // The engine stays off at 1.9 s and is on by 2.1 s. Its activation also writes the debug
        // text and loads ConsoleSplash.
        Frames(1.9f);
        Assert.False(engine.activeSelf);
        Frames(0.2f);
        Assert.True(engine.activeSelf);
        Assert.Equal("Game Engine activated", text.text);
        Assert.Equal("ConsoleSplash", SceneManager.GetActiveScene().name);
        // One more frame finishes the database, after which the static interface can look up the
        // sprite.
        Frame();
        Assert.Contains("Init DB end", Log);
        Assert.NotNull(ResourceLoaderInterface.LoadFromDb("UnityEngine.Sprite", "sushi3"));
    }

    [Fact]
    public void ResourceLoaderIndexesResourcesByTypeNameAfterTwoSeconds()
    {
        var loader = Make<ResourceLoader>("ResourceLoader", r => r.forceReloadResources = true);
        // The database is empty (null) until about two seconds have passed.
        Frames(1f);
        Assert.Null(loader.LoadAllFromDb("UnityEngine.Sprite"));

        Frames(1.1f);
        // Keys are full type names, so "UnityEngine.Sprite" finds the sprite. The short "Sprite"
        // finds nothing, and a miss by name also writes the log line checked below.
        Assert.Equal("sushi3", loader.LoadFromDb("UnityEngine.Sprite", "sushi3").name);
        Assert.Contains(loader.LoadAllFromDb("AC.ActionListAsset"), a => a.name == "Input_RestorePreferredMethod");
        Assert.Null(loader.LoadFromDb("UnityEngine.Sprite", "nothing"));
        Assert.Null(loader.LoadAllFromDb("Sprite"));
        Assert.Null(loader.LoadFromDb("Sprite", "sushi3"));
        Assert.Contains("Cannot find sushi3 (Sprite) in resources db.", Log);
    }

    [Fact]
    public void ResourceLoaderGivenResourcesIndexesARepeatedNameToTheLastOne()
    {
        // Two sprites share one name: lookup by name returns the last one, while LoadAll returns
        // both in order.
        Sprite first = NamedSprite("tile"), last = NamedSprite("tile");
        var loader = Make<ResourceLoader>("ResourceLoader", r => r.resources = new Object[] { first, last });
        Frames(2.1f);

        Assert.Same(last, loader.LoadFromDb("UnityEngine.Sprite", "tile"));
        Assert.Equal(new Object[] { first, last }, loader.LoadAllFromDb("UnityEngine.Sprite"));
    }

    [Fact]
    public void ResourceLoaderInterfaceFindsTheLoaderAgainAfterASceneChange()
    {
        Sprite a = NamedSprite("a"), b = NamedSprite("b");
        Make<ResourceLoader>("ResourceLoader", r => r.resources = new Object[] { a });
        Frames(2.1f);
        // The static interface finds the loader in the current scene.
        Assert.Same(a, ResourceLoaderInterface.LoadFromDb("UnityEngine.Sprite", "a"));

        // After the scene load the old loader is gone, and the interface finds the new one, which
        // holds only b.
        SceneManager.LoadScene("Next");
        Make<ResourceLoader>("ResourceLoader", r => r.resources = new Object[] { b });
        Frames(2.1f);
        Assert.Equal(new Object[] { b }, ResourceLoaderInterface.LoadAllFromDb("UnityEngine.Sprite"));
    }

    [Fact]
    public void ConsolePreloadSceneLoadsSecondPreloadOrSplashOnSwitch()
    {
        Make<ConsolePreloadScene>("Preload");
        // On the default platform nothing has loaded after 0.2 s. By 0.3 s ConsolePreload_2 is
        // active.
        Frames(0.2f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Frames(0.1f);
        Assert.Equal("ConsolePreload_2", SceneManager.GetActiveScene().name);

        // On Switch the preload goes straight to ConsoleSplash.
        Application.platform = RuntimePlatform.Switch;
        Make<ConsolePreloadScene>("Preload");
        Frames(0.3f);
        Assert.Equal("ConsoleSplash", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SplashActivatorHidesBackgroundThenSwitchesManagersOnAfterOneSecond()
    {
        GameObject save = Off("ForceSaveSystem"), selector = Off("Selector"), rewired = Off("Rewired"), black = Obj("Black");
        Make<SplashActivator>("Splash", s =>
        {
            s.ForceSaveSystem = save;
            s.EventSystemComponentSelector = selector;
            s.RewiredManagers = rewired;
            s.XboxOneBlackBackground = black;
        });

        // The black background is hidden on the first frame, but the managers wait about a second
        // before switching on.
        Frame();
        Assert.False(black.activeSelf);
        Assert.False(rewired.activeSelf);
        Frames(1.1f);
        Assert.True(rewired.activeSelf && selector.activeSelf && save.activeSelf);
    }

    [Fact]
    public void ForceSaveSystemForcesControllerSettingsInConsoleSplashThenLoadsLogoSplash()
    {
        Managers();
        Make<ForceSaveSystem>("Force");
        // Outside ConsoleSplash the input method stays mouse and keyboard.
        Frames(1f);
        Assert.Equal(InputMethod.MouseAndKeyboard, KickStarter.settingsManager.inputMethod);

        SceneManager.LoadScene("ConsoleSplash");
        Make<ForceSaveSystem>("Force");
        // In ConsoleSplash it forces controller input and direct movement, stores both overrides
        // in PlayerPrefs, and after 0.3 s loads LogoSplash.
        Frame();
        Assert.Equal(InputMethod.KeyboardOrController, KickStarter.settingsManager.inputMethod);
        Assert.Equal(MovementMethod.Direct, KickStarter.settingsManager.movementMethod);
        Assert.Equal("direct", PlayerPrefs.GetString("movementMethodOverride"));
        Assert.Equal("joystick", PlayerPrefs.GetString("inputMethodOverride"));
        Assert.Equal("ConsoleSplash", SceneManager.GetActiveScene().name);
        Frames(0.3f);
        Assert.Equal("LogoSplash", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AchievementsDelegateGogUnlocksOneBasedIdsAndResets()
    {
        var gog = Obj("GOGConnector", null, typeof(StatsAndAchievements)).GetComponent<StatsAndAchievements>();
        var achievements = Make<AchievementsDelegateGOG>("GOGAchievementManager");

        // Ids are one-based: 1 maps to the first key and 33 to END_GAME. Id 0 indexes one before
        // the start and throws.
        achievements.UnlockAchievement(1);
        achievements.UnlockAchievement(33);
        Assert.Equal(new[] { "BALCONY_CODE_UNLOCKED_1_0", "END_GAME" }, gog.unlockedKeys);
        Assert.Throws<System.IndexOutOfRangeException>(() => achievements.UnlockAchievement(0));

        // Reset clears the unlocked keys and calls the connector's reset once.
        achievements.ResetAchievements();
        Assert.Equal(1, gog.resetCount);
        Assert.Empty(gog.unlockedKeys);
    }

    [Fact]
    public void AchievementsManagerSendsToTheConnectorsMarketplace()
    {
        var steam = Obj("SteamAchievementManager", null, typeof(SteamStatsAndAchievements)).GetComponent<SteamStatsAndAchievements>();
        var gog = Obj("GOGConnector", null, typeof(StatsAndAchievements)).GetComponent<StatsAndAchievements>();
        Make<AchievementsDelegateGOG>("GOGAchievementManager");
        var manager = Make<VirtuaVerseAchievementsManager>("Achievements");
        manager.UnlockAchievement(5);
        // With no PlatformConnector in the scene, the manager logs this error and sends nothing.
        Assert.Contains("[Achievements Manager] Cannot find Platform connector", Log);

        var connector = Make<PlatformConnector>("PlatformConnector", c => c.marketPlace = PlatformConnector.MarketPlace.Steam);
        // Steam receives the raw id and GOG receives the key string for 5. With None, id 6 reaches
        // neither.
        manager.UnlockAchievement(5);
        connector.marketPlace = PlatformConnector.MarketPlace.GOG;
        manager.UnlockAchievement(5);
        connector.marketPlace = PlatformConnector.MarketPlace.None;
        manager.UnlockAchievement(6);

        Assert.Equal(new[] { 5 }, steam.unlockedIds);
        Assert.Equal(new[] { "MERCHANT_MENACED_1_0" }, gog.unlockedKeys);
    }

    [Fact]
    public void DontDestroyKeepsItsObjectAcrossASceneLoad()
    {
        // DontDestroy keeps its object alive through LoadScene, while the plain object is
        // destroyed.
        var kept = Make<DontDestroy>("Kept");
        var other = Obj("Other");
        SceneManager.LoadScene("Next");
        Assert.True(kept != null);
        Assert.True(other == null);
    }

    [Fact]
    public void ExitToDesktopQuitsWhenItStarts()
    {
        Make<ExitToDesktop>("Exit");
        // Quitting happens in the first frame, not when the component is added.
        Assert.Equal(0, Application.quitCount);
        Frame();
        Assert.Equal(1, Application.quitCount);
    }

    [Fact]
    public void CheckPreferencesReappliesMusicVolumeOnEveryConsoleOnly()
    {
        KickStarter.music = new Music();
        Options.SetMusicVolume(0.4f);
        var check = Make<CheckPreferences>("Check");
        // On the default platform Check sets the music to full volume and ignores the stored 0.4.
        check.Check();
        Assert.Equal(1f, KickStarter.music.volume);

        // On each console platform the stored 0.4 is applied again.
        foreach (var console in new[] { RuntimePlatform.PS4, RuntimePlatform.XboxOne, RuntimePlatform.Switch })
        {
            Application.platform = console;
            KickStarter.music.volume = 1f;
            check.Check();
            Assert.Equal(0.4f, KickStarter.music.volume);
        }
    }

    [Fact]
    public void ForceJoypadForConsoleRunsItsActionListOnConsoleOnly()
    {
        var list = ScriptableObject.CreateInstance<ActionListAsset>();
        // The action list runs only on a console, once per component.
        Make<ForceJoypadForConsole>("Pc", f => f.ForceJoypadActionList = list);
        Frame();
        Assert.Equal(0, list.runCount);

        Application.platform = RuntimePlatform.XboxOne;
        Make<ForceJoypadForConsole>("Xbox", f => f.ForceJoypadActionList = list);
        Frame();
        Assert.Equal(1, list.runCount);
    }

    [Fact]
    public void EventSystemSelectorSwitchesToRewiredWhilePausedOnConsole()
    {
        Managers();
        KickStarter.stateHandler.gameState = GameState.Paused;
        (EventSystem system, RewiredEventSystem rewired) = EventSystems();
        Make<EventSystemComponentSelector>("Selector");
        // On the default platform the default event system stays on even while paused.
        Frame();
        Assert.True(system.enabled);

        Application.platform = RuntimePlatform.PS4;
        Frame();
        // On PS4 while paused, the default system and its mouse module are off and the Rewired
        // system and module are on.
        Assert.False(system.enabled || system.GetComponent<OptionalMouseInputModule>().enabled);
        Assert.True(rewired.enabled && rewired.GetComponent<RewiredStandaloneInputModule>().enabled);

        // Back in Normal state, the default system returns and Rewired is switched off.
        KickStarter.stateHandler.gameState = GameState.Normal;
        Frame();
        Assert.True(system.enabled && !rewired.enabled);
    }

    [Fact]
    public void EventSystemSelectorPersistsAndUsesRewiredInMainMenuEvenUnpaused()
    {
        Managers();
        Application.platform = RuntimePlatform.Switch;
        EventSystems();
        Make<EventSystemComponentSelector>("Selector");
        Frame();

        // The selector survives the load into MainMenu. There it switches the newly made event
        // systems to Rewired even though the game is not paused.
        SceneManager.LoadScene("MainMenu");
        (EventSystem system, RewiredEventSystem rewired) = EventSystems();
        Frame();
        Assert.False(system.enabled);
        Assert.True(rewired.enabled);
    }

    [Fact]
    public void EventSystemOverrideDisableConsoleHidesConsoleEventSystemOffConsole()
    {
        var pc = Obj("Pc");
        Make<EventSystemOverrideDisableConsole>("Override", o => o.EventSystemOverrideConsole = pc);
        Frame();
        // Off console, the console override object is deactivated.
        Assert.False(pc.activeSelf);

        Application.platform = RuntimePlatform.PS4;
        var ps4 = Obj("Ps4");
        Make<EventSystemOverrideDisableConsole>("Override", o => o.EventSystemOverrideConsole = ps4);
        Frame();
        // On PS4 the console override object stays active.
        Assert.True(ps4.activeSelf);
    }

    [Fact]
    public void BugReportLabelShowsTextOnConsoleAndIsDestroyedOnPc()
    {
        Text pc = Label("Pc");
        pc.gameObject.AddComponent<BugReportLabelTranslator>();
        Frame();
        // On PC the label's object is destroyed in its first frame.
        Assert.True(pc == null);

        Application.platform = RuntimePlatform.Switch;
        Text console = Label("Switch");
        console.gameObject.AddComponent<BugReportLabelTranslator>();
        Frame();
        // On Switch the label is given the bug report text.
        Assert.Equal("Bug report: info@studio.example", console.text);
    }

    [Fact]
    public void DisableOnEditorDeactivatesItsObjectAtStart()
    {
        var disable = Make<DisableOnEditor>("Debug");
        Frame();
        Assert.False(disable.gameObject.activeSelf);
    }

    [Fact]
    public void GameBuildSignShowsGlobalBuildStringOnlyWhenFlagged()
    {
        GlobalVariables.SetStringValue(84, "Build 42");
        Text hidden = Label("Hidden"), shown = Label("Shown");
        hidden.gameObject.AddComponent<GameBuildSign>();
        // The build flag, global bool 86, is read only in the frame each sign starts. The sign
        // made before the flag was set stays disabled.
        Frame();
        GlobalVariables.SetBooleanValue(86, true);
        shown.gameObject.AddComponent<GameBuildSign>();
        Frame();

        Assert.False(hidden.enabled);
        Assert.True(shown.enabled);
        // The shown sign takes its text from global string 84.
        Assert.Equal("Build 42", shown.text);
    }

    [Fact]
    public void VersionNumberSelectorShowsGlobalString83()
    {
        GlobalVariables.SetStringValue(83, "1.0.3");
        Text label = Label("Version");
        label.gameObject.AddComponent<VersionNumberSelector>();
        Frame();
        // Global string 83 is shown with the prefix "V. ".
        Assert.Equal("V. 1.0.3", label.text);
    }

    [Fact]
    public void UrlButtonOpensOnlyWhileNothingIsSelected()
    {
        var system = Obj("EventSystem", null, typeof(EventSystem)).GetComponent<EventSystem>();
        var button = Make<URLButton>("Link", u => u.URL = "https://example.org");
        system.SetSelectedGameObject(button.gameObject);
        // OpenURL does nothing while any object is selected in the EventSystem.
        button.OpenURL();
        Assert.Empty(Application.openedURLs);

        system.SetSelectedGameObject(null);
        button.OpenURL();
        Assert.Equal(new[] { "https://example.org" }, Application.openedURLs);
    }

    [Fact]
    public void LetterBoxCanvasFollowsDuplicatedCameraUnlessIgnored()
    {
        Camera main = Cam("Main Camera");
        var attach = Make<AttachCanvasToLetterBoxCamera>("Canvas", a => a.gameObject.AddComponent<Canvas>());
        Canvas canvas = attach.GetComponent<Canvas>();
        Frame();
        // With only the main camera present, the canvas uses it.
        Assert.Same(main, canvas.worldCamera);

        Camera crt = Cam("Duplicated Camera");
        Frame();
        // Once a "Duplicated Camera" exists, the canvas moves to it.
        Assert.Same(crt, canvas.worldCamera);

        // What the -disablecrt launch argument sets.
        attach.ignoreDuplicatedCamera = true;
        Frame();
        Assert.Same(main, canvas.worldCamera);
    }

    [Fact]
    public void SceneCameraIsDuplicatedInTerminalPillStreetAndCrackIntroOnly()
    {
        // Both cameras and the canvas are kept alive across the scene loads below.
        Camera main = Cam("Main Camera"), crt = Cam("Duplicated Camera");
        var attach = Make<AttachToSceneCamera>("Canvas", a => a.gameObject.AddComponent<Canvas>());
        Object.DontDestroyOnLoad(attach.gameObject);
        Canvas canvas = attach.GetComponent<Canvas>();

        foreach (string scene in new[] { "TerminalPillStreet", "Street", "CrackIntro" })
        {
            SceneManager.LoadScene(scene);
            Frame();
            // Only TerminalPillStreet and CrackIntro put the canvas on the duplicated camera.
            // Street keeps the main camera.
            Assert.Same(scene == "Street" ? main : crt, canvas.worldCamera);
        }
    }

    [Fact]
    public void CrtEffectProcessesTheCameraImage()
    {
        var crt = Make<CRTEffect>("Main Camera", c => c.gameObject.AddComponent<Camera>());
        // 0.1 s of frames processes 6 images of the 1920-wide screen, with no destination while
        // the camera draws straight to the screen.
        Frames(0.1f);
        Assert.Equal(6, crt.processedCount);
        Assert.Equal(1920, crt.lastSource.width);
        Assert.Null(crt.lastDestination);

        // A camera that renders into a texture hands it on as the destination.
        RenderTexture dest = crt.GetComponent<Camera>().targetTexture = new RenderTexture(320, 200, 0);
        Frame();
        Assert.Same(dest, crt.lastDestination);
    }

    [Fact]
    public void StandaloneCrtEffectRendersIntoAScreenSizedTextureAndDrawsToScreen()
    {
        var crt = Make<StandaloneCRTEffect>("Camera", c => c.gameObject.AddComponent<Camera>());
        Frame();
        // The first frame creates a 1920 × 1080 texture with depth 0, sets it as the camera's
        // target, and passes it as the source while drawing to the screen.
        var texture = (RenderTexture)crt.lastSource;
        Assert.Equal(new[] { 1920, 1080, 0 }, new[] { texture.width, texture.height, texture.depth });
        Assert.Same(texture, crt.GetComponent<Camera>().targetTexture);
        Assert.Null(crt.lastDestination);

        // The next frame reuses the same texture.
        Frame();
        Assert.Equal(2, crt.processedCount);
        Assert.Same(texture, crt.lastSource);
    }

    [Fact]
    public void FrameCounterShowsFramesSinceStartBottomRight()
    {
        Make<FrameCounter>("Counter");
        Frame();
        Frame();
        Frame();
        // 1920 x 1080 screen: safe zone 96, height 24 * 1.2 + 16.
        var label = GUI.drawn.Find(d => d.kind == "Label");
        // The label counts the three frames so far, and a Box captioned "frame" is drawn with it.
        Assert.Equal("3", label.text);
        Assert.Equal(new Vector3(1720, 980, 104), new Vector3(label.rect.x, label.rect.y, label.rect.width));
        Assert.Equal(44.8f, label.rect.height, 3);
        Assert.Contains(GUI.drawn, d => d.kind == "Box" && d.text == "frame");
    }

    [Fact]
    public void DemoScene1DrawsSceneTwoButtonBottomRight()
    {
        Make<DemoScene1Script>("Demo");
        Frame();
        // Only the one button is drawn, at the bottom right of the 1920 × 1080 screen.
        var button = Assert.Single(GUI.drawn);
        Assert.Equal("Scene 2", button.text);
        Assert.Equal(new Rect(1800, 1020, 60, 20), button.rect);
    }

    [Fact]
    public void DemoScene2DrawsSceneOneButtonBottomRight()
    {
        Make<DemoScene2Script>("Demo");
        Frame();
        var button = Assert.Single(GUI.drawn);
        Assert.Equal("Scene 1", button.text);
        Assert.Equal(new Rect(1800, 1020, 60, 20), button.rect);
    }

    [Fact]
    public void CheckLenLogsTheClipLengthEachFrame()
    {
        Make<CheckLen>("Anim", c => c.gameObject.AddComponent<Animator>());
        Frame();
        Frame();
        // The clip length is logged once per frame, so two frames give two lines.
        Assert.Equal(2, Log.FindAll(l => l == "DONGO 1").Count);
    }

    [Fact]
    public void TimerShowsMinutesSecondsAndHundredths()
    {
        Make<Timer>("Timer", t => t.timerLabel = Label("Time"));
        // 125.437 s gives 2 minutes and 5 seconds. The remaining 0.437 s is 43 hundredths, padded
        // to three digits.
        Frame(125.437f);
        Assert.Equal("02 : 05 : 043", TextOf("Time"));
    }

    [Fact]
    public void TextWindowDrawsAnUnwrappedUpperLeftLabel()
    {
        Frame();
        IDrawMe window = new TextWindow("Hello");
        // Display draws a single label with the given rect and font size, anchored upper left and
        // without word wrap.
        window.Display(new Rect(10, 20, 300, 40), 18);
        var label = Assert.Single(GUI.drawn);
        Assert.Equal("Hello", label.text);
        Assert.Equal(new Rect(10, 20, 300, 40), label.rect);
        Assert.Equal(18, label.style.fontSize);
        Assert.Equal(TextAnchor.UpperLeft, label.style.alignment);
        Assert.False(label.style.wordWrap);
    }

    [Fact]
    public void RotateObjectTurnsEachFrameWithZScaledByFrameTime()
    {
        var spinner = Make<RotateObject>("Spinner");
        Frame(0.05f);
        Vector3 euler = spinner.transform.eulerAngles;
        // One 0.05 s frame turns x by 0.5 and y by 1.04 unscaled. Only z is scaled by frame time:
        // 0.5 × 0.05 = 0.025.
        Assert.Equal(0.5f, euler.x, 3);
        Assert.Equal(1.04f, euler.y, 3);
        Assert.Equal(0.025f, euler.z, 3);
    }

    [Fact]
    public void PixelPerfectTextMeshSizesChildTextOnFirstUpdateOrEveryUpdate()
    {
        // 1080 pixels over 33.75 units: 32 pixels per unit.
        Cam("Main Camera", 16.875f).gameObject.tag = "MainCamera";
        var perfect = Make<SOPixelPerfectTextMesh>("Text");
        TextMesh text = Obj("Line", perfect.gameObject, typeof(TextMesh)).GetComponent<TextMesh>();
        var half = Obj("Half", perfect.gameObject, typeof(TextMesh), typeof(SOPixelPerfectTargetFontHeight));
        half.GetComponent<SOPixelPerfectTargetFontHeight>().fontHeightInUnits = 0.5f;
        Frame();
        // One unit at 32 pixels per unit gives size 32, with a character size of 10 / 32.
        Assert.Equal(32, text.fontSize);
        Assert.Equal(10f / 32, text.characterSize, 5);
        // The child with a 0.5-unit target height gets 32 × 0.5 = 16.
        Assert.Equal(16, half.GetComponent<TextMesh>().fontSize);

        text.transform.localScale = Vector3.one * 1.5f;
        Frame();
        // A new scale is not applied again while workOnUpdate is off.
        Assert.Equal(32, text.fontSize);
        perfect.workOnUpdate = true;
        Frame();
        // 48 pixels is capped at 40.
        Assert.Equal(40, text.fontSize);
        // With workOnUpdate on, 32 × 1.5 = 48 is capped at 40, giving a character size of 10 / 40
        // = 0.25.
        Assert.Equal(0.25f, text.characterSize, 5);
    }

    static GameObject Off(string name)
    {
        var go = Obj(name);
        go.SetActive(false);
        return go;
    }

    static Sprite NamedSprite(string name)
    {
        var sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    /// <summary>
    /// The camera is kept across scene loads, and size sets its orthographic half-height in units.
    /// </summary>
    static Camera Cam(string name, float size = 5f)
    {
        var go = Obj(name, null, typeof(Camera));
        Object.DontDestroyOnLoad(go);
        go.GetComponent<Camera>().orthographicSize = size;
        return go.GetComponent<Camera>();
    }

    /// <summary>
    /// Builds the default event system with its mouse module and the Rewired one with its input
    /// module, for the selector tests to switch between.
    /// </summary>
    static (EventSystem, RewiredEventSystem) EventSystems()
    {
        var system = Obj("EventSystemOverride (Default)", null, typeof(EventSystem), typeof(OptionalMouseInputModule));
        var rewired = Obj("EventSystemOverride (Console)", null, typeof(RewiredEventSystem), typeof(RewiredStandaloneInputModule));
        return (system.GetComponent<EventSystem>(), rewired.GetComponent<RewiredEventSystem>());
    }
}
