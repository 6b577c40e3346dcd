/*
 * Tests for the Iceland maze scripts: the orbiting circle of code-page letters, the doors the
 * letters walk to, the number riddles, the rune keypad, and three scenery effects. The helpers
 * Circle, Doors and Numbers build the scene objects and variables a test needs, then run a frame
 * so Start-time setup is done before any assertion. Components are driven through their public
 * methods or SendMessage, and most results are read back from local and global variable ids. A
 * test must set those ids before the call that reads them.
 */
using System.Linq;
using AC;
using UnityEngine;
using Xunit;

// Iceland: maze symbols, doors, riddles, rune keypad, scenery.
public class MazeIcelandTests : GameTest
{
    /// <summary>
    /// Builds a player at x = 10 with a sprite for the letters to sort against, and a letter prefab
    /// tagged AvrLetter whose hotspot has one use button for the circle to rewire. It then makes a
    /// circle of `letters` slots with one clicked interaction per slot. Local integer 15 is set to
    /// 65, and tests later find that value as the sprite "codepage_chars_65". One Frame lets Start
    /// run before the circle is returned.
    /// </summary>
    private static MazeCharCircleController Circle(int letters)
    {
        Player(new Vector3(10f, 0f, 0f)).gameObject.AddComponent<SpriteRenderer>();
        var prefab = Obj("Letter", null, typeof(SpriteRenderer), typeof(Hotspot), typeof(PolygonCollider2D), typeof(DynamicOrderingUsingSprite));
        prefab.tag = "AvrLetter";
        prefab.GetComponent<Hotspot>().useButtons.Add(new HotspotButton());
        var letter = prefab.AddComponent<MazeCodePageLetter>();
        letter.ShrinkAmount = 0.25f;
        letter.ShrinkSpeed = 0.01f;
        letter.WalkSpeed = 20f;
        // Radius 1 here is the orbit that the InRange bounds in CirclePlantsSolutionAndOrbits are
        // worked from.
        letter.a = letter.b = letter.Radius = letter.RotateSpeed = 1f;
        var circle = Make<MazeCharCircleController>("Circle", c =>
        {
            c.LettersNumber = letters;
            c.AngleOffset = 1f;
            c.LetterPrefab = prefab;
            c.CorrectInteraction = Make<Interaction>("Correct");
            c.SetClickedSymbolIDInteractions = Enumerable.Range(0, letters).Select(i => Make<Interaction>("Clicked" + i)).ToArray();
        });
        LocalVariables.SetIntegerValue(15, 65);
        Frame();
        return circle;
    }

    /// <summary>
    /// Shorthand for GetComponent on a letter object, so the assertions stay on one line.
    /// </summary>
    private static T Part<T>(GameObject go) where T : Component => go.GetComponent<T>();

    // Only the kept letter stays grown.
    private static void AssertScales(MazeCharCircleController circle, int kept)
    {
        // Compares every letter's x scale as one sequence, so a failure shows all of the scales at
        // once.
        Assert.Equal(circle.Letters.Select((l, i) => i == kept ? 1.25f : 0.25f), circle.Letters.Select(l => l.transform.localScale.x));
    }

    [Fact]
    public void CircleShowsTheSolutionOnceAndNamesEachLetterAfterItsSprite()
    {
        // As many letters as sprites: the shuffle deals the solution to a letter too.
        var circle = Circle(256);
        // Single fails if the solution sprite is dealt to no letter or to two letters, and Same
        // ties that one letter to CorrectSymbolId.
        circle.StartCircle();
        Assert.Same(circle.Letters[circle.CorrectSymbolId], Assert.Single(circle.Letters, l => Part<SpriteRenderer>(l).sprite.name == "codepage_chars_65"));
        Assert.All(circle.Letters, l => Assert.Equal(Part<SpriteRenderer>(l).sprite.name, Part<MazeCodePageLetter>(l).letterSpriteName));
    }

