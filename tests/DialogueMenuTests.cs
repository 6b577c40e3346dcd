/*
 * Covers dialogue and interaction UI driven by both pointer and joypad, plus small player and
 * hotspot helpers reached by SendMessage. Option buttons report hover and selection to a parent
 * canvas that holds the joypad scroller. The scroller and the interaction browser move the
 * EventSystem selection from stick input with a repeat delay. Many checks switch
 * settingsManager.movementMethod between point-and-click and Direct to reach the joypad path.
 * Other tests read what the components leave behind: global variables, ActionList run counts,
 * collider states and values copied onto the player.
 */
using System.Collections.Generic;
using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Dialogue menus, and the player's interaction helpers.
public class DialogueMenuTests : GameTest
{
    /// <summary>
    /// Expected option text colours: the first when hovered or selected, the second once the line
    /// has been chosen; an untouched option is white.
    /// </summary>
    private static readonly Color Highlight = new Color32(0x23, 0xa9, 0xbc, 255);
    private static readonly Color Chosen = new Color32(0x73, 0x73, 0x73, 255);

    /// <summary>
    /// A blank ActionListAsset whose runCount shows how often a component triggered it.
    /// </summary>
    private static ActionListAsset Asset()
    {
        return ScriptableObject.CreateInstance<ActionListAsset>();
    }

    /// <summary>
    /// The tests compare selections by name, since every button they create is named.
    /// </summary>
    private static string Selected()
    {
        return EventSystem.current.currentSelectedGameObject.name;
    }

    private static void Stick(string axis, float value)
    {
        Pad.SetAxis(axis, value);
    }

    /// <summary>
    /// Reads the colour of the option's first child, the Text label that Option adds.
    /// </summary>
    private static Color TextColour(Component option)
    {
        return option.transform.GetChild(0).GetComponent<Text>().color;
    }

    // An option button with its text child and hover colours, reporting to canvas.
    private static DialogueLineTextHoverColor Option(int i, GameObject canvas, List<int> clicks = null)
    {
        var button = Button("ButtonDialogueOption" + i, () => clicks?.Add(i));
        Label("Text", "", button.gameObject);
        var hover = button.gameObject.AddComponent<DialogueLineTextHoverColor>();
        hover.ParentCanvas = canvas;
        return hover;
    }

    /// <summary>
    /// Three options on DialogueCanvas, each adding its index to clicks when pressed; the up and
    /// down button names match the ShiftUpButton and ShiftDownButton objects the tests create.
    /// </summary>
    private static DialogueListJoypadScroller Scroller(List<int> clicks)
    {
        return Make<DialogueListJoypadScroller>("DialogueCanvas", s =>
        {
            s.dialogueOptions = new List<GameObject>();
            for (int i = 0; i < 3; i++) s.dialogueOptions.Add(Option(i, s.gameObject, clicks).gameObject);
            s.selectFirstElementActionList = Asset();
            s.waitForNextScrollTime = 0.25f;
            s.UpButton = "ShiftUpButton";
            s.DownButton = "ShiftDownButton";
        });
    }

    // The "Interaction" menu with Use, Look (hidden) and Talk, and its browser on "InteractionCanvas".
    private static InteractionMenuBrowse Browser(List<string> clicks)
    {
        var menu = new Menu("Interaction");
        PlayerMenus.AddMenu(menu);
        var buttons = new List<GameObject>();
        foreach (string name in new[] { "Use", "Look", "Talk" })
        {
            // Look's element is hidden, so browsing must skip its button even though it stays in
            // ButtonsList.
            menu.elements.Add(new MenuElement(name) { isVisible = name != "Look" });
            var button = Button(name, () => clicks.Add(name));
            button.gameObject.AddComponent<InteractionSelectableButton>();
            buttons.Add(button.gameObject);
        }
        menu.TurnOn();
        return Make<InteractionMenuBrowse>("InteractionCanvas", b =>
        {
            b.gameObject.AddComponent<CanvasGroup>();
            b.ButtonsList = buttons.ToArray();
            b.waitForNextScrollTime = 0.3f;
            b.forceDirectControlActionList = Asset();
            b.disableDirectControlActionList = Asset();
        });
    }

