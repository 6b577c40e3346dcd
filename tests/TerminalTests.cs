/*
 * Exercises the chat and pizza terminals, the dating and BBS canvases and the crack-intro
 * scroller. It runs them against text labels created by name and read back with GameObject.Find.
 * Dialogue text comes from lines registered with Line, some with a group id so they can be
 * translated per language. Timing is checked by advancing Frames to just short of, then just past,
 * each expected delay. Frozen and Typing read the local booleans the terminals hold while they
 * type. Sound action lists are fresh cutscenes, checked by their run counts.
 */
using System.Linq;
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Chat and pizza terminals, dating and BBS canvases, crack-intro scroller.
public class TerminalTests : GameTest
{
    // Lines 0..lines (one past the last shown) and the typing input line.
    private static void Screen(string prefix, string tag, int lines)
    {
        // The loop is inclusive, so a 3-line chat gets TextLine0 to TextLine3. The extra empty
        // slot is what scrolling pulls up into view.
        for (int i = 0; i <= lines; i++)
        {
            Label(prefix + "TextLine" + i).gameObject.tag = tag;
        }
        // The input line gets a Typewriter so keyboard typing can fill it one character at a time.
        Label(prefix + "KeyboardTextInput").gameObject.AddComponent<Typewriter>();
    }

    /// <summary>
    /// Defaults to 13 lines. Each sound list is a new cutscene, so every run count starts at zero.
    /// </summary>
    private static ChatEventListener Chat(int lines = 13)
    {
        Screen("", "ChatTextLine", lines);
        return Make<ChatEventListener>("Chat", c =>
        {
            c.numberOfLines = lines;
            c.StartTypingSFXActionlist = Cutscene();
            c.MessageSentSFXActionlist = Cutscene();
            c.MessageReceivedSFXActionlist = Cutscene();
        });
    }

    /// <summary>
    /// Unlike Chat, no sent-message sound list is assigned here.
    /// </summary>
    private static PizzaCheckoutEventListener Pizza(int lines = 13)
    {
        Screen("Pizza", "PizzaCheckoutTextLine", lines);
        return Make<PizzaCheckoutEventListener>("Pizza", c =>
        {
            c.numberOfLines = lines;
            c.StartTypingSFXActionlist = Cutscene();
            c.MessageReceivedSFXActionlist = Cutscene();
        });
    }

    private static Text Slot(string name) => GameObject.Find(name).GetComponent<Text>();

    private static string At(int i) => Slot("TextLine" + i).text;

    private static string P(int i) => Slot("PizzaTextLine" + i).text;

    private static bool Frozen => LocalVariables.GetBooleanValue(7);

    private static bool Typing => LocalVariables.GetBooleanValue(22);

    [Fact]
    public void IntroTypesItsLinesWithTheRandomOptionWhileFrozen()
    {
        var chat = Chat();
        Line("TerminalIntroRandomIntroDialogueOption8", "Option 8");
        Line("TerminalIntroHaveAniceChat", "Have fun");
        Random.InitState(8); // its first Range(0, 9) is 8
        // Argument 1 picks the online intro with its random option. The screen must still be
        // frozen at 6.5 s and released by 6.7 s.
        chat.SendMessage("TypeIntroMessage", 1);
        Frames(6.5f);
        Assert.True(Frozen);
        Frames(0.2f);
        Assert.False(Frozen);
        Assert.Equal("Option 8", At(1));
        Assert.Equal("Have fun", At(4));
    }

    [Fact]
    public void OfflineIntroAndDisconnectTellThePartnerIsGone()
    {
        var chat = Chat();
        Line("TerminalIntroYourPartnerIsOffline", "Offline");
        Line("TerminalIntroPartnerDisconnected", "Gone");
        chat.SendMessage("TypeIntroMessage", (object)0); // a bare 0 is a SendMessageOptions
        Frames(7f);
        Assert.Equal("Offline", At(3));
        // The disconnect line is written at once and freezes the screen, which is released within
        // 0.15 s.
        chat.SendMessage("TypeDisconnectedMessage");
        Assert.True(Frozen);
        Assert.Equal("Gone", At(5));
        Frames(0.15f);
        Assert.False(Frozen);
    }