    [Fact]
    public void CirclePlantsSolutionAndOrbits()
    {
        var circle = Circle(6);
        // StartCircle deals the sprites and wires the hotspots. The correct letter's button gets
        // CorrectInteraction and every other letter keeps the clicked interaction of its own slot.
        circle.StartCircle();
        var correct = circle.Letters[circle.CorrectSymbolId];
        Assert.Equal("codepage_chars_65", Part<SpriteRenderer>(correct).sprite.name);
        Assert.Same(circle.CorrectInteraction, Part<Hotspot>(correct).useButtons[0].interaction);
        // The solution in local 15 is copied into global 186 when the circle starts.
        Assert.Equal(65, GlobalVariables.GetIntegerValue(186));
        for (int i = 0; i < 6; i++)
        {
            var letter = circle.Letters[i];
            // Each letter's symbolId equals its slot index, and every hotspot starts switched on.
            Assert.True(Part<MazeCodePageLetter>(letter).symbolId == i && Part<Hotspot>(letter).IsOn());
            if (letter != correct)
            {
                Assert.Same(circle.SetClickedSymbolIDInteractions[i], Part<Hotspot>(letter).useButtons[0].interaction);
                // Named after the sprite it draws, not the unshuffled one.
                Assert.Equal(Part<SpriteRenderer>(letter).sprite.name, Part<MazeCodePageLetter>(letter).letterSpriteName);
            }
        }
        // Half a second lets the letters grow to full size and move off their start points.
        Frames(0.5f);
        foreach (GameObject letter in circle.Letters)
        {
            Vector3 p = letter.transform.position;
            Assert.Equal(1.25f, letter.transform.localScale.x);
            // Pixel-snapped round the player at x = 10; the x offset counts twice.
            Assert.Equal(p.x, PixelTools.SnapValue(p.x));
            // A radius of 1 with the x offset doubled reaches 10 ± 2, so 8 to 12, widened by 0.1
            // for pixel snapping.
            Assert.InRange(p.x, 7.9f, 12.1f);
            // Drawn in front of the player (order 0) when lower, behind when higher.
            Assert.Equal(p.y <= 0f ? 2 : -2, Part<SpriteRenderer>(letter).sortingOrder);
        }
        // Past the radius of 1, which only the doubled x offset reaches.
        Assert.Contains(circle.Letters, l => Mathf.Abs(l.transform.position.x - 10) > 1.1f);
    }

    [Fact]
    public void DisappearKeepsClickedOrCorrect()
    {
        var circle = Circle(4);
        // Both passes reuse one circle. The second relies on StartCircle bringing back the letters
        // that the first Disappear shrank and switched off.
        foreach (bool keepCorrect in new[] { false, true })
        {
            circle.StartCircle();
            Frames(0.5f);
            // The slot after the correct one, wrapping at 4, so it never equals CorrectSymbolId:
            // correct 3 gives clicked 0.
            int clicked = (circle.CorrectSymbolId + 1) % 4;
            // Disappear reads the clicked symbol id from local integer 3.
            LocalVariables.SetIntegerValue(3, clicked);
            // Local 16 keeps the correct symbol, else the clicked one stays.
            LocalVariables.SetBooleanValue(16, keepCorrect);
            circle.Disappear();
            Frames(0.5f);
            AssertScales(circle, keepCorrect ? circle.CorrectSymbolId : clicked);
            // After Disappear no hotspot is on, not even the kept letter's.
            Assert.DoesNotContain(circle.Letters, l => Part<Hotspot>(l).IsOn());
        }
    }