    [Fact]
    public void DialogueLineHighlightsAndGreysOnceChosen()
    {
        Managers();
        var events = Events();
        var canvas = Obj("DialogueCanvas");
        canvas.SetActive(false);
        var scroller = canvas.AddComponent<DialogueListJoypadScroller>();
        var option = Option(0, canvas);
        // With pointer input, hover sets the highlight and leaving restores white; a chosen option
        // turns grey on the next short step rather than at once.
        option.OnPointerEnter(null);
        Assert.Equal(Highlight, TextColour(option));
        option.OnPointerExit(null);
        Assert.Equal(Color.white, TextColour(option));
        option.setChosen(true);
        Frame(0.02f);
        Assert.Equal(Chosen, TextColour(option));
        // Joypad: the pointer is ignored; selection highlights and tells the scroller.
        KickStarter.settingsManager.movementMethod = MovementMethod.Direct;
        option.OnPointerEnter(null);
        Assert.Equal(Chosen, TextColour(option));
        // Selecting through the EventSystem highlights the option on the next step and records it
        // as the scroller's selectedButton; clearing the selection brings back the chosen colour
        // without a frame.
        events.SetSelectedGameObject(option.gameObject);
        Frame(0.02f);
        Assert.Equal(Highlight, TextColour(option));
        Assert.Same(option.gameObject, scroller.selectedButton);
        events.SetSelectedGameObject(null);
        Assert.Equal(Chosen, TextColour(option));
    }

    [Fact]
    public void JoypadScrollerStepsScrollsAtEndsAndClicks()
    {
        Managers(MovementMethod.Direct);
        Events();
        int ups = 0, downs = 0;
        Button("ShiftUpButton", () => ups++);
        Button("ShiftDownButton", () => downs++);
        var clicks = new List<int>();
        var scroller = Scroller(clicks);
        // Enabling the scroller runs selectFirstElementActionList twice and leaves the first
        // option selected.
        Assert.Equal(2, scroller.selectFirstElementActionList.runCount);
        Assert.Equal("ButtonDialogueOption0", Selected());
        // Up at the top scrolls the list instead.
        Stick("Move Vertical", 1);
        Frame();
        Assert.Equal(1, ups);
        Stick("Move Vertical", 0);
        Frame();
        // Held down: one step, then one per 0.25 s; at the bottom the list scrolls.
        Stick("Move Vertical", -1);
        Frame();
        Frame();
        Assert.Equal("ButtonDialogueOption1", Selected());
        // The first step comes within two frames of pushing down; after that each step waits 0.25
        // s, so 0.3 s moves one more, to the last option. Held down there, the next repeat clicks
        // ShiftDownButton once instead of moving.
        Frames(0.3f);
        Assert.Equal("ButtonDialogueOption2", Selected());
        Assert.Equal(0, downs);
        Frames(0.3f);
        Assert.Equal(1, downs);
        // Pushing up for 0.3 s moves back one option, so InteractionA then clicks option 1.
        Stick("Move Vertical", 1);
        Frames(0.3f);
        Assert.Equal("ButtonDialogueOption1", Selected());
        Input.SetButton("InteractionA", true);
        Frame();
        Assert.Equal(new[] { 1 }, clicks);
        // An option shown after enable is not in the list: the stick leaves it selected.
        EventSystem.current.SetSelectedGameObject(Option(3, scroller.gameObject).gameObject);
        Frames(0.3f);
        Assert.Equal("ButtonDialogueOption3", Selected());
    }