    [Fact]
    public void SystemLinePlaysTheReceivedSoundOnlyWhenOneIsSet()
    {
        var chat = Chat();
        // The two-part line fills slots 0 and 1, and the second call continues at slots 2 and 3.
        Line("Greeting", "Hello\nWorld");
        ActionList received = chat.MessageReceivedSFXActionlist;
        // With no list set, the first call plays nothing. The run count of 2 therefore comes from
        // the second call's two parts, and the sent sound is never touched.
        chat.MessageReceivedSFXActionlist = null;
        chat.TypeSystemLine("Greeting");
        Assert.Equal("World", At(1));
        chat.MessageReceivedSFXActionlist = received;
        chat.TypeSystemLine("Greeting");
        Assert.Equal("World", At(3));
        Assert.Equal(2, received.runCount);
        Assert.Equal(0, chat.MessageSentSFXActionlist.runCount);
    }

    [Fact]
    public void NpcLinesArriveAfterTheirTypingTimeWithTheSpeakersName()
    {
        var chat = Chat();
        Line("NpcNameSam", "Sam");
        Line("NPCSamHiThereDialogueLine", "Hi\nthere!");
        chat.SendMessage("TypeNpcLine", (object)0);
        // Typing time works out to 0.11 s per character: "Hi" has 2 characters, so 0.22 s, and
        // "there!" has 6, so 0.66 s.
        Frames(0.2f); // "Hi" waits 0.22 s
        Assert.True(Frozen && At(0) == "");
        Frames(0.75f); // then "there!" 0.66 s
        Assert.Equal("<Sam> Hi", At(0));
        Assert.Equal("<Sam> there!", At(1));
        // NPC lines are coloured yellow, one received sound per part.
        Assert.Equal(Color.yellow, Slot("TextLine1").color);
        Assert.Equal(2, chat.MessageReceivedSFXActionlist.runCount);
        Assert.False(Frozen);
        Line("NpcNameNaty", "Naty");
        // Index 27 switches the speaker to Naty, as npcName later shows.
        chat.npcLines(27);
        // 37 and up keep the last speaker; empty slots are undefined
        Assert.Equal("Npc: undefined line", chat.npcLines(40));
        Assert.Equal("<Naty> ", chat.npcName);
        Assert.Equal("Player: undefined line", chat.playerLines(45));
    }

    [Fact]
    public void KeyboardTypesTheLineThenSendsItAsThePlayer()
    {
        var chat = Chat();
        Line("NpcNameJay", "Jay");
        Line("PlayerSamConv0HiDialogueOption", "Hi");
        chat.SendMessage("KeyboardType", (object)0);
        Frames(0.07f); // one character per 0.05 s
        Assert.Equal("H", Slot("KeyboardTextInput").text);
        Assert.True(Typing && Frozen);
        Assert.Equal(1, chat.StartTypingSFXActionlist.runCount);
        // By 0.27 s both characters are typed. The line then moves into TextLine0 in magenta, the
        // input clears, the sent sound plays once and both flags drop.
        Frames(0.2f);
        Assert.Equal("<Jay> Hi", At(0));
        Assert.Equal(Color.magenta, Slot("TextLine0").color);
        Assert.Equal("", Slot("KeyboardTextInput").text);
        Assert.Equal(1, chat.MessageSentSFXActionlist.runCount);
        Assert.False(Typing || Frozen);
    }

    [Fact]
    public void FullChatScrollsUpAndClearScreenEmptiesItsLines()
    {
        // Three visible lines plus the hidden, empty TextLine3.
        var chat = Chat(3);
        foreach (string s in new[] { "a", "b", "c", "d" })
        {
            // Only "d" is an npc line; the others take the colour for "other", which is gray.
            chat.DisplayLine(s, chat.PickColor(s == "d" ? "npc" : "other"));
        }
        // each write on the last line scrolls, pulling the hidden empty TextLine3 up
        Assert.Equal(new[] { "c", "d", "" }, new[] { At(0), At(1), At(2) });
        Assert.Equal(Color.gray, Slot("TextLine0").color);
        Slot("KeyboardTextInput").text = "typed";
        // ClearScreen empties every line and the input and resets currentLine to 0.
        chat.ClearScreen();
        Assert.Equal(new[] { "", "", "" }, new[] { At(0), At(1), Slot("KeyboardTextInput").text });
        Assert.Equal(0, chat.currentLine);
        Assert.Equal(Color.yellow, Slot("TextLine1").color);
    }

