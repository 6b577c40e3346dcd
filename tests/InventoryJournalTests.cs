/*
 * Checks the inventory bar and the journal with its map and notifications, in a scene stepped
 * frame by frame. Each test sets up player names, global variables, menus, platform or pad input,
 * then reads back what the components did: Animator states, active flags, menu visibility, button
 * clicks counted by closures and rewritten text. Map builds the journal menu with eight teleport
 * elements and a JournalMapController whose panels and stop buttons are separate Animator objects.
 * Shows and Teleports then report them as digit strings, and State gives their state names.
 */
using System.Linq;
using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The inventory bar and the journal with its travel map.
public class InventoryJournalTests : GameTest
{
    /// <summary>
    /// The notification template: [keyinput] is replaced by the bound key in green and [break] by a
    /// newline, as Shown spells out.
    /// </summary>
    private const string Note = "Press [keyinput][break]now";

    [Fact]
    public void InventoryLoopsJaysBackgroundOnlyForJay()
    {
        Player().gameObject.name = "The Player (Jay)";
        // The choice follows the player object's name: Jay's name gives the InventoryLoop_Jay
        // state, while Nathan's leaves the Animator with no state.
        Assert.Equal("InventoryLoop_Jay", State(Make<InventoryBackgroundSelector>("Bag", s => s.gameObject.AddComponent<Animator>()).gameObject));
        KickStarter.player.gameObject.name = "The Player (Nathan)";
        Assert.Null(State(Make<InventoryBackgroundSelector>("Bag", s => s.gameObject.AddComponent<Animator>()).gameObject));
    }

    [Fact]
    public void CloseCollectorDestroysItselfAndTheCloser()
    {
        // One frame is enough for the collector to destroy both the CloseInventory object and
        // itself.
        GameObject close = Obj("CloseInventory");
        var collector = Make<InventoryCloseGarbageCollector>("Collector");
        Frame();
        Assert.True(close == null && collector == null);
    }

    [Fact]
    public void GhostMenuStaysOffWhileInventoryIsLocked()
    {
        Menu inventory = new Menu("Inventory"), ghost = new Menu("DisableInventoryGhost");
        PlayerMenus.AddMenu(inventory);
        PlayerMenus.AddMenu(ghost);
        // The ghost menu is left on while the inventory is unlocked; once the inventory locks, the
        // next frame turns the ghost off and locks it too.
        ghost.TurnOn();
        Make<InventoryGhostDisabler>("Ghost");
        Frame();
        Assert.True(ghost.IsOn());
        inventory.isLocked = true;
        Frame();
        Assert.False(ghost.IsOn());
        Assert.True(ghost.isLocked);
    }

    [Fact]
    public void SlotTracksThePointerOverIt()
    {
        var slot = Make<InventoryJoypadClicker>("Slot");
        // isSelected follows pointer enter and exit events sent straight to the slot.
        ExecuteEvents.Execute(slot.gameObject, new PointerEventData(null), ExecuteEvents.pointerEnterHandler);
        Assert.True(slot.isSelected);
        ExecuteEvents.Execute(slot.gameObject, new PointerEventData(null), ExecuteEvents.pointerExitHandler);
        Assert.False(slot.isSelected);
    }