    [Fact]
    public void RestoreDialogueLineColoursResetsMenu()
    {
        Managers();
        // Option 2 is built with no parent canvas and left hovered before the restorer exists.
        var hovered = Option(2, null);
        hovered.OnPointerEnter(null);
        int refreshes = 0;
        Button("RefreshDialogueLinesButton", () => refreshes++);
        var shiftUp = Button("ShiftUpButton");
        shiftUp.interactable = false;
        // Creating RestoreDialogueLineColours resets every option to white, clicks
        // RefreshDialogueLinesButton twice and makes ShiftUpButton interactable again.
        Make<RestoreDialogueLineColours>("DialogueMenu");
        Assert.Equal(Color.white, TextColour(hovered));
        Assert.Equal(2, refreshes);
        Assert.True(shiftUp.interactable);
        // Hover cleared: FixedUpdate applies the chosen colour.
        hovered.setChosen(true);
        Frame(0.02f);
        Assert.Equal(Chosen, TextColour(hovered));
    }

    [Fact]
    public void ConversationMenuRaycastsOffOnlyForJoypad()
    {
        Managers();
        var browse = Make<ConversationMenuBrowse>("Conversation", c => c.forceDirectControlActionList = Asset());
        var group = browse.gameObject.AddComponent<CanvasGroup>();
        // In point-and-click mode CheckForJoypad keeps the canvas blocking raycasts; in Direct
        // mode it turns them off and runs forceDirectControlActionList once.
        browse.CheckForJoypad();
        Assert.True(group.blocksRaycasts);
        KickStarter.settingsManager.movementMethod = MovementMethod.Direct;
        browse.CheckForJoypad();
        Assert.False(group.blocksRaycasts);
        Assert.Equal(1, browse.forceDirectControlActionList.runCount);
    }

    [Fact]
    public void ConversationCellSpacingDependsOnLanguage()
    {
        // Language 9 selects the taller cell and negative spacing. The values are applied when the
        // object is enabled, so the language changes while it is inactive and takes effect on
        // re-enable.
        Options.SetLanguage(9);
        var spacing = Make<ConversationMenuDynamicCellSpacing>("Grid", c => c.gameObject.AddComponent<GridLayoutGroup>());
        var grid = spacing.GetComponent<GridLayoutGroup>();
        Assert.Equal(new Vector2(100, 8.3f), grid.cellSize);
        Assert.Equal(new Vector2(0, -1.89f), grid.spacing);
        spacing.gameObject.SetActive(false);
        Options.SetLanguage(0);
        spacing.gameObject.SetActive(true);
        Assert.Equal(new Vector2(100, 6.51f), grid.cellSize);
        Assert.Equal(Vector2.zero, grid.spacing);
    }

    [Fact]
    public void CopyTextFromGhostCopiesText()
    {
        var ghost = Label("Ghost", "Save game");
        // Run once with enableColor set and once without: the text is copied either way, but
        // selectedColor replaces the text colour only when enableColor is true.
        foreach (bool colour in new[] { true, false })
        {
            var copy = Make<CopyTextFromGhostElement>("Copy", c =>
            {
                c.gameObject.AddComponent<Text>().color = Color.white;
                c.ghostElement = ghost.gameObject;
                c.enableColor = colour;
                c.selectedColor = Color.red;
            }).GetComponent<Text>();
            Assert.Equal("Save game", copy.text);
            Assert.Equal(colour ? Color.red : Color.white, copy.color);
        }
    }

    [Fact]
    public void ForgetDialogueOptionKeepsIdsOnceInGlobalJson()
    {
        // Forgotten ids are kept as JSON in string global 346: forgetting 5 twice stores it once
        // and 7 is appended, giving [5,7]; remembering 5 leaves [7]. Id 9 comes only from
        // AlwaysForgetDialogueOptions, so it never enters the JSON, remembering it changes
        // nothing, and MustForgetDialogueOption still reports it.
        var forget = Make<ForgetAboutDialogueOption>("Forget", f => f.AlwaysForgetDialogueOptions = new List<int> { 9 });
        forget.ForgetDialogueOption(5);
        forget.ForgetDialogueOption(5);
        forget.ForgetDialogueOption(7);
        Assert.Equal("{\"items\":[5,7]}", GlobalVariables.GetStringValue(346));
        forget.RememberDialogueOption(5);
        forget.RememberDialogueOption(9);
        Assert.Equal("{\"items\":[7]}", GlobalVariables.GetStringValue(346));
        Assert.False(forget.MustForgetDialogueOption(5));
        Assert.True(forget.MustForgetDialogueOption(7));
        Assert.True(forget.MustForgetDialogueOption(9));
    }