    [Fact]
    public void PizzaThankYouShowsTheTranslatedOrderAndGlobal10sAddress()
    {
        var pizza = Pizza(4);
        Managers();
        // Group id 12 lets this line be translated; language 3 shows "Piza:".
        Line("PizzaTerminal4PizzaChoiceDialogueLine", "Pizza:", 12);
        KickStarter.runtimeLanguages.SetTranslation(12, 3, "Piza:");
        Options.SetLanguage(3);
        Line("PizzaTerminal5DeliveryAddressDialogueLine", "To:");
        Line("PizzaTerminalAddressDowntown", "Downtown");
        Line("PizzaTerminalAddressHome", "Home");
        Line("PizzaTerminal6ADeliveryDroneDialogueLine", "Drone");
        LocalVariables.SetStringValue(19, "Margherita");
        // While global boolean 10 is true the address reads Downtown, and after it is cleared the
        // address reads Home.
        GlobalVariables.SetBooleanValue(10, true);
        pizza.SendMessage("TypeThankYouMessage");
        Frames(9.6f);
        Assert.False(Frozen);
        // 5 lines on 4 scroll up twice; composed lines show as they are
        Assert.Equal(new[] { "Piza: Margherita", "To: Downtown", "Drone", "" }, new[] { P(0), P(1), P(2), P(3) });
        pizza.ClearScreen();
        GlobalVariables.SetBooleanValue(10, false);
        pizza.SendMessage("TypeThankYouMessage");
        Frames(10f);
        Assert.Equal("To: Home", P(1));
    }

    [Fact]
    public void PizzaIntroNpcAndAlreadyPlacedLinesComeInTurn()
    {
        var pizza = Pizza();
        Line("PizzaTerminal1PleaseSelectYourDeliveryDialogueLine", "Select");
        // The intro must still be frozen at 1.9 s and released by 2.1 s, with one received sound
        // per line.
        pizza.SendMessage("TypeIntroMessage", 1);
        Frames(1.9f);
        Assert.True(Frozen);
        Frames(0.2f);
        Assert.False(Frozen);
        Assert.Equal("Select", P(1));
        Assert.Equal(2, pizza.MessageReceivedSFXActionlist.runCount);
        pizza.SendMessage("TypeNpcLine", (object)0);
        Frames(2.9f); // 20 characters at 0.15 s
        Assert.Equal("", P(2));
        Frames(0.2f);
        // A missing NPC line falls back to this 20-character text in yellow, so it appears only
        // after 3.0 s.
        Assert.Equal("No NPC lines defined", P(2));
        Assert.Equal(Color.yellow, Slot("PizzaTextLine2").color);
        Line("PizzaTerminal5DeliveryAddressDialogueLine", "To:");
        LocalVariables.SetStringValue(20, "Dock 9");
        pizza.SendMessage("TypeOrderAlreadyPlacedMessage");
        // The already-placed message must still be frozen at 7 s and released by 7.1 s, ending on
        // PizzaTextLine7.
        Frames(7f);
        Assert.True(Frozen);
        Frames(0.1f);
        Assert.False(Frozen);
        Assert.Equal("To: Dock 9", P(7));
    }

    [Fact]
    public void PizzaKeyboardTypesEachAddressPartAsAPlayerLine()
    {
        var pizza = Pizza();
        // The # splits the address into parts. Each part is typed and shown as its own line with
        // its own start-typing sound, which gives 2 runs here.
        Line("PizzaTerminalAddressDowntown", "Main St#5th");
        pizza.SendMessage("KeyboardType", 1);
        Frames(0.1f);
        Assert.True(Typing && Frozen);
        Frames(1f);
        Assert.Equal(new[] { "Main St", "5th" }, new[] { P(0), P(1) });
        Assert.Equal(2, pizza.StartTypingSFXActionlist.runCount);
        Assert.False(Typing || Frozen);
    }

