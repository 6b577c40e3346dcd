/*
 * Exercises the AVR drawing-tool pieces, the speech box and the TV through the GameTest fixture.
 * Each test builds objects with Make and Obj, sets numbered global or local variables, steps time
 * with Frame or Frames, then checks components, variables, the Log and how often ActionLists ran.
 * The variable numbers are the slots the components read and write, so a test breaks if a
 * component moves to another slot. The private helpers at the end build a speech box over named
 * cell sprites and a discoverable painting, count filled cells and read hotspot states as a string
 * of ones and zeros.
 */
using AC;
using UnityEngine;
using Xunit;

// AVR objects, the AVR speech box and the TV.
public class AvrTvTests : GameTest
{
    [Fact]
    public void AnimatorSwitcherFollowsGlobal25()
    {
        var switcher = Make<AVRAnimatorSwitcher>("Face", s => s.gameObject.AddComponent<Animator>());
        switcher.AVRAnimator = new RuntimeAnimatorController();
        switcher.NonAVRAnimator = new RuntimeAnimatorController();
        // With global bool 25 unset the non-AVR controller is chosen; the AVR one is only checked
        // after a second SetAnimator call, so the switch is tested per call, not on the variable
        // change itself.
        switcher.SetAnimator();
        Assert.Same(switcher.NonAVRAnimator, switcher.GetComponent<Animator>().runtimeAnimatorController);
        GlobalVariables.SetBooleanValue(25, true);
        switcher.SetAnimator();
        Assert.Same(switcher.AVRAnimator, switcher.GetComponent<Animator>().runtimeAnimatorController);
    }

    [Fact]
    public void FaceFollowsPlayerLessPaddingWithinMargins()
    {
        Transform guy = Player(new Vector3(5, 0, 0)).transform;
        var face = Make<AVRFaceFollowPlayer>("Face");
        face.leftMargin = 2;
        face.rightMargin = 8;
        face.leftPadding = 1;
        face.transform.position = Vector3.up;
        // With the player at x 5 and leftPadding 1 the face goes to x 4 and keeps its own y of 1.
        // The later steps show the player's x is clamped before the padding comes off: x -1 clamps
        // to leftMargin 2 and gives 1, x 9 clamps to rightMargin 8 and gives 7.
        Frame();
        Assert.Equal(new Vector3(4, 1, 0), face.transform.position);
        guy.position = Vector3.left;
        Frame();
        Assert.Equal(1f, face.transform.position.x);
        guy.position = Vector3.right * 9;
        Frame();
        Assert.Equal(7f, face.transform.position.x);
    }

    [Fact]
    public void InvokerRunsTheControllersCutsceneOrWarns()
    {
        var invoker = Make<AVRSceneControllerInvoker>("Invoker");
        invoker.InvokeSceneAVRController();
        Assert.Contains("Warning: no AVR scene controller found.", Log);
        // The controller is found by this object name; an object without a Cutscene gives a
        // second, different warning, and once one is added a single call runs it exactly once.
        GameObject controller = Obj("AVRSceneController");
        invoker.InvokeSceneAVRController();
        Assert.Contains("Warning: Found no cutscene component", Log);
        controller.AddComponent<AC.Cutscene>();
        invoker.InvokeSceneAVRController();
        Assert.Equal(1, controller.GetComponent<AC.Cutscene>().runCount);
    }

    [Fact]
    public void TvKeypadTurnsDigitsIntoTheChannel()
    {
        var tv = Make<AVRTVController>("TV");
        Frame();
        // Local int 8 counts the digits keyed in and local int 7 holds the channel; ResetDigits
        // clears both, as the 9999 entry and the later 1234 show.
        foreach (int digit in new[] { 9, 9, 9, 9 }) tv.SetDigit(digit);
        tv.ResetDigits();
        Assert.Equal(0, LocalVariables.GetIntegerValue(8));
        foreach (int digit in new[] { 1, 2, 3, 4 }) tv.SetDigit(digit);
        Assert.Equal(4, LocalVariables.GetIntegerValue(8));
        // The four digits become 1234 in keying order, first digit highest.
        tv.SetLazerman3000VChannel();
        Assert.Equal(1234, LocalVariables.GetIntegerValue(7));
        tv.ResetDigits();
        Assert.Equal(0, LocalVariables.GetIntegerValue(7));
    }