    [Fact]
    public void SyncConversationsLoadsLastSceneData()
    {
        // Street, build index 0, is the scene being left when the change to Bar happens, so its
        // saved level data is what the sync reads.
        SceneManager.buildScenes.Add("Street");
        SceneManager.LoadScene("Street");
        KickStarter.sceneChanger = new SceneChanger();
        KickStarter.sceneChanger.ChangeScene(new SceneInfo("Bar"), false);
        // Only the entry whose objectID matches the conversation's constantID, 42, is loaded; the
        // entry for 7 is ignored.
        var street = new SingleLevelData { sceneNumber = 0 };
        street.allScriptData.Add(new ScriptData { objectID = 42, data = "chosen" });
        street.allScriptData.Add(new ScriptData { objectID = 7, data = "other" });
        KickStarter.levelStorage = new LevelStorage();
        KickStarter.levelStorage.allLevelData.Add(street);
        var sync = Make<SyncConversations>("Conversation", c => c.GetComponent<RememberConversation>().constantID = 42);
        // When the scene change comes from loading a save the data is left alone; only an ordinary
        // scene change loads the entry.
        EventManager.Call_OnAfterChangeScene(LoadingGame.InNewScene);
        Assert.Null(sync.GetComponent<RememberConversation>().loadedData);
        EventManager.Call_OnAfterChangeScene(LoadingGame.No);
        Assert.Equal("chosen", sync.GetComponent<RememberConversation>().loadedData);
    }

    [Fact]
    public void InteractionMenuStepsVisibleButtonsAndClicks()
    {
        Managers(MovementMethod.Direct);
        Events();
        var clicks = new List<string>();
        var browse = Browser(clicks);
        // The first frame selects the first button, Use, and records it as selectedItem.
        Frame();
        Assert.Equal("Use", Selected());
        Assert.Equal("Use", browse.selectedItem.name);
        // One push right moves past hidden Look straight to Talk; holding 0.4 s more does not move
        // further, since Talk is the last visible button.
        Stick("Move Horizontal", 1);
        Frame();
        Assert.Equal("Talk", Selected());
        Frames(0.4f);
        Assert.Equal("Talk", Selected());
        Input.SetButton("InteractionA", true);
        Frame();
        Assert.Equal(new[] { "Talk" }, clicks);
        // Holding left for 0.4 s steps back to Use, again skipping Look.
        Stick("Move Horizontal", -1);
        Frames(0.4f);
        Assert.Equal("Use", Selected());
    }