    [Fact]
    public void PadStepsInventoryPerHoldOrAfterCentring()
    {
        var clicks = new int[2];
        Managers(MovementMethod.Direct);
        // The scroller reads the pad and clicks the shift buttons held by the wheel component,
        // with waitForNextScrollTime as the hold repeat.
        var wheel = Make<InventoryJoypadScroller>("Inventory", s => s.waitForNextScrollTime = 0.5f).gameObject.AddComponent<MousewheelInventoryScroll>();
        wheel.ShiftUpButton = Button("Up", () => clicks[0]++).gameObject;
        wheel.ShiftDownButton = Button("Down", () => clicks[1]++).gameObject;
        Pad.SetButton("Move Vertical", true);
        Frames(0.6f); // the 0.5 s repeat
        // Holding up for 0.6 s clicks once at once and once more at the 0.5 s repeat, giving 2.
        Assert.Equal(2, clicks[0]);
        Pad.SetNegativeButton("Move Vertical", true); // wins over up
        Frames(0.5f);
        Pad.SetButton("Move Vertical", false);
        Pad.SetNegativeButton("Move Vertical", false);
        Frame();
        Pad.SetAxis("Move Vertical", -0.5f); // steps at once after centring
        Frame();
        // Down has two clicks by now: one from the held button, and one from -0.5 after the
        // released stick had centred.
        Assert.Equal(new[] { 2, 2 }, clicks);
        // An inactive shift button is not clicked, even with the stick held fully down for 0.6 s.
        wheel.ShiftDownButton.SetActive(false);
        Pad.SetAxis("Move Vertical", -1f);
        Frames(0.6f);
        Assert.Equal(new[] { 2, 2 }, clicks);
    }

    [Fact]
    public void MouseWheelClicksTheNamedButtons()
    {
        var clicks = new int[2];
        Button("Up", () => clicks[0]++);
        Button("Down", () => clicks[1]++);
        var wheel = Make<ScrollWheelScroller>("Wheel");
        wheel.UpButton = "Up";
        wheel.DownButton = "Down";
        // Zero scroll does nothing, and each nonzero step clicks once, by name: positive the Up
        // button, negative the Down one.
        foreach (float scroll in new[] { 0f, 0.1f, -0.1f, 0f })
        {
            Input.SetAxis("Mouse ScrollWheel", scroll);
            Frame();
        }
        Assert.Equal(new[] { 1, 1 }, clicks);
    }

    [Fact]
    public void ShiftDownHidesOnceASlotIsEmpty()
    {
        GameObject shift = Obj("ShiftDown");
        // While no child slot shows the EmptySlot sprite, CheckForEmptyInventoryItem returns true
        // and the shift button stays active. Giving the last slot the EmptySlot sprite turns both
        // off on the next frame.
        var slots = Make<ShiftDownButtonDisabler>("Slots", d => d.ShiftDownButton = shift);
        Slot("Key", slots);
        Image last = Slot("Map", slots);
        Frame();
        Assert.True(shift.activeSelf && slots.CheckForEmptyInventoryItem());
        last.sprite = Slot("EmptySlot").sprite;
        Frame();
        Assert.False(shift.activeSelf || slots.CheckForEmptyInventoryItem());
    }

    [Fact]
    public void GridScalesWithThePanelWidth()
    {
        var grid = Obj("Grid", null, typeof(RectTransform), typeof(GridLayoutGroup)).AddComponent<AutoGridResizer>();
        // At half the reference width the cell is 17.5 wide and the grid sits at (21.17, -16.17),
        // to three decimals.
        grid.panel = Rect("Panel", 159.92685f, 100f).gameObject; // half the reference width
        Frame();
        Assert.Equal(17.5f, grid.GetComponent<GridLayoutGroup>().cellSize.x, 3);
        Assert.Equal(21.17f, grid.transform.localPosition.x, 3);
        Assert.Equal(-16.17f, grid.transform.localPosition.y, 3);
    }

    [Fact]
    public void InventoryButtonScalesWithTheBar()
    {
        // At twice the reference size the button lands at (222, 63.8), to two decimals.
        Rect("InventoryBar", 639.7074f, 359.671f); // twice the reference size
        Transform button = Make<AutoInventoryButtonPosition>("Button").transform;
        Frame();
        Assert.Equal(222f, button.localPosition.x, 2);
        Assert.Equal(63.8f, button.localPosition.y, 2);
    }