    [Fact]
    public void TextboxPrintsLettersClearsWhenFullAndSkips()
    {
        // At the end of printing both local bool 13 and canWrite must be false, so the coroutine
        // clears them when it finishes.
        GlobalVariables.SetBooleanValue(25, true);
        LocalVariables.SetBooleanValue(13, true);
        AVRTextbox box = Textbox();
        ActionList fx = box.FXLettersCutscenes[0];
        Frame();
        box.StartCoroutine("PrintRandomString");
        Frames(0.45f); // two waits, then a letter each 0.1 s
        Assert.StartsWith("AvrLetters_", Cell(0, 0).sprite.name);
        Frames(3f);
        // Each printed letter runs the single FX cutscene once, so runCount is the letter count,
        // and 6 to 18 is one to three full grids.
        Assert.InRange(fx.runCount, 6, 18);
        Assert.Equal(fx.runCount % 6, Filled()); // the 3x2 grid is wiped after each 6 letters
        Assert.False(LocalVariables.GetBooleanValue(13) || box.canWrite);
        // before keeps the first run's count so the skipped run's letters are counted alone; they
        // still run the FX cutscene although no cell is left filled.
        int before = fx.runCount;
        box.StartCoroutine("PrintRandomString");
        box.SkipCutscene();
        Frames(0.2f); // once skipped the rest runs at once, without letters
        Assert.Equal(0, Filled());
        Assert.InRange(fx.runCount - before, 6, 18);
    }

    [Fact]
    public void TextboxMovesOverTalkerOrPlayerUntilStopped()
    {
        GlobalVariables.SetBooleanValue(25, true);
        AVRTextbox box = Textbox();
        box.positionMarkers[0].transform.position = Vector3.right;
        box.positionMarkers[1].transform.position = Vector3.left * 5;
        Frame();
        box.RepositionOverTalker(); // marker by local int 18
        // Local int 18 is never set here and the target is marker 0 at x 1; local bool 22 is true
        // while the box is moving.
        Assert.True(LocalVariables.GetBooleanValue(22));
        Frames(0.3f); // 5 units a second
        // 0.3 s at 5 units a second allows 1.5 units, and the box must end exactly on x 1 with the
        // move and stop cutscenes run once each.
        Assert.Equal(1f, box.transform.position.x, 4);
        Assert.Equal(1, box.FXMoveCutscene.runCount);
        Assert.Equal(1, box.FXMoveStopCutscene.runCount);
        box.StartCoroutine(box.PositionOverPlayer());
        Frames(0.5f); // 0.4 s wait, then 6 units a second
        // Half a second is the 0.4 s wait plus about 0.1 s of travel at 6 units a second, roughly
        // 0.6 units toward lower x from 1, so x lies within 0 to 0.9. InitPosition then stops the
        // move: x holds for another half second and local bool 22 turns false.
        box.InitPosition();
        float x = box.transform.position.x;
        Frames(0.5f);
        Assert.InRange(x, 0f, 0.9f);
        Assert.Equal(x, box.transform.position.x);
        Assert.False(LocalVariables.GetBooleanValue(22));
    }

    [Fact]
    public void AvrObjectPulsesAlphaUpThenDown()
    {
        var avr = Make<AvrObject>("Avr", a => a.gameObject.AddComponent<SpriteRenderer>());
        // Equal min and max fix the loop length at 1 s. The checks fit an alpha starting at 0.25,
        // rising to 0.75 over one loop and falling back: 0.5 half way up at 0.5 s, about 0.625 a
        // quarter of the way down at 1.25 s.
        avr.fadeLoopMin = avr.fadeLoopMax = 1f;
        SpriteRenderer sprite = avr.GetComponent<SpriteRenderer>();
        Frame();
        Assert.Equal(0.25f, sprite.color.a);
        Frames(0.5f);
        Assert.InRange(sprite.color.a, 0.45f, 0.55f);
        Frames(0.75f); // a quarter of the way down
        Assert.InRange(sprite.color.a, 0.58f, 0.67f);
    }