    [Fact]
    public void InteractionMenuClosesOnBAndSwitchesRaycasts()
    {
        Managers(MovementMethod.Direct);
        Events();
        var browse = Browser(new List<string>());
        Frame();
        // In Direct mode CheckForJoypad stops the canvas blocking raycasts and runs
        // forceDirectControlActionList once.
        browse.CheckForJoypad();
        Assert.False(browse.GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.Equal(1, browse.forceDirectControlActionList.runCount);
        // Making InteractionB report pressed closes the Interaction menu on the next frame.
        KickStarter.playerInput.InputGetButtonDownDelegate = name => name == "InteractionB";
        Frame();
        Assert.False(PlayerMenus.GetMenuWithName("Interaction").IsOn());
        // Back in point-and-click, raycasts are blocked again and disableDirectControlActionList
        // runs once.
        KickStarter.settingsManager.movementMethod = MovementMethod.PointAndClick;
        browse.CheckForJoypad();
        Assert.True(browse.GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.Equal(1, browse.disableDirectControlActionList.runCount);
    }

    [Fact]
    public void CloseMenuOnMouseOutTurnsInteractionMenuOff()
    {
        var menu = new Menu("Interaction");
        PlayerMenus.AddMenu(menu);
        menu.TurnOn();
        var area = Obj("InteractionArea", null, typeof(CloseMenuOnMouseOut));
        // The pointer exit is sent through ExecuteEvents, the same dispatch the EventSystem uses,
        // and must turn the Interaction menu off.
        ExecuteEvents.Execute(area, new PointerEventData(null), ExecuteEvents.pointerExitHandler);
        Assert.False(menu.IsOn());
    }

    [Fact]
    public void CancelPlayerInteractionStopsAndGoes()
    {
        Managers();
        // On its first frame the component calls StopInteraction once and destroys its own object;
        // Unity's overloaded == then reports it as null.
        var cancel = Make<CancelPlayerInteraction>("Cancel");
        Frame();
        Assert.Equal(1, KickStarter.playerInteraction.stopInteractionCalls);
        Assert.True(cancel == null);
    }

    [Fact]
    public void PlayerStopperCancelsWalkToHotspot()
    {
        Managers();
        // StopMovement, sent by message, cancels the walk to a hotspot with one call to the player
        // interaction.
        Make<PlayerStopper>("Stopper").SendMessage("StopMovement");
        Assert.Equal(1, KickStarter.playerInteraction.stopMovingToHotspotCalls);
    }

    [Fact]
    public void PlayerSpeedSelectorOverridesThenRestores()
    {
        var player = Player();
        player.walkSpeedScale = 5;
        player.runSpeedScale = 6;
        // SetSpeed copies the selector's scales onto the player; RestoreSpeed puts back the 5 and
        // 6 the player had before, so the originals must be kept when overriding.
        var selector = Make<PlayerSpeedSelector>("Speed", s => { s.thePlayer = player.gameObject; s.walkSpeedScale = 1; s.runSpeedScale = 2; });
        selector.SendMessage("SetSpeed");
        Assert.Equal(1f, player.walkSpeedScale);
        Assert.Equal(2f, player.runSpeedScale);
        selector.SendMessage("RestoreSpeed");
        Assert.Equal(5f, player.walkSpeedScale);
        Assert.Equal(6f, player.runSpeedScale);
    }

    [Fact]
    public void PlayerSpriteSettingsPicksSmallOrDefaultSet()
    {
        const string sets = "PlayerSpriteSettings/PlayerSpriteSettings_NathanSet";
        var player = Player();
        // UseSmallSprites true sets bool global 316, runs the set's SmallSprites asset once and
        // sets the walk scale to 4.75; false clears the global, runs DefaultSprites and sets the
        // run scale to 5.5.
        var settings = Make<PlayerSpriteSettings>("Sprites", s => s.UseSmallSprites = true);
        settings.InitPlayerSprites();
        Assert.True(GlobalVariables.GetBooleanValue(316));
        Assert.Equal(1, Resources.Load<ActionListAsset>(sets + "SmallSprites").runCount);
        Assert.Equal(4.75f, player.walkSpeedScale);
        settings.UseSmallSprites = false;
        settings.InitPlayerSprites();
        Assert.False(GlobalVariables.GetBooleanValue(316));
        Assert.Equal(1, Resources.Load<ActionListAsset>(sets + "DefaultSprites").runCount);
        Assert.Equal(5.5f, player.runSpeedScale);
    }

    [Fact]
    public void PlayerColliderOffWhileDisablerOn()
    {
        var player = Player();
        var collider = player.gameObject.AddComponent<CircleCollider2D>();
        var stopper = player.gameObject.AddComponent<PlayerWalkAnimationStopper>();
        // Creating the disabler turns the player's collider off at once and sets the stopper's
        // ForceDisableCollider. While active it turns the collider off again each frame, and
        // deactivating it re-enables the collider and clears the flag.
        var disabler = Make<PlayerColliderDisabler>("Climb");
        Assert.False(collider.enabled);
        Assert.True(stopper.ForceDisableCollider);
        collider.enabled = true;
        Frame();
        Assert.False(collider.enabled);
        disabler.gameObject.SetActive(false);
        Frame();
        Assert.True(collider.enabled);
        Assert.False(stopper.ForceDisableCollider);
    }

    [Fact]
    public void KeepOutDisablerSwitchesNpcKeepOut()
    {
        var npc = Obj("Beggar", null, typeof(NPC), typeof(KeepOutDisabler)).GetComponent<NPC>();
        // The two messages switch the NPC's moveOutOfPlayersWay off and back on.
        npc.SendMessage("DisableKeepOut");
        Assert.False(npc.moveOutOfPlayersWay);
        npc.SendMessage("EnableKeepOut");
        Assert.True(npc.moveOutOfPlayersWay);
    }

    [Fact]
    public void BeggarHotspotSwitchesBetweenColliders()
    {
        var beggar = Obj("Beggar", null, typeof(PolygonCollider2D), typeof(BoxCollider2D), typeof(BeggarHotspotSwitcher));
        var polygon = beggar.GetComponent<PolygonCollider2D>();
        // The alternative collider is the box and the default is the polygon; each message enables
        // one and disables the other.
        beggar.SendMessage("SetAlternativeCollider");
        Assert.True(!polygon.enabled && beggar.GetComponent<BoxCollider2D>().enabled);
        beggar.SendMessage("SetDefaultCollider");
        Assert.True(polygon.enabled && !beggar.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void ClosetHotspotPicksColliderByLocalVariable()
    {
        var closet = Obj("Closet", null, typeof(PolygonCollider2D), typeof(PolygonCollider2D), typeof(ClosetHotspotSelector));
        var colliders = closet.GetComponents<PolygonCollider2D>();
        // Local integer 3 picks which polygon InitCollider enables, by index among the object's
        // polygons: 1 enables the second and disables the first; SetCollider takes the same index
        // directly.
        LocalVariables.SetIntegerValue(3, 1);
        closet.SendMessage("InitCollider");
        Assert.True(!colliders[0].enabled && colliders[1].enabled);
        closet.GetComponent<ClosetHotspotSelector>().SetCollider(0);
        Assert.True(colliders[0].enabled && !colliders[1].enabled);
    }

    [Fact]
    public void WorkbenchHoleEnablerEnablesEveryPolygon()
    {
        var bench = Obj("Workbench", null, typeof(PolygonCollider2D), typeof(PolygonCollider2D), typeof(WorkbenchHotspotHoleEnabler));
        var colliders = bench.GetComponents<PolygonCollider2D>();
        foreach (var c in colliders) c.enabled = false;
        // Every PolygonCollider2D on the object is enabled, not only the first.
        bench.SendMessage("EnablePolygonColliders2D");
        Assert.True(colliders[0].enabled && colliders[1].enabled);
    }

    [Fact]
    public void ClickToSkipStartsOutroOnce()
    {
        Managers();
        var byMouse = Make<ClickToSkip>("Skip", c => c.outroCutscene = Cutscene("Outro"));
        // Holding the left mouse for 0.1 s spans several frames, yet the outro runs only once; the
        // InteractionA button starts a second skipper's outro the same way within one frame.
        Input.SetKey(KeyCode.Mouse0, true);
        Frames(0.1f);
        Assert.Equal(1, byMouse.outroCutscene.runCount);
        Input.SetKey(KeyCode.Mouse0, false);
        KickStarter.playerInput.InputGetButtonDownDelegate = name => name == "InteractionA";
        var byPad = Make<ClickToSkip>("PadSkip", c => c.outroCutscene = Cutscene("PadOutro"));
        Frame();
        Assert.Equal(1, byPad.outroCutscene.runCount);
    }
}