    [Fact]
    public void JournalTakesJaysOrNathansLook()
    {
        Player().gameObject.name = "The Player (Jay)";
        // Each part is named after a JournalBackgroundSelector field so reflection can wire it in;
        // on enable the selector applies the player's Animator state and colour to all four, and
        // reactivating it reads the player's name again.
        Graphic[] parts = { Label("JournalText"), Slot("NextEntryButton"), Slot("PreviousEntryButton"), Slot("ExitButton") };
        var journal = Make<JournalBackgroundSelector>("Journal", j =>
        {
            j.gameObject.AddComponent<Animator>();
            foreach (Graphic part in parts) typeof(JournalBackgroundSelector).GetField(part.name).SetValue(j, part.gameObject);
            j.JayColor = Color.green;
            j.NathanColor = Color.red;
        });
        Assert.Equal("journal_jay", State(journal.gameObject));
        Assert.All(parts, p => Assert.Equal(Color.green, p.color));
        KickStarter.player.gameObject.name = "The Player (Nathan)";
        journal.gameObject.SetActive(false);
        journal.gameObject.SetActive(true);
        Assert.Equal("journal_nathan", State(journal.gameObject));
        Assert.All(parts, p => Assert.Equal(Color.red, p.color));
    }

    [Fact]
    public void StickTurnsJournalPagesInDirectModeNotUnderTheMap()
    {
        var clicks = new int[2];
        Managers(MovementMethod.Direct);
        JournalMapController map = Map("", "");
        // The pager clicks its left and right buttons from Move Horizontal while movement is
        // Direct and the map is hidden.
        var pager = Make<JournalJoypadScroller>("Pager", p => p.waitForNextScrollTime = 0.5f);
        pager.MapController = map.gameObject;
        pager.scrollLeftButton = Button("Left", () => clicks[0]++).gameObject;
        pager.scrollRightButton = Button("Right", () => clicks[1]++).gameObject;
        Pad.SetAxis("Move Horizontal", 1f);
        Frames(0.6f); // the 0.5 s repeat
        // Held right for 0.6 s, the stick clicks once at once and once at the repeat.
        Assert.Equal(new[] { 0, 2 }, clicks);
        // The pad's 0.3 plus Unity's axis gives 0.3, -1.2, 0.3 and 0.6 over the four frames, so
        // centred, left, centred, right add one left and one right click.
        Pad.SetAxis("Move Horizontal", 0.3f);
        foreach (float axis in new[] { 0f, -1.5f, 0f, 0.3f }) // Unity's axis is added: 0.3 is centred, 0.6 pushed
        {
            Input.SetAxis("Horizontal", axis);
            Frame();
        }
        Assert.Equal(new[] { 1, 3 }, clicks);
        Input.SetAxis("Horizontal", -1f);
        // With the map showing, or under point-and-click movement, a full left push clicks nothing
        // for a whole second.
        map.IsMapVisible = true;
        Frames(1f);
        map.IsMapVisible = false;
        KickStarter.settingsManager.movementMethod = MovementMethod.PointAndClick;
        Frames(1f);
        Assert.Equal(new[] { 1, 3 }, clicks);
    }

    [Fact]
    public void MapShowsFoundCityStopsAndTheCurrentOne()
    {
        // In the city at Pillstreet with globals 372 and 374 set, toggling shows only the map
        // panel, the Apartment and PillStreet teleports, and Pillstreet's button in its selected
        // state.
        JournalMapController map = Map("city", "Pillstreet");
        GlobalVariables.SetBooleanValue(372, true);
        GlobalVariables.SetBooleanValue(374, true);
        map.ToggleMap();
        Assert.Equal("0100", Shows(map));
        Assert.Equal("map_city", State(map.MapPanel));
        Assert.Equal("10100000", Teleports());
        Assert.Equal("selected", State(map.PillstreetButton));
        // Toggling back restores the text and page buttons and hides every teleport.
        map.ToggleMap();
        Assert.Equal("1001", Shows(map));
        Assert.Equal("00000000", Teleports());
    }