    [Fact]
    public void DiscoverableAppearsThenHidesAfter20Seconds()
    {
        DiscoverableAVRObject painting = Discoverable();
        Animator anim = painting.AVRObjects[0].GetComponent<Animator>();
        painting.StartCoroutine("Appear");
        // Starting Appear runs the pre-cutscene asset at once, before any frame passes.
        Assert.Equal(1, Asset("DiscoverAVRHotspot_PreCutscene").runCount);
        Frames(1f);
        Assert.Null(anim.currentState); // waits while global 270 is set
        GlobalVariables.SetBooleanValue(270, false);
        Frames(0.3f);
        // Once global 270 is off the painting's Animator plays appear, the hotspot is turned off
        // while it shows, and the post-cutscene asset has run once.
        Assert.Equal("appear", anim.currentState);
        Assert.False(painting.GetComponent<Hotspot>().IsOn());
        Assert.Equal(1, Asset("DiscoverAVRHotspot_PostCutscene").runCount);
        GlobalVariables.SetBooleanValue(270, false);
        GlobalVariables.SetBooleanValue(271, true); // keeps the hotspot on
        // 19.5 s keeps the painting just under its 20 s on screen; one more second passes the
        // limit, so it plays disappear and the hotspot comes back on.
        Frames(19.5f);
        Assert.True(painting.isVisible);
        Frames(1f);
        Assert.False(painting.isVisible);
        Assert.Equal("disappear", anim.currentState);
        Assert.True(painting.GetComponent<Hotspot>().IsOn());
        // CutsceneOnDisappear ran once during the timed hide; the count staying at 1 shows a
        // Disappear call on a hidden painting runs nothing.
        painting.Disappear(); // already hidden
        Assert.Equal(1, painting.CutsceneOnDisappear.runCount);
        // The instant calls set the Animator state straight away, with no frame in between.
        painting.AppearInstant();
        Assert.Equal("idle", anim.currentState);
        painting.DisappearInstant();
        Assert.Equal("disappear", anim.currentState);
    }

    [Fact]
    public void ControllerLocksDrawModeAndHidesTagged()
    {
        // The menu is registered under this exact title so the controller can find and lock it.
        var menu = new Menu("DisableDrawMode (UI)");
        PlayerMenus.AddMenu(menu);
        DiscoverableAVRObject shown = Discoverable(), hidden = Discoverable();
        shown.isVisible = true;
        shown.gameObject.tag = hidden.gameObject.tag = "DiscoverableAVRObject";
        GlobalVariables.SetBooleanValue(271, true);
        var controller = Make<DiscoverableAVRObjectController>("Controller");
        controller.AVRObjects = new GameObject[0]; // found by tag
        // After one frame the controller has locked the draw-mode menu, hidden the visible object,
        // cleared global 271 and turned every tagged hotspot off.
        Frame();
        Assert.True(menu.isLocked);
        Assert.False(shown.isVisible || GlobalVariables.GetBooleanValue(271));
        Assert.Equal("00", Hotspots(shown, hidden));
        controller.EnableAll();
        Assert.Equal("11", Hotspots(shown, hidden));
        // Destroying the controller turns the hotspots off again once the frame has run, undoing
        // EnableAll.
        Object.Destroy(controller.gameObject);
        Frame();
        Assert.Equal("00", Hotspots(shown, hidden));
    }

    [Fact]
    public void EpisodePlaysItsDigitsAsClips()
    {
        var episodes = Make<EpisodeSwitcher>("Episodes");
        Frame();
        string clips = "";
        // Local int 7 picks the episode and local bool 10 stays true while clips remain; each
        // PlayNextClip puts the next digit in local int 11. 1234 gives 1, 2, 3, 4 and 0 gives a
        // single 0, so the string is 12340; the cap of 9 characters only ends the loop should bool
        // 10 never clear.
        foreach (int episode in new[] { 1234, 0 })
        {
            LocalVariables.SetIntegerValue(7, episode);
            episodes.PlayEpisode();
            while (LocalVariables.GetBooleanValue(10) && clips.Length < 9)
            {
                episodes.PlayNextClip();
                clips += LocalVariables.GetIntegerValue(11);
            }
        }
        Assert.Equal("12340", clips);
    }