    /// <summary>
    /// Makes three doors with markers at x = 0, 4 and 8 (y = 3) and ids 10, 11 and 12. Door 1 is
    /// deactivated before MazeRandomDoors is created, so the doors it picks from are 0 and 2. The
    /// Frame runs its Start.
    /// </summary>
    private static GameObject[] Doors()
    {
        var doors = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            var marker = At("DoorMarker" + i, i * 4f, 3f);
            doors[i] = Make<MazeDoor>("Door" + i, d => { d.DoorMarker = marker; d.DoorID = 10 + i; }).gameObject;
        }
        doors[1].SetActive(false);
        Make<MazeRandomDoors>("RandomDoors", r => r.Doors = doors);
        Frame();
        return doors;
    }

    [Fact]
    public void SymbolsWalkToPickedDoors()
    {
        var circle = Circle(4);
        var doors = Doors();
        circle.StartCircle();
        int wrong = (circle.CorrectSymbolId + 1) % 4;
        // The wrong symbol goes into local 3 before MoveWrongSymbol reads it.
        LocalVariables.SetIntegerValue(3, wrong);
        circle.MoveCorrectSymbol();
        circle.MoveWrongSymbol();
        // One second is enough for both letters to arrive exactly on their door markers.
        Frames(1f);
        // Door 1 is inactive: the second active door (2) is correct, the first (0) wrong.
        Assert.Equal(new Vector3(8f, 3f, 0f), circle.Letters[circle.CorrectSymbolId].transform.position);
        Assert.Equal(new Vector3(0f, 3f, 0f), circle.Letters[wrong].transform.position);
        // The wrong letter's collider is switched off once it has been sent to its door.
        Assert.False(Part<PolygonCollider2D>(circle.Letters[wrong]).enabled);
        // Local 17 receives the correct door's DoorID: door 2 gives 10 + 2 = 12.
        Assert.Equal(12, LocalVariables.GetIntegerValue(17));

        // ValidateDoor writes global bool 183 on every call: true from the correct door, then
        // false from the wrong one, so the second call overwrites the first.
        doors[2].GetComponent<MazeDoor>().ValidateDoor();
        Assert.True(GlobalVariables.GetBooleanValue(183));
        doors[0].GetComponent<MazeDoor>().ValidateDoor();
        Assert.False(GlobalVariables.GetBooleanValue(183));
    }

    [Fact]
    public void SingleSymbolWalksAndTagsHide()
    {
        var circle = Circle(2);
        // AppearSingle takes its symbol from global 186 (7 here), not from local 15, and uses only
        // the first letter.
        GlobalVariables.SetIntegerValue(186, 7);
        // The markers are found by these exact names. The letter appears at the first and walks to
        // the second, reaching x = 3 within half a second.
        At("Marker2D: SymbolAppear", 1f, 1f);
        At("Marker2D: SymbolDisappear", 3f, 1f);
        circle.AppearSingle();
        var single = circle.Letters[0];
        Assert.Equal("codepage_chars_7", Part<SpriteRenderer>(single).sprite.name);
        Frames(0.5f);
        Assert.Equal(new Vector3(3f, 1f, 0f), single.transform.position);

        // Hiding switches off both the sprite and the hotspot, and showing restores both.
        circle.SetSymbolsInvisible();
        Assert.False(Part<SpriteRenderer>(single).enabled || Part<Hotspot>(single).IsOn());
        circle.SetSymbolsVisible();
        Assert.True(Part<SpriteRenderer>(single).enabled && Part<Hotspot>(single).IsOn());
    }

    // The number words as the scene holds them: "n7" for 7.
    private static MazeRiddleNumbers Numbers()
    {
        // Registers 130 speech lines named "IcelandRandomNumberDialogueOption (n)" with text "n" +
        // n and line id 1000 + n. NumberWordsFollowLanguage relies on id 1007 being the line for
        // 7.
        for (int n = 0; n < 130; n++)
        {
            Line("IcelandRandomNumberDialogueOption (" + n + ")", "n" + n, 1000 + n);
        }
        return Make<MazeRiddleNumbers>("Riddle", r => r.gameObject.AddComponent<MazeRiddleController>());
    }

    /// <summary>
    /// Strips the leading "n" from a stored number word, so "n27" gives 27.
    /// </summary>
    private static int Word(int id) => int.Parse(LocalVariables.GetStringValue(id).Substring(1));

    [Fact]
    public void RiddleStoresSolutionAndWords()
    {
        var riddle = Numbers().gameObject;
        // Level 1 riddle 0 draws words into locals 5 and 6 and stores their sum in local 15, for
        // example 27 + 3 = 30.
        riddle.SendMessage("CalcRiddleLevel1Riddle0");
        Assert.InRange(Word(5), 25, 29);
        Assert.InRange(Word(6), 2, 5);
        Assert.Equal(Word(5) + Word(6), LocalVariables.GetIntegerValue(15));

        // Local bool 21 keeps the riddle as it is.
        LocalVariables.SetBooleanValue(21, true);
        // With bool 21 set, Level 3 riddle 0 does not write its fixed answer 7. Local 15 keeps the
        // earlier sum, which is at least 27 and so never 7.
        riddle.SendMessage("CalcRiddleLevel3Riddle0");
        Assert.NotEqual(7, LocalVariables.GetIntegerValue(15));

        // InitVars resets the ten word slots, locals 5 to 14, to "n0".
        riddle.SendMessage("InitVars");
        Assert.All(Enumerable.Range(5, 10), id => Assert.Equal("n0", LocalVariables.GetStringValue(id)));
    }

    [Fact]
    public void EachRiddleMatchesItsWords()
    {
        var riddle = Numbers().gameObject;
        // Each riddle name is paired with the formula over the words it stores. Every call
        // overwrites the locals, so each check runs straight after its own call.
        var checks = new (string, System.Func<int>)[]
        {
            ("Level1Riddle2", () => 1 + Word(5)),
            ("Level2Riddle0", () => Word(5) + Word(6) + Word(7) + Word(8) - Word(9)),
            ("Level2Riddle1", () => 1 + Word(5) - Word(6) + Word(7)),
            ("Level2Riddle2", () => Word(5) - Word(6)),
            ("Level2Riddle3", () => 1 + Word(5) + Word(6) - Word(7)),
            ("Level3Riddle0", () => 7),
        };
        foreach (var (name, solution) in checks)
        {
            riddle.SendMessage("CalcRiddle" + name);
            Assert.Equal(solution(), LocalVariables.GetIntegerValue(15));
        }
    }

    [Fact]
    public void NumberWordsFollowLanguage()
    {
        Managers();
        var numbers = Numbers();
        // With the default language the line text "n7" comes back with its first letter raised, as
        // "N7".
        Assert.Equal("N7", numbers.GetNumberString(7, true));
        Options.SetLanguage(1);
        KickStarter.runtimeLanguages.SetTranslation(1007, 1, "sjö");
        Assert.Equal("Sjö", numbers.GetNumberString(7, true));
        // 500 has no registered line, so no word comes back.
        Assert.Equal("", numbers.GetNumberString(500));
    }

    [Fact]
    public void RuneKeypadChecksFourKeys()
    {
        var keypad = Make<RuneKeyboardDisplay>("Keypad", k =>
        {
            // Four slot renderers show the keys pressed so far.
            k.slots = Enumerable.Range(0, 4).Select(i => Obj("Slot" + i, null, typeof(SpriteRenderer))).ToArray();
            k.CorrectCombinationCutscene = Cutscene("Correct");
            k.WrongCombinationCutscene = Cutscene("Wrong");
        });
        Frame();
        // Locals 1 to 4 hold the expected code 3, 6, 9, 12.
        for (int i = 1; i <= 4; i++)
        {
            LocalVariables.SetIntegerValue(i, i * 3);
        }
        // A wrong code, then the right one from slot 0 again.
        foreach (int key in new[] { 3, 6, 9, 1, 3, 6, 9, 12 })
        {
            // Each key press reads the pressed key from local 0.
            LocalVariables.SetIntegerValue(0, key);
            keypad.KeyPress();
        }
        // After the correct code the last slot shows the last key pressed, 12.
        Assert.Equal("rune12", Part<SpriteRenderer>(keypad.slots[3]).sprite.name);
        // The first four keys, 3, 6, 9, 1, miss on the last key and run the wrong cutscene once.
        // The next four run the correct one once.
        Assert.Equal(1, keypad.WrongCombinationCutscene.runCount);
        Assert.Equal(1, keypad.CorrectCombinationCutscene.runCount);
        keypad.ResetKeys();
        // ResetKeys puts every slot back on rune 0.
        Assert.Equal("rune0", Part<SpriteRenderer>(keypad.slots[3]).sprite.name);
    }

    [Fact]
    public void NorthernLightRipplesRows()
    {
        var wob = Make<NorthernLightWob>("Aurora", w =>
        {
            // Four rows, each drawn from its own tile sprite.
            w.linesNumber = 4;
            w.wobWidth = 2f;
            w.wobSpeed = 3f;
            w.tilePrefab = Obj("Tile", null, typeof(SpriteRenderer));
        });
        Frames(0.4f);
        for (int i = 0; i < 4; i++)
        {
            Vector3 row = wob.tokens[i].transform.position;
            Assert.Equal("ar_northern_light_" + i, Part<SpriteRenderer>(wob.tokens[i]).sprite.name);
            // Row i sits i pixels below the origin, so row 3 is three pixels down.
            Assert.Equal(-i * PixelTools.PIXEL_SIZE, row.y);
            // Two pixels either side, out of phase row by row.
            Assert.InRange(row.x, -0.125f, 0.125f);
            Assert.NotEqual(row.x, wob.tokens[(i + 1) % 4].transform.position.x);
        }
        // The sprite is cleared so that ShowImage has to assign it again.
        Part<SpriteRenderer>(wob.tokens[3]).sprite = null;
        wob.ShowImage();
        Assert.Equal("ar_northern_light_3", Part<SpriteRenderer>(wob.tokens[3]).sprite.name);
    }

    [Fact]
    public void WaterSplashRandomGaps()
    {
        var animator = Make<RandomWaterSplash>("Splash", s => s.gameObject.AddComponent<Animator>()).GetComponent<Animator>();
        // The list starts at 0 so the first gap is measured from the start of the run.
        var times = new System.Collections.Generic.List<float> { 0f };
        while (Time.time < 20f)
        {
            int before = animator.playedStates.Count;
            Frame();
            if (animator.playedStates.Count > before)
            {
                times.Add(Time.time);
            }
        }
        // Gaps of 0.75 to 2.8 s, give or take a frame.
        Assert.InRange(times.Count, 8, 28);
        Assert.All(times.Zip(times.Skip(1)), t => Assert.InRange(t.Second - t.First, 0.74f, 2.82f));
        // Only the "splash" state is ever played.
        Assert.DoesNotContain(animator.playedStates, s => s != "splash");
    }

    [Fact]
    public void FloatBobsOnlyWhenStill()
    {
        // A Rigidbody2D is added before the float component starts, and the barrel is placed at y
        // = 2.
        var floater = Make<ObjectGravityFloat>("Barrel", f => f.gameObject.AddComponent<Rigidbody2D>());
        floater.transform.position = new Vector3(1f, 2f, 0f);
        var heights = new float[300];
        for (int f = 0; f < 300; f++)
        {
            Frame();
            heights[f] = floater.transform.position.y;
        }
        // At rest the height only ever takes two values: the start height, and one pixel below it.
        Assert.Equal(new[] { 2f - PixelTools.PIXEL_SIZE, 2f }, heights.Distinct().OrderBy(h => h));

        // Moving it every frame stops the bob.
        for (int f = 0; f < 100; f++)
        {
            // Moving the barrel every frame keeps y at exactly 5, with no bob offset added.
            floater.transform.position = new Vector3(f, 5f, 0f);
            Frame();
            Assert.Equal(5f, floater.transform.position.y);
        }
    }
}
