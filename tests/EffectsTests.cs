/*
 * Tests the visual effect components: shadows that copy the player's sprite, clouds that drift and
 * wrap between markers, the ASCII table scroller, rasterbars, bob and checkerboard effects, pixel
 * snapping, followers, text decoration switchers driven by keys, resizers, sorting-order changers
 * and a fade. Each test builds its component with Make and a setup callback, moves time on with
 * Frame or Frames, and checks positions, scales, colours, sorting orders or run counts against
 * values worked out by hand. Shadow creates the player only once, so several shadows in one test
 * share the same player and sprite. Px is one pixel in world units, and single-step movements are
 * checked against it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Shadows, clouds and scrolling effects.
public class EffectsTests : GameTest
{
    /// <summary>
    /// The world size of one screen pixel; clouds and the table scroller move in multiples of it.
    /// </summary>
    private const float Px = PixelTools.PIXEL_SIZE;

    /// <summary>
    /// Every marker made by this overload is named "Marker", so tests keep the returned object
    /// rather than finding it by name.
    /// </summary>
    private static GameObject At(float x, float y = 0, float z = 0) => At("Marker", x, y, z);

    private static Sprite Spr()
    {
        // A 1x1 sprite; tests compare sprites by reference, so any non-null sprite works.
        return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
    }

    private static SpriteRenderer Sr(Component c)
    {
        return c.GetComponent<SpriteRenderer>();
    }

    // Held for a frame, then released: GetKeyUp fires on the second frame.
    private static void Tap(KeyCode key)
    {
        Input.SetKey(key, true);
        Frame();
        Input.SetKey(key, false);
        Frame();
    }

    // Player at (2, 3) with a sprite child; global 75 (player visible) on.
    private static T Shadow<T>() where T : MoveableShadow
    {
        // The player is made only when none exists, so a second Shadow call reuses the first
        // player and its sprite child at child index 0, which AssertFollows reads.
        if (AC.KickStarter.player == null)
        {
            var player = Player(new Vector3(2, 3, 0));
            Obj("Sprite", player.gameObject, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Spr();
            AC.GlobalVariables.SetBooleanValue(75, true);
        }
        return Make<T>("Shadow", s =>
        {
            s.gameObject.AddComponent<SpriteRenderer>();
            s.xDirection = 1;
            s.xMultiplier = 1;
            s.xCompensation = 1;
            s.zCompensation = 2;
            s.zOnXInfluence = 0.5f;
            s.offsetFineTuning = new Vector3(0, 0, 10);
            // yDirection and yCompensation are looked up by name on the concrete type T.
            typeof(T).GetField("yDirection").SetValue(s, 1);
            typeof(T).GetField("yCompensation").SetValue(s, 1f);
        });
    }

    // Player y goes to the shadow's x; player x, less x times xCompensation, plus zCompensation times
    // zOnXInfluence, to its z (2 - 2 + 1); fine-tuning adds 10/10 to z where used.
    private static void AssertFollows(MoveableShadow s, float z)
    {
        Frame();
        Assert.Equal(new Vector3(3, 0, z), s.transform.localPosition);
        Assert.Same(Sr(AC.KickStarter.player.transform.GetChild(0)).sprite, Sr(s).sprite);
    }

    private static T Decorated<T>() where T : MonoBehaviour
    {
        return Make<T>("Label", c =>
        {
            // Both decorations are added, with the shadow disabled, so every switcher test starts
            // with only the outline on.
            c.gameObject.AddComponent<BetterOutline>();
            c.gameObject.AddComponent<ToJShadow>().enabled = false;
        });
    }

    private static ASCIITableScroller Table()
    {
        Managers();
        // The close-up object is named ASCIITableCloseup, which lets the tests find it with
        // GameObject.Find. It holds the canvas and its flip sound, and the scroll-down button
        // starts inactive.
        var closeup = Obj("ASCIITableCloseup", null, typeof(ASCIITableCanvas), typeof(AudioSource));
        var canvas = closeup.GetComponent<ASCIITableCanvas>();
        canvas.flipSound = closeup.GetComponent<AudioSource>();
        canvas.scrollDownButton = Obj("ScrollDown", closeup);
        canvas.scrollDownButton.SetActive(false);
        return Make<ASCIITableScroller>("Table", t =>
        {
            t.gameObject.AddComponent<RectTransform>();
            // imageHeight 2 allows at most two scroll steps down.
            t.imageHeight = 2;
            t.FlipPageActionList = ScriptableObject.CreateInstance<AC.ActionListAsset>();
        });
    }

    private static Rasterbar Bar(System.Action<Rasterbar> setup = null)
    {
        var line = Obj("Line", null, typeof(SpriteRenderer));
        return Make<Rasterbar>("Bar", r =>
        {
            // Three lines, with line i starting on palette colour i and base sort order 5. setup
            // runs inside the Make callback, so its overrides are in place before the bar's first
            // frame.
            r.lineCount = 3;
            r.rasterLine = line;
            r.palette = new[] { Color.red, Color.green, Color.blue };
            r.lineColors = new[] { 0, 1, 2 };
            r.sortOrder = 5;
            setup?.Invoke(r);
        });
    }

    private static Color LineColour(Rasterbar bar, int i)
    {
        return Sr(bar.rasterLines[i].transform).color;
    }

    [Fact]
    public void ApartmentShadowFollowsPlayerAndEasesScale()
    {
        var s = Shadow<MoveableShadow_Apartment>();
        // A speed of 6 at 60 frames a second gives a lerp factor of 0.1 per frame.
        s.shrinkSpeed = s.enlargeSpeed = 6;
        s.enlargedSize = new Vector3(2, 2, 2);
        // z is 2 because this shadow adds the fine-tuning offset.
        AssertFollows(s, 2);
        s.TriggerShrink();
        Frame();
        // Lerp by 6/60 toward 0: 1 -> 0.9, then toward 2: 0.9 -> 1.01
        Assert.Equal(0.9f, s.transform.localScale.x, 4);
        s.TriggerEnlarge();
        Frame();
        Assert.Equal(1.01f, s.transform.localScale.x, 4);
    }

    [Fact]
    public void BackyardShadowFollowsAndTiltsForElevator()
    {
        var s = Shadow<MoveableShadow_Backyard>();
        s.xRotation = 30;
        // 60 degrees a second at 60 frames a second gives 1 degree per frame.
        s.rotationSpeed = 60;
        AssertFollows(s, 2);
        s.transform.eulerAngles = new Vector3(0, 40, 0);
        s.TriggerRotation();
        Frame();
        Assert.Equal(1f, s.transform.eulerAngles.x, 3);
        Frames(1f);
        Assert.Equal(30f, s.transform.eulerAngles.x, 3);
        // The tilt stops at xRotation 30, and the y angle set before the trigger is kept.
        Assert.Equal(40f, s.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void ShadowsFollowOnlyWhilePlayerIsVisible()
    {
        var shadows = new MoveableShadow[] { Shadow<MoveableShadow_Bike>(), Shadow<MoveableShadow_Docks>(),
            Shadow<MoveableShadow_PillStreet>(), Shadow<MoveableShadow_Apartment>(), Shadow<MoveableShadow_Backyard>() };
        AC.GlobalVariables.SetBooleanValue(75, false);
        Frame();
        // With global 75 off, no shadow leaves the origin.
        foreach (var s in shadows) Assert.Equal(Vector3.zero, s.transform.localPosition);
        AC.GlobalVariables.SetBooleanValue(75, true);
        // Bike and PillStreet add no fine-tuning.
        AssertFollows(shadows[0], 1);
        AssertFollows(shadows[1], 2);
        AssertFollows(shadows[2], 1);
    }

    [Fact]
    public void FakeShadowFollowsAndCopiesSprite()
    {
        var guy = At(1, 2);
        // The object is named Guy before the shadows are made.
        guy.name = "Guy";
        guy.AddComponent<SpriteRenderer>().sprite = Spr();
        var car = At(5);
        car.AddComponent<SpriteRenderer>();
        var forGuy = Make<FakeShadow>("Shadow", f => { f.isPlayer = true; f.spriteObject = car; f.shiftOffset = Vector3.down; });
        var forCar = Make<FakeShadow>("CarShadow", f => f.spriteObject = car);
        forGuy.gameObject.AddComponent<SpriteRenderer>();
        forCar.gameObject.AddComponent<SpriteRenderer>();
        Frame();
        // The isPlayer shadow ends at Guy's (1, 2) plus shiftOffset (0, -1) and copies Guy's
        // sprite, even though its spriteObject is the car.
        Assert.Equal(new Vector3(1, 1, 0), forGuy.transform.position);
        Assert.Same(Sr(guy.transform).sprite, Sr(forGuy).sprite);
        // The car's shadow takes the car's position with no offset.
        Assert.Equal(new Vector3(5, 0, 0), forCar.transform.position);
    }

    [Fact]
    public void BackgroundCloudDriftsAndWraps()
    {
        var cloud = Make<BackgroundClouds>("Cloud", c => { c.leftMarker = At(-1); c.rightMarker = At(0); c.delay = 0.5f; });
        cloud.transform.position = new Vector3(-3, 4, 0);
        Frame();
        // A cloud that starts past the left marker is moved to the right marker's x on the first
        // frame, and its y is kept.
        Assert.Equal(new Vector3(0, 4, 0), cloud.transform.position);
        cloud.StartMove();
        Frames(0.55f);
        // After the 0.5 s delay the cloud steps one pixel left.
        Assert.Equal(-Px, cloud.transform.position.x);
        cloud.transform.position = new Vector3(-0.98f, 4, 0);
        Frames(0.5f);
        // One step from -0.98 passes the left marker at -1, so the cloud wraps back to the right
        // marker at x = 0.
        Assert.Equal(new Vector3(0, 4, 0), cloud.transform.position);
    }

    [Fact]
    public void BackgroundCloudStartsFollowerOnce()
    {
        var left = At(-20);
        var right = At(0);
        var follower = Make<BackgroundClouds>("Follower", c => { c.leftMarker = left; c.rightMarker = right; });
        var lead = Make<BackgroundClouds>("Lead", c => { c.leftMarker = left; c.rightMarker = right; c.delay = 0.5f; });
        lead.SlaveCloud = follower.gameObject;
        Frame();
        Assert.InRange(lead.transform.position.x, -15.39f, 0f);
        lead.transform.position = new Vector3(-15.4f, 0, 0);
        lead.StartMove();
        Frames(0.55f);
        // After its first step the lead clears SlaveCloud, so it cannot start the follower a
        // second time.
        Assert.Null(lead.SlaveCloud);
        // Follower (delay 1) steps at +1.5; a second start at +1.0 would step at +2.0 too.
        Frames(1.65f);
        Assert.Equal(-Px, follower.transform.position.x);
    }

    [Fact]
    public void DarkCloudDriftsAndWrapsXOnly()
    {
        var cloud = Make<DarkClouds>("Dark", c => { c.leftMarker = At(-1); c.rightMarker = At(3, -2, 7); c.delay = 0.5f; });
        Frame();
        // On its first frame the cloud is placed between the two markers' x values.
        Assert.InRange(cloud.transform.position.x, -1f, 3f);
        // One pixel left passes the left marker: x wraps, y and z stay.
        cloud.transform.position = new Vector3(-0.98f, 5, 2);
        cloud.StartMove();
        Frames(0.55f);
        // Only x is reset to the right marker's 3; the marker's y of -2 and z of 7 are not copied.
        Assert.Equal(new Vector3(3, 5, 2), cloud.transform.position);
    }

    [Fact]
    public void AsciiTableScrollsClampsAndFlips()
    {
        var table = Table();
        var canvas = GameObject.Find("ASCIITableCloseup").GetComponent<ASCIITableCanvas>();
        table.ScrollDown();
        // One step down moves the table 26.85 pixels up and activates the canvas's scroll-down
        // button.
        Assert.Equal(Px * 26.85f, table.transform.localPosition.y, 4);
        Assert.True(canvas.scrollDownButton.activeSelf);
        // imageHeight 2: a third step down is ignored.
        table.ScrollDown();
        table.ScrollDown();
        Assert.Equal(2 * Px * 26.85f, table.transform.localPosition.y, 4);
        table.RollbackPosition();
        // RollbackPosition returns the table to y = 0.
        Assert.Equal(0f, table.transform.localPosition.y, 4);
        table.Flip();
        Assert.True(canvas.flipSound.isPlaying);
        // Flip plays the canvas's flip sound and runs FlipPageActionList once.
        Assert.Equal(1, table.FlipPageActionList.runCount);
    }

    [Fact]
    public void AsciiTableStickStepsOnlyInDirectMode()
    {
        var table = Table();
        table.waitForNextScrollTime = 0.3f;
        var stick = Pad;
        stick.SetAxis("Move Vertical", -1);
        Frames(0.1f);
        // The stick is ignored while the movement method is not Direct.
        Assert.Equal(0, table.scrolledPixels);
        AC.KickStarter.settingsManager.movementMethod = AC.MovementMethod.Direct;
        Frame();
        Frame();
        // Two frames in Direct mode give the first step.
        Assert.Equal(1, table.scrolledPixels);
        Frames(0.3f);
        // With the stick held, the next step comes after waitForNextScrollTime of 0.3 s.
        Assert.Equal(2, table.scrolledPixels);
        stick.SetAxis("Move Vertical", 0);
        Frame();
        stick.SetAxis("Move Vertical", 1);
        Frame();
        // Releasing the stick and pushing it up steps back one.
        Assert.Equal(1, table.scrolledPixels);
    }

    [Fact]
    public void RasterbarCyclesColoursSwitchesOrderAndLeaves()
    {
        var bar = Bar(r => { r.movement = true; r.wobDelay = 0.5f; r.prioritySwitch = true; r.goAwaySpeed = 60; });
        bar.highPriorityMarker = At(0, 2);
        bar.lowPriorityMarker = At(0, -2);
        bar.goAwayMarker = At(0, 5);
        bar.highPriority = 9;
        Frame();
        Assert.Equal(2 * Px, bar.rasterLines[2].transform.position.y);
        Assert.Equal(Color.red, LineColour(bar, 0));
        Assert.Equal(5, Sr(bar.transform.GetChild(0)).sortingOrder);
        Frames(0.55f);
        // One step on: line 0 takes colour 1, line 2 wraps to colour 0.
        Assert.Equal(Color.green, LineColour(bar, 0));
        Assert.Equal(Color.red, LineColour(bar, 2));
        bar.transform.position = new Vector3(0, -3, 0);
        Frame();
        // Below the low-priority marker at y = -2, the lines take sorting order 0.
        Assert.Equal(0, Sr(bar.transform.GetChild(0)).sortingOrder);
        bar.transform.position = new Vector3(0, 3, 0);
        Frame();
        // Above the high-priority marker at y = 2, the lines take highPriority, 9.
        Assert.Equal(9, Sr(bar.transform.GetChild(0)).sortingOrder);
        bar.Disappear();
        Frames(0.1f);
        // Moving at 60 a second, the bar reaches the go-away marker within 0.1 s and destroys
        // itself. Unity's overloaded == makes a destroyed object compare equal to null.
        Assert.True(bar == null);
    }

    [Fact]
    public void RasterbarSwingsAroundItsStartPlusWobBase()
    {
        var bar = Bar(r => { r.moveOnY = true; r.moveDirection = true; r.height = 2; r.wobBase = 1; r.transform.position = new Vector3(0, 3, 0); });
        Frames(0.5f);
        // The swing is centred on the start y 3 plus wobBase 1, with an amplitude of height 2.
        Assert.Equal(4 + 2 * Mathf.Sin(Time.time), bar.transform.position.y, 4);
    }

    [Fact]
    public void RasterbarFlasherFlashesAfterStart()
    {
        var bar = Bar();
        var flasher = bar.gameObject.AddComponent<RasterbarFlasher>();
        flasher.flashColour = Color.white;
        flasher.fadeSpeed = 0.25f;
        flasher.flashDelay = 0.5f;
        // OnEnable arms a fade whose 8 steps leave the colours alone.
        Frames(0.2f);
        Assert.False(flasher.isFading);
        Assert.Equal(Color.red, LineColour(bar, 0));
        flasher.StartFlashing();
        // Frames of 0.02 s are run until the flash delay has passed and fading has begun, with a
        // limit of 40 frames.
        for (int i = 0; i < 40 && !flasher.isFading; i++) Frame(0.02f);
        Frame(0.02f);
        // One more frame turns the lines to the flash colour.
        Assert.Equal(Color.white, LineColour(bar, 2));
    }

    [Fact]
    public void TricuspoidBobsSitOnCurveRiseLeaveAndStop()
    {
        var mover = Make<TricuspoidBobMover>("Bobs", b => { b.bob = Obj("Bob"); b.bobNumber = 3; b.a = 1; b.xCenter = 2; b.yCenter = 5; b.appearSpeed = 5; });
        // With a single increment of 0.5, the bob's t changes in steps of that size.
        mover.tIncrements = new[] { 0.5f };
        Frame();
        mover.StartFx();
        Frame();
        // t 0, a 1: x = xCenter + 3; y starts at -20, below the resting height 5.
        Assert.Equal(new Vector3(5, -20, 0), mover.transform.GetChild(0).position);
        mover.Appear();
        Frames(0.1f);
        // Rises 5 a frame to rest at 5; leaves upward, then resets to -20.
        Assert.Equal(5f, mover.transform.GetChild(0).position.y);
        mover.Disappear();
        Frames(0.1f);
        Assert.Equal(-20f, mover.transform.GetChild(0).position.y);
        mover.StopFx();
        Frame();
        // StopFx removes every bob it spawned.
        Assert.Equal(0, mover.transform.childCount);
    }

    [Fact]
    public void CheckerBoardRotatesZoomsTintsAndSwings()
    {
        var board = Make<CheckerBoard>("Checker", c => { c.targetLeft = At(1); c.targetRight = At(3, 1); c.snapValue = true; });
        board.gameObject.AddComponent<SpriteRenderer>();
        board.speed = 2;
        board.zoomFactor = 0.4f;
        board.rotateSpeed = 90;
        board.color2 = Color.white;
        Frame(0.25f);
        // speed 2 at t = 0.25 gives a swing of sin(0.5). Between targetLeft (1, 0) and targetRight
        // (3, 1), that puts x at 1 + 2 × swing and y at swing.
        float swing = Mathf.Sin(0.5f);
        // x snaps to the pixel grid, y does not.
        Assert.Equal(PixelTools.SnapValue(1 + swing * 2), board.transform.position.x);
        Assert.Equal(swing, board.transform.position.y, 4);
        // The scale is 1 - zoomFactor + zoomFactor × cos(t), and rotateSpeed 90 × 0.25 s gives
        // 22.5 degrees.
        Assert.Equal(0.6f + 0.4f * Mathf.Cos(0.25f), board.transform.localScale.x, 4);
        Assert.Equal(22.5f, board.transform.eulerAngles.z, 3);
        Assert.Equal(0.25f, Sr(board).color.r, 4);
    }

    [Fact]
    public void PositionSnapperSnapsToPixelGrid()
    {
        var snapper = Make<PositionSnapper>("Drone", p => p.gameObject.AddComponent<Rigidbody2D>());
        snapper.transform.position = new Vector3(0.1f, 0.2f, 3);
        Frame();
        // Each axis is rounded to the pixel grid: 0.1 becomes 0.125 and 0.2 becomes 0.1875. z is
        // left alone.
        Assert.Equal(new Vector3(0.125f, 0.1875f, 3), snapper.transform.position);
    }

    [Fact]
    public void HoleFollowsSpriteWithOffset()
    {
        var hole = Make<HoleFollowSprite>("Hole", h => { h.SpriteToFollow = At(2, 3); h.offset = Vector3.right; });
        Frame();
        // The hole sits at the sprite's (2, 3) plus the offset (1, 0, 0).
        Assert.Equal(new Vector3(3, 3, 0), hole.transform.position);
    }

    [Fact]
    public void HoleDisablerSwitchesOffPolygon()
    {
        var hole = Obj("Hole", null, typeof(PolygonCollider2D), typeof(HoleDisabler));
        // DisableHole is called by name through SendMessage.
        hole.SendMessage("DisableHole");
        Assert.False(hole.GetComponent<PolygonCollider2D>().enabled);
    }

    [Fact]
    public void RotatingLetterWobsAroundItsStart()
    {
        var letter = Make<RotatingLetter>("Letter", r => { r.wobYAmount = 0.5f; r.transform.position = new Vector3(1, 2, 0); });
        Frames(3f);
        // After 3 s the letter's y is its start y 2 plus 0.5 × sin of the current time.
        Assert.Equal(2 + 0.5f * Mathf.Sin(Time.time), letter.transform.position.y, 4);
    }

    [Fact]
    public void RotationResetZeroesOnStartOrWhenCalled()
    {
        var tilted = Quaternion.Euler(0, 0, 30);
        var onStart = Make<RotationReset>("A", r => { r.ResetOnStart = true; r.transform.localRotation = tilted; });
        var kept = Make<RotationReset>("B", r => r.transform.localRotation = tilted);
        Frame();
        Assert.Equal(Quaternion.identity, onStart.transform.localRotation);
        // Without ResetOnStart the tilt survives Start until ResetRotation is called.
        Assert.Equal(tilted, kept.transform.localRotation);
        kept.ResetRotation();
        Assert.Equal(Quaternion.identity, kept.transform.localRotation);
    }

    [Fact]
    public void GradientTintsBottomBlackAndTopWhite()
    {
        var image = Obj("Bar", null, typeof(Image), typeof(Gradient)).GetComponent<Image>();
        image.color = Color.red;
        Frame();
        Assert.NotEmpty(image.drawnVertices);
        // On a red image, the vertices above y = 0 keep red 255 and those below have 0.
        foreach (var v in image.drawnVertices) Assert.Equal(v.position.y > 0 ? 255 : 0, v.color.r);
    }

    [Fact]
    public void TextDecorationOKeyFlips()
    {
        var label = Decorated<TextDecorationSwitcher>();
        Frame();
        Tap(KeyCode.O);
        // One O tap swaps the starting outline for the shadow.
        Assert.True(label.GetComponent<ToJShadow>().enabled && !label.GetComponent<BetterOutline>().enabled);
    }

    [Fact]
    public void HotspotTextDecorationOKeyFlips()
    {
        var label = Decorated<HotSpotsTextDecorationSwitcher>();
        Frame();
        Tap(KeyCode.O);
        Assert.True(label.GetComponent<ToJShadow>().enabled && !label.GetComponent<BetterOutline>().enabled);
    }

    /// <summary>
    /// Each S tap moves one step through the cycle shadow, outline, both off, and then back to
    /// shadow.
    /// </summary>
    [Fact]
    public void SubtitlesSKeyCyclesShadowOutlineThenBothOff()
    {
        var label = Decorated<SubtitlesTextDecorationSwitcher>();
        var shadow = label.GetComponent<ToJShadow>();
        var outline = label.GetComponent<BetterOutline>();
        Frame();
        Tap(KeyCode.S);
        Assert.True(shadow.enabled && !outline.enabled);
        Tap(KeyCode.S);
        Assert.True(!shadow.enabled && outline.enabled);
        Tap(KeyCode.S);
        Assert.True(!shadow.enabled && !outline.enabled);
        Tap(KeyCode.S);
        Assert.True(shadow.enabled && !outline.enabled);
    }

    [Fact]
    public void AutoResizerTracksTextSize()
    {
        var text = Label("Text", "abcd");
        var box = Make<AutoResizer>("Box", a => { a.gameObject.AddComponent<RectTransform>(); a.TextElement = text.gameObject; });
        Frame();
        text.text = "abcdefgh\nx";
        Frame();
        // After one frame the box matches the label's preferred width and height for the new text.
        Assert.Equal(new Vector2(text.preferredWidth, text.preferredHeight), box.GetComponent<RectTransform>().sizeDelta);
    }

    [Fact]
    public void AutoResizerSubtitlesTracksSubtitlesLabel()
    {
        // The label must be named SubtitlesLabel, because the resizer gets no reference to it.
        var text = Label("SubtitlesLabel", "abcd");
        var box = Make<AutoResizerSubtitles>("Box", a => a.gameObject.AddComponent<RectTransform>());
        Frame();
        text.text = "abcdefgh\nx";
        Frame();
        // 8 characters at half of font size 14; two lines of 14.
        Assert.Equal(new Vector2(56, 28), box.GetComponent<RectTransform>().sizeDelta);
    }

    [Fact]
    public void SpritePriorityChangerSetsOrdersPerSprite()
    {
        var a = Obj("A", null, typeof(SpriteRenderer));
        var b = Obj("B", null, typeof(SpriteRenderer));
        // The order arrays line up with spritesList by index; with setHighPriorityOnStart, the
        // first frame applies the high orders.
        var changer = Make<SpritePriorityChanger>("Priority", p => { p.spritesList = new[] { a, b }; p.setHighPriorityOnStart = true; });
        changer.lowPrioritySortOrder = new[] { 1, 2 };
        changer.highPrioritySortOrder = new[] { 10, 20 };
        Frame();
        Assert.Equal(20, Sr(b.transform).sortingOrder);
        // SetLowPriority applies at once, with no frame needed.
        changer.SetLowPriority();
        Assert.Equal(2, Sr(b.transform).sortingOrder);
    }

    [Fact]
    public void ClimbingAnimPriorityChangerSwapsOrder()
    {
        var climb = Make<ClimbingAnimPriorityChanger>("Climb", c => { c.HighPriority = 8; c.LowPriority = -2; });
        climb.gameObject.AddComponent<SpriteRenderer>();
        // Both setters change the sorting order immediately.
        climb.SetHighPriority();
        Assert.Equal(8, Sr(climb).sortingOrder);
        climb.SetLowPriority();
        Assert.Equal(-2, Sr(climb).sortingOrder);
    }

    [Fact]
    public void FadeOutFreezesPlayerAndFadesOnce()
    {
        var text = Label("FadeText", "The end");
        var fade = Make<FadeOut>("Fade", f => { f.gameObject.AddComponent<Image>(); f.fadeOutText = text; });
        var image = fade.GetComponent<Image>();
        var freeze = Resources.Load<AC.ActionListAsset>("ActionLists/ThePlayer/FreezePlayer");
        fade.FadeAway();
        Assert.Equal(1, freeze.runCount);
        Frames(0.5f);
        // Within 0.5 s the image alpha falls to at most 0.06, and the text is disabled.
        Assert.InRange(image.color.a, 0f, 0.06f);
        Assert.False(text.enabled);
        image.color = Color.white;
        fade.FadeAway();
        Frames(0.5f);
        Assert.Equal(2, freeze.runCount);
        // A second FadeAway still runs FreezePlayer, but the image keeps the white colour it was
        // given.
        Assert.Equal(Color.white, image.color);
    }
}