    [Fact]
    public void DatingMenuAndChatOpenWithTranslatedLabels()
    {
        Line("DatingLogoutDialogueLine", "Log out");
        Line("DatingPrintDialogueLine", "Print");
        // GameObject.Find only sees active objects, so the label asserts also prove that
        // TurnOnDatingMenu and TurnOnChat activated their canvases.
        GameObject canvas = Obj("DatingMenuCanvas");
        GameObject menu = Obj("Chat");
        Label("DatingLogout", "", canvas);
        Label("PrintLabel", "", menu);
        canvas.SetActive(false);
        menu.SetActive(false);
        var handler = Make<ChatCanvasHandler>("ChatCanvas", h =>
        {
            h.DatingMenuCanvas = canvas;
            h.menu = menu;
        });
        handler.TurnOnDatingMenu();
        handler.SendMessage("TurnOnChat");
        Assert.Equal("Log out", Slot("DatingLogout").text);
        Assert.Equal("Print", Slot("PrintLabel").text);
        handler.SendMessage("TurnOffChat");
        handler.TurnOffDatingMenu();
        Assert.False(menu.activeSelf || canvas.activeSelf);
    }

    [Fact]
    public void AvatarShowsItsNumberAndFallsBackToAvatar0()
    {
        var handler = Make<ChatCanvasHandler>("ChatCanvas", h =>
        {
            h.avatar0 = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
            h.avatar15 = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
            h.avatarImage = h.gameObject.AddComponent<Image>();
        });
        // 15 selects avatar15, and 16 is expected to fall back to avatar0.
        handler.SendMessage("SetAvatar", 15);
        Assert.Same(handler.avatar15, handler.avatarImage.sprite);
        handler.SendMessage("SetAvatar", 16);
        Assert.Same(handler.avatar0, handler.avatarImage.sprite);
    }

    [Fact]
    public void ChatCellsAreTallerInLanguage9()
    {
        var spacing = Make<ChatDynamicCellSpacing>("Grid", s => s.gameObject.AddComponent<GridLayoutGroup>());
        Assert.Equal(new Vector2(186.54f, 6.45f), spacing.GetComponent<GridLayoutGroup>().cellSize);
        Options.SetLanguage(9);
        // Deactivating and reactivating the object makes the component size the cells again, this
        // time for language 9.
        spacing.gameObject.SetActive(false);
        spacing.gameObject.SetActive(true);
        Assert.Equal(new Vector2(186.54f, 6.8f), spacing.GetComponent<GridLayoutGroup>().cellSize);
    }

    [Fact]
    public void BbsRowsAreTranslatedByTheirOwnGroup()
    {
        Managers();
        for (int i = 0; i < 6; i++)
        {
            Label("Row" + i + "Text", "-");
            // Each row's line gets its own group id i, so the translation for group 3 changes only
            // row 3.
            Line("BBSTextDialogueOptionRow" + i, "" + i, i);
        }
        KickStarter.runtimeLanguages.SetTranslation(3, 2, "III");
        Options.SetLanguage(2);
        var bbs = Make<BBSCanvasManager>("BBS");
        // TranslateMiddle fills rows 2 to 4 only, leaving the outer rows at "-".
        bbs.TranslateMiddle();
        Assert.Equal("- - 2 III 4 -", Rows());
        bbs.TranslateTop();
        bbs.TranslateBottom();
        Assert.Equal("0 1 2 III 4 5", Rows());
    }

    private static string Rows() => string.Join(" ", Enumerable.Range(0, 6).Select(i => Slot("Row" + i + "Text").text));

    [Fact]
    public void CrackIntroScrollsLeftWhileRunningAndFasterInLanguage9()
    {
        Managers();
        DialogueOption text = Line("CrackIntroText", "GREETINGS", 7);
        KickStarter.runtimeLanguages.SetTranslation(7, 9, "YOKOSO");
        var scroller = Make<TextMeshScroller>("Scroller", s =>
        {
            s.gameObject.AddComponent<Text>();
            s.speed = 30;
            s.japanese_speed = 60;
            s.CrackIntroText = text.gameObject;
        });
        // The first second passes before StartFx and must not move the scroller.
        Frames(1f);
        scroller.StartFx();
        Frames(1f);
        Assert.Equal("GREETINGS", scroller.GetComponent<Text>().text);
        scroller.StopFx();
        Frames(1f);
        // Only the running second moved it: 30 speed for 1 s gives -30.
        Assert.Equal(-30f, scroller.transform.localPosition.x, 3);
        Options.SetLanguage(9);
        scroller.StartFx();
        Frames(1f);
        Assert.Equal("YOKOSO", scroller.GetComponent<Text>().text);
        // Language 9 uses japanese_speed, so one second at 60 takes it from -30 to -90.
        Assert.Equal(-90f, scroller.transform.localPosition.x, 3);
    }
}