    [Fact]
    public void BrokerSwapsToGlitchMaterialAndBack()
    {
        var broker = Make<OnlineServicesBrokerController>("Broker", b => b.gameObject.AddComponent<SpriteRenderer>());
        broker.StandardMaterial = new Material((Shader)null);
        broker.GlitchMaterial = new Material((Shader)null);
        // The two calls swap the sprite's sharedMaterial, so identity is checked with Assert.Same.
        broker.GlitchOn();
        Assert.Same(broker.GlitchMaterial, broker.GetComponent<SpriteRenderer>().sharedMaterial);
        broker.GlitchOff();
        Assert.Same(broker.StandardMaterial, broker.GetComponent<SpriteRenderer>().sharedMaterial);
    }

    [Fact]
    public void AmigaLoadingTakesThePaletteColour()
    {
        var loading = Make<AmigaLoading>("Loading", l => l.gameObject.AddComponent<SpriteRenderer>());
        loading.loadingColors = new[] { Color.red, Color.blue };
        // SetColor takes an index into loadingColors: 1 is the second entry, blue.
        loading.SetColor(1);
        Assert.Equal(Color.blue, loading.GetComponent<SpriteRenderer>().color);
    }

    // A speech box over a grid of 3 cells by 2 rows.
    private static AVRTextbox Textbox()
    {
        // Cells are named R{row}_C{column}: i / 3 is the row and i % 3 the column, so i 4 gives
        // R1_C1.
        for (int i = 0; i < 6; i++)
        {
            Obj("R" + i / 3 + "_C" + i % 3, null, typeof(SpriteRenderer));
        }
        // rowLength 3 and maxRows 2 match the six cells made above, and a letter prints every 0.1
        // s.
        return Make<AVRTextbox>("Textbox", t =>
        {
            t.rowLength = 3;
            t.maxRows = 2;
            t.lettersDelay = 0.1f;
            t.talkAnimCutscene = Cutscene("Talk").gameObject;
            t.FXLettersCutscenes = new[] { Cutscene("FXLetter") };
            t.FXMoveCutscene = Cutscene("FXMove");
            t.FXMoveStopCutscene = Cutscene("FXMoveStop");
            t.positionMarkers = new[] { Obj("M0"), Obj("M1") };
        });
    }

    /// <summary>
    /// Takes the column first and the row second, the reverse of the name's order.
    /// </summary>
    private static SpriteRenderer Cell(int x, int y) { return GameObject.Find("R" + y + "_C" + x).GetComponent<SpriteRenderer>(); }

    private static int Filled()
    {
        int filled = 0;
        for (int i = 0; i < 6; i++)
        {
            // A cell counts as filled while it holds any sprite; a wiped cell has none.
            filled += Cell(i % 3, i / 3).sprite != null ? 1 : 0;
        }
        return filled;
    }

    private static DiscoverableAVRObject Discoverable()
    {
        return Make<DiscoverableAVRObject>("Painting", d =>
        {
            d.gameObject.AddComponent<Hotspot>();
            d.AVRObjects = new[] { Obj("Paint", null, typeof(Animator)), Obj("Plain") }; // one without animator
            d.CutsceneOnDisappear = Cutscene("OnDisappear");
        });
    }

    private static string Hotspots(params Component[] objects)
    {
        // One character per object in argument order, 1 for a hotspot that is on, so two objects
        // give strings such as 00 or 11.
        return string.Concat(System.Array.ConvertAll(objects, o => o.GetComponent<Hotspot>().IsOn() ? "1" : "0"));
    }

    /// <summary>
    /// Loads a named ActionListAsset from the AVRDrawingTool folder under Resources, whose runCount
    /// the tests read.
    /// </summary>
    private static ActionListAsset Asset(string name) { return Resources.Load<ActionListAsset>("ActionLists/AVRDrawingTool/" + name); }
}