    [Fact]
    public void BusMapShowsAllStopsInDebugSpaceGlitches()
    {
        // On the bus at Iceland with global 391 set, the map and route panels show, MetroEntrance
        // and the three bus places are teleports, and Iceland is selected.
        JournalMapController map = Map("bus", "Iceland");
        GlobalVariables.SetBooleanValue(391, true);
        map.ToggleMap();
        Assert.Equal("0110", Shows(map));
        Assert.Equal("map_bus", State(map.MapPanel));
        Assert.Equal("00001111", Teleports());
        Assert.Equal("selected", State(map.IcelandButton));
        // Area "space" makes OpenMap show the glitch panel, with no route and no teleports.
        GlobalVariables.SetStringValue(371, "space");
        map.OpenMap();
        Assert.Equal("0100", Shows(map));
        Assert.Equal("map_glitch", State(map.MapPanel));
        Assert.Equal("00000000", Teleports());
    }

    [Fact]
    public void HotkeysAndConversationsPickPages()
    {
        JournalMapController map = Map("", "");
        Menu journal = PlayerMenus.GetMenuWithName("Journal (UI)");
        GameObject conversation = Obj("CanvasConversation");
        map.ToggleMap();
        Assert.Equal("1001", Shows(map)); // no map during a conversation
        conversation.SetActive(false);
        // Each hotkey toggles its own page: pressed on the page it names, it closes the journal
        // menu; pressed on the other page, it switches to its own.
        map.ToggleMapByHotkey();
        map.gameObject.SetActive(false);
        map.gameObject.SetActive(true); // reopened on the text page
        map.ToggleJournalByHotkey(); // closes from the text page
        Assert.False(journal.IsOn());
        journal.TurnOn();
        map.ToggleMapByHotkey();
        map.ToggleJournalByHotkey(); // back from the map
        Assert.Equal("1001", Shows(map));
        map.ToggleMapByHotkey();
        map.ToggleMapByHotkey(); // closes from the map
        Assert.False(journal.IsOn());
    }

    [Fact]
    public void TeleportGoesToTheSceneUnlessItHasACallback()
    {
        JournalMapController map = Map("city", "");
        KickStarter.sceneChanger = new SceneChanger();
        GlobalVariables.SetStringValue(385, "Slums");
        // An active JournalMapExitCallback cutscene takes over TeleportInit. Once it is inactive,
        // TeleportInit loads the scene named by string global 385, hides the map and the journal
        // and runs the stop-ambience list once.
        AC.Cutscene callback = Cutscene("JournalMapExitCallback");
        map.TeleportInit();
        Assert.Equal(1, callback.runCount);
        callback.gameObject.SetActive(false);
        map.OpenMap();
        map.TeleportInit();
        Assert.Equal("Slums", SceneManager.GetActiveScene().name);
        Assert.False(map.IsMapVisible || PlayerMenus.GetMenuWithName("Journal (UI)").IsOn());
        Assert.Equal(1, map.StopAmbienceActionList.runCount);
    }

    [Fact]
    public void NotificationCloseButtonHidesOnConsolesOnly()
    {
        GameObject close = Obj("Close");
        var note = Make<JournalNotificationDisableButtonOnConsole>("Notification", n => n.CloseButton = close);
        Assert.True(close.activeSelf);
        // The close button is checked on enable, so the platform change only shows after
        // reactivating the notification.
        Application.platform = RuntimePlatform.PS4;
        note.gameObject.SetActive(false);
        note.gameObject.SetActive(true);
        Assert.False(close.activeSelf);
    }

    [Fact]
    public void NotificationShowsTheKeyOrConsoleButton()
    {
        // The PC label comes from the InputJournal preference through InputManagerOverride. Switch
        // shows [Y] and Xbox One [X], while PS4 takes its word from the translations array by
        // language.
        PlayerPrefs.SetString("InputJournal", "K");
        Make<InputManagerOverride>("InputManagerOverride");
        Assert.Equal(Shown("[K]"), Notification());
        Application.platform = RuntimePlatform.Switch;
        Assert.Equal(Shown("[Y]"), Notification());
        Application.platform = RuntimePlatform.XboxOne;
        Assert.Equal(Shown("[X]"), Notification());
        Application.platform = RuntimePlatform.PS4;
        Options.SetLanguage(2); // labels start at language 1
        Assert.Equal(Shown("Triangolo"), Notification());
        Options.SetLanguage(0);
        Assert.Equal(Shown("Triangle"), Notification());
    }

    /// <summary>
    /// Expected text for Note once both tags are substituted.
    /// </summary>
    private static string Shown(string key) { return "Press <color=green>" + key + "</color>\nnow"; }

    /// <summary>
    /// The Animator's state name, which is null when none was set.
    /// </summary>
    private static string State(GameObject go) { return go.GetComponent<Animator>().currentState; }

    private static RectTransform Rect(string name, float width, float height)
    {
        var rect = Obj(name, null, typeof(RectTransform)).GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    private static Image Slot(string sprite, Component parent = null)
    {
        // Names both the object and its 1x1 sprite after the argument; the optional parent makes
        // the image a child of that component's object.
        Image image = Obj(sprite, parent?.gameObject, typeof(Image)).GetComponent<Image>();
        image.sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        image.sprite.name = sprite;
        return image;
    }

    // The journal and its map, in area global 371 at place global 393.
    private static JournalMapController Map(string area, string place)
    {
        GlobalVariables.SetStringValue(371, area);
        GlobalVariables.SetStringValue(393, place);
        var journal = new Menu("Journal (UI)");
        // Each stop becomes a "Teleport - " element in this fixed order, which Teleports reports
        // digit by digit.
        foreach (string stop in "Apartment Club PillStreet Slums MetroEntrance AfricaBusPlace DesertBusPlace IcelandBusPlace".Split(' '))
        {
            journal.elements.Add(new MenuElement("Teleport - " + stop));
        }
        PlayerMenus.AddMenu(journal);
        // The journal menu is switched on before the controller is made.
        journal.TurnOn();
        return Make<JournalMapController>("JournalMap", m =>
        {
            foreach (string field in "TextPanel MapPanel RoutePanel JournalScrollButtonsContainer ApartmentButton ClubButton PillstreetButton SlumsButton MetroEntranceButton AfricaButton DesertButton IcelandButton".Split(' '))
            {
                // Every panel and stop button field gets its own Animator object by reflection, so
                // visibility and state can be read per field.
                typeof(JournalMapController).GetField(field).SetValue(m, Obj(field, null, typeof(Animator)));
            }
            m.StopAmbienceActionList = ScriptableObject.CreateInstance<ActionListAsset>();
        });
    }

    // Text, map, route and page buttons: shown 1, hidden 0.
    private static string Shows(JournalMapController m)
    {
        return string.Concat(new[] { m.TextPanel, m.MapPanel, m.RoutePanel, m.JournalScrollButtonsContainer }.Select(p => p.activeSelf ? "1" : "0"));
    }

    // The teleport buttons in the menu's order.
    private static string Teleports()
    {
        return string.Concat(PlayerMenus.GetMenuWithName("Journal (UI)").elements.Select(e => e.isVisible ? "1" : "0"));
    }

    private static string Notification()
    {
        // A fresh notification is built on each call, so each reading reflects the platform and
        // language current at that moment.
        return Make<JournalNotificationMapInputKey>("Notification", n =>
        {
            n.gameObject.AddComponent<Text>().text = Note;
            n.gameObject.AddComponent<JournalNotificationPlaystationButtonsTranslations>().translations = new[] { "Triangle", "Triangolo" };
        }).GetComponent<Text>().text;
    }
}
