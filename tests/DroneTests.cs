/*
 * Tests the drone puzzle components through AC's global and local variables: the jumper board, the
 * manual menu, the race controller, the random drone spawners and the cleaning robot. Each
 * component is built with Make and a setup callback, and ActionList fields are often filled by
 * Cutscenes so that each can be checked through its runCount. The variables carry state between
 * components: the board writes the clock setting to global 92, and Race writes that global before
 * the race controller arranges its drones. Most tests set variables before they call the method
 * under test, because the component reads them during that call.
 */
using System.Linq;
using AC;
using UnityEngine;
using Xunit;

// Drones: jumper board, manual, race, random drones, cleaning robot.
public class DroneTests : GameTest
{
    // Every action-list field gets a cutscene of its own.
    private static void Cutscenes(Component c)
    {
        // Reflection with no binding flags sees only public fields, so only public fields of type
        // ActionList or a subclass get a cutscene. Each is named after its field, which lets the
        // runCount assertions tell them apart.
        foreach (var f in c.GetType().GetFields().Where(f => typeof(ActionList).IsAssignableFrom(f.FieldType)))
        {
            f.SetValue(c, Cutscene(f.Name));
        }
    }

    /// <summary>
    /// Local 6 selects the pin or jumper that ToggleSwitch acts on, so it is written before the
    /// call. Pair 0 is a plain pin, pair 8 is the three-state jumper whose A and B are locals 9 and
    /// 10, and pair 6 is not a position.
    /// </summary>
    private static void Toggle(DroneJumpers board, int pair)
    {
        LocalVariables.SetIntegerValue(6, pair);
        board.ToggleSwitch();
    }

    /// <summary>
    /// Integer globals hold counts and settings here; Pin reads a pin's on/off state from a local
    /// boolean with the same id.
    /// </summary>
    private static int Global(int id) => GlobalVariables.GetIntegerValue(id);

    private static bool Pin(int id) => LocalVariables.GetBooleanValue(id);

    // Jumpers carried (global 90) and placed (local 13).
    private static int[] Counts() => new[] { Global(90), LocalVariables.GetIntegerValue(13) };

    /// <summary>
    /// Pins 0, 1, 4 and 5, plus locals 7 and 10, are set before the board exists because
    /// InitSwitches reads them.
    /// </summary>
    [Fact]
    public void JumperLayoutGivesTheClockSetting()
    {
        // 200 MHz: pins 0, 1, 4, 5; first three-state on A (local 7), second on B (local 10).
        foreach (int id in new[] { 0, 1, 4, 5, 7, 10 })
        {
            LocalVariables.SetBooleanValue(id, true);
        }
        var board = Make<DroneJumpers>("Board", Cutscenes);
        board.InitSwitches();
        // The setting is written to both global 92 and local 15.
        Assert.Equal(5, Global(92));
        Assert.Equal(5, LocalVariables.GetIntegerValue(15));
        // Clearing local 10 breaks the layout, and ValidateConfiguration then stores -1 rather
        // than keeping 5.
        LocalVariables.SetBooleanValue(10, false);
        board.ValidateConfiguration();
        Assert.Equal(-1, Global(92));
    }

    [Fact]
    public void PinTakesAndGivesBackAJumper()
    {
        // The player carries exactly one jumper.
        GlobalVariables.SetIntegerValue(90, 1);
        var board = Make<DroneJumpers>("Board", Cutscenes);
        Toggle(board, 0);
        Assert.True(Pin(0));
        // Placing the jumper moves the count from carried to placed: {1, 0} becomes {0, 1}.
        Assert.Equal(new[] { 0, 1 }, Counts());
        // Carrying none, an empty pin refuses.
        Toggle(board, 1);
        Assert.False(Pin(1));
        // Pin 1 is refused because nothing is carried, and the refusal runs noMoreJumpersLeft.
        Assert.Equal(1, board.noMoreJumpersLeft.runCount);
        Toggle(board, 0);
        Assert.False(Pin(0));
        Assert.Equal(new[] { 1, 0 }, Counts());
        // initSwitches ran once for each of the two accepted toggles and not for the refused one.
        Assert.Equal(2, board.initSwitches.runCount);
        // Global 111 locks the board.
        GlobalVariables.SetBooleanValue(111, true);
        Toggle(board, 0);
        Assert.False(Pin(0));
        // While locked, the toggle leaves pin 0 off and runs the overheat warning.
        Assert.Equal(1, board.warnAboutOverheatCutscene.runCount);
    }

    [Fact]
    public void ThreeStateJumperCycles()
    {
        var board = Make<DroneJumpers>("Board", Cutscenes);
        GlobalVariables.SetIntegerValue(90, 1);
        // On A (local 9), on B (local 10), then off.
        foreach (var ab in new[] { (true, false), (false, true), (false, false) })
        {
            // One carried jumper is enough for all three steps, because the A-to-B step moves the
            // jumper that is already placed.
            Toggle(board, 8);
            Assert.Equal(ab, (Pin(9), Pin(10)));
        }
        Assert.Equal(new[] { 1, 0 }, Counts());
        // After the full cycle the jumper is carried again, and each of the three steps ran
        // initSwitches.
        Assert.Equal(3, board.initSwitches.runCount);
        // Id 6 is no position at all.
        Toggle(board, 6);
        // A jumper is still carried here, so the refusal cutscene shows that an unknown pair falls
        // through to the same path as an empty hand.
        Assert.Equal(1, board.noMoreJumpersLeft.runCount);
    }

    private static DroneManualCanvas Manual()
    {
        // The DroneManual menu is registered with its five named elements before the canvas is
        // made, so Visible can read those elements back by name. The canvas gets an Animator for
        // the book, five Sound objects (Played counts indices 1 to 3) and a close ActionListAsset.
        Managers();
        var menu = new Menu("DroneManual");
        menu.elements.AddRange(new[] { "Next Page", "Prev Page", "Left Page Read", "Right Page Read", "Cover Page Read" }.Select(n => new MenuElement(n)));
        PlayerMenus.AddMenu(menu);
        return Make<DroneManualCanvas>("Manual", m =>
        {
            m.droneBook = Obj("DroneBook", null, typeof(Animator));
            m.SoundFX = Enumerable.Range(0, 5).Select(i => Obj("Sfx" + i, null, typeof(Sound))).ToArray();
            m.DroneManualCloseActionList = ScriptableObject.CreateInstance<ActionListAsset>();
        });
    }

    private static bool Visible(string element) => PlayerMenus.GetElementWithName("DroneManual", element).isVisible;

    private static string Page(DroneManualCanvas manual) => manual.droneBook.GetComponent<Animator>().currentState;

    // Play counts of the open, back-to-cover and page-1 sounds.
    private static int[] Played(DroneManualCanvas manual) => new[] { 1, 2, 3 }.Select(i => manual.SoundFX[i].GetComponent<Sound>().playCount).ToArray();

    [Fact]
    public void ManualFlipsPagesAndCloses()
    {
        var manual = Manual();
        Assert.True(Visible("Next Page") && !Visible("Prev Page"));
        Frame();
        // Once the manual has run one frame, player movement is off.
        Assert.False(KickStarter.stateHandler.movementSystemOn);
        manual.NextPage();
        // Global 89 holds the current page, and each flip plays the matching Animator state.
        Assert.Equal(1, Global(89));
        Assert.Equal("page_0_to_1", Page(manual));
        Assert.True(Visible("Next Page") && Visible("Prev Page"));
        manual.PrevPage();
        Assert.True(Page(manual) == "page_1_to_0" && Visible("Cover Page Read"));
        // The open sound, the back-to-cover sound and the page-1 sound each played once.
        Assert.Equal(new[] { 1, 1, 1 }, Played(manual));

        manual.NextPage();
        manual.CloseManual();
        // Closing resets the page global to 0, runs the close list and hides the page elements.
        Assert.Equal(0, Global(89));
        Assert.Equal(1, manual.DroneManualCloseActionList.runCount);
        Assert.False(Visible("Left Page Read") || Visible("Prev Page"));
    }

    [Fact]
    public void ManualStopsAtTheLastPage()
    {
        var manual = Manual();
        manual.NextPage();
        manual.NextPage();
        Assert.Equal("page_1_to_2", Page(manual));
        // Reaching page 2 sets global 110.
        Assert.True(GlobalVariables.GetBooleanValue(110));
        manual.NextPage();
        // A third NextPage on the last page is ignored: the page stays 2 and Next Page is hidden.
        Assert.Equal(2, Global(89));
        Assert.True(!Visible("Next Page") && Visible("Prev Page"));
        manual.PrevPage();
        Assert.Equal("page_2_to_1", Page(manual));
        Assert.True(Visible("Next Page") && Visible("Right Page Read"));
    }

    // Four drones (the player's last) on markers a unit apart; checkpoint at x = -2.
    private static DroneRaceController Race(int setting)
    {
        // The clock setting is written before Make because ArrangeOnStartLine reads it to set the
        // player's speed.
        GlobalVariables.SetIntegerValue(92, setting);
        var race = Make<DroneRaceController>("Race", r =>
        {
            // Only the last drone is named player_drone, which lets PlayerDrone find it with
            // GameObject.Find.
            r.drones = Enumerable.Range(0, 4).Select(i => Obj(i == 3 ? "player_drone" : "drone" + i, null, typeof(RacingDrone), typeof(SpriteRenderer))).ToArray();
            r.startMarkers = Enumerable.Range(0, 4).Select(i => At("Start" + i, 0f, i)).ToArray();
            r.checkpoint1 = At("Checkpoint", -2f, 0f);
            r.CityBg = Obj("City");
            r.SpeedRefresh = r.CitySpeed = 0.1f;
            Cutscenes(r);
        });
        race.ArrangeOnStartLine();
        return race;
    }

    private static RacingDrone PlayerDrone() => GameObject.Find("player_drone").GetComponent<RacingDrone>();

    [Fact]
    public void OverclockWithCoolantWins()
    {
        // Global 91 is the coolant; with it, setting 5 gives the player speed 10 and is copied to
        // global 107.
        GlobalVariables.SetBooleanValue(91, true);
        var race = Race(5);
        Assert.Equal(10, PlayerDrone().speed);
        Assert.Equal(5, Global(107));
        Assert.Equal(race.startMarkers.Select(m => m.transform.position), race.drones.Select(d => d.transform.position));
        // Sorting orders rise with array index, from 3 to 6.
        Assert.Equal(new[] { 3, 4, 5, 6 }, race.drones.Select(d => d.GetComponent<SpriteRenderer>().sortingOrder));
        race.StartScrollCity();
        race.StartRace();
        Frames(1f);
        Assert.True(race.CityBg.transform.position.x > 0f);
        // Within a second the city has scrolled right and the player has passed the checkpoint at
        // x = -2. That runs correctOverclockCutscene and starts no other run.
        Assert.True(PlayerDrone().transform.position.x <= -2f);
        Assert.Equal(1, race.correctOverclockCutscene.runCount);
        Assert.Single(AdvGame.runs);
    }

    [Fact]
    public void InvalidLayoutStaysUnlessEasyMode()
    {
        // -1 is the setting the board stores for an invalid layout.
        var race = Race(-1);
        Vector3 start = PlayerDrone().transform.position;
        race.StartRace();
        Frames(2f);
        // The race refuses to start: willNotStartCutscene runs once and the player drone never
        // moves from its marker.
        Assert.Equal(1, race.willNotStartCutscene.runCount);
        Assert.Equal(start, PlayerDrone().transform.position);
        // Easy mode overclocks any layout.
        GlobalVariables.SetBooleanValue(396, true);
        race.ArrangeOnStartLine();
        Assert.Equal(10, PlayerDrone().speed);
        // Easy mode rewrites both the setting and global 107 to 5.
        Assert.Equal(new[] { 5, 5 }, new[] { Global(92), Global(107) });
    }

    [Fact]
    public void RestartAfterOverheatIsNotOverclocked()
    {
        // No coolant is set, so setting 5 overheats: the cutscene runs and the player's speed
        // drops to 0.
        var race = Race(5);
        race.StartRace();
        Frames(1f);
        Assert.Equal(1, race.overheatingCutscene.runCount);
        Assert.Equal(0, PlayerDrone().speed);

        // The restart, with another setting, on the same component.
        GlobalVariables.SetIntegerValue(92, 0);
        // The checkpoint is set active again before the same controller is arranged once more.
        race.checkpoint1.SetActive(true);
        race.ArrangeOnStartLine();
        // Trailing the fastest rival (at most 8) by 2.
        Assert.InRange(PlayerDrone().speed, 1, 6);
        Frames(2f);
        Assert.Equal(1, race.notOverclockCutscene.runCount);
        // The restart runs notOverclockCutscene, and the overheat count stays at 1.
        Assert.Equal(1, race.overheatingCutscene.runCount);
    }

    private static RandomizedDrone DroneSpawner(params int[] excluded)
    {
        return Make<RandomizedDrone>("RandomDrone", d =>
        {
            d.spriteChild = Obj("Sprite", null, typeof(Animator));
            d.excludedDronesId = excluded;
            Cutscenes(d);
            // Controllers d0 to d18 are set by field name, and each is named after its index so
            // that the drawn id in global 66 can be matched to the assigned animator.
            for (int i = 0; i < 19; i++)
            {
                typeof(RandomizedDrone).GetField("d" + i + "Controller").SetValue(d, new RuntimeAnimatorController { name = "d" + i });
            }
        });
    }

    [Fact]
    public void RandomDroneNeverRepeatsOrExcluded()
    {
        // Only 0 and 18 allowed: a repeat of 18 wraps to 0.
        var spawner = DroneSpawner(Enumerable.Range(1, 17).ToArray());
        int previous = -1;
        for (int i = 0; i < 20; i++)
        {
            // GetRandomDrone is called by name through SendMessage.
            spawner.gameObject.SendMessage("GetRandomDrone");
            int id = Global(66);
            Assert.True(id != previous && (id == 0 || id == 18));
            Assert.Equal("d" + id, spawner.spriteChild.GetComponent<Animator>().runtimeAnimatorController.name);
            // Each draw also writes global 67 in the range 0 to 1 and global 69 in the range 0 to
            // 29.
            Assert.InRange(Global(67), 0, 1);
            Assert.InRange(Global(69), 0, 29);
            previous = id;
        }
        // StartTimerActionList runs once per draw.
        Assert.Equal(20, spawner.StartTimerActionList.runCount);
    }

    [Fact]
    public void NormieChangesLook()
    {
        var normie = Make<NormieRandomizer>("Normie", n => n.animators = new[] { new RuntimeAnimatorController(), new RuntimeAnimatorController() });
        // The Animator is added after Make, and RandomizeNormie writes the chosen controller to
        // it.
        normie.gameObject.AddComponent<Animator>();
        // Two looks, the current one 0 (local 8): the draw must give 1.
        normie.RandomizeNormie();
        Assert.Equal(1, LocalVariables.GetIntegerValue(8));
        Assert.Same(normie.animators[1], normie.GetComponent<Animator>().runtimeAnimatorController);
    }

    // Three markers on floor 0, two on floor 1; the floor changes after two moves.
    private static CleaningRobotController Robot()
    {
        // F0a and both floor 1 markers are made with Obj. F0b and F0c sit at (1, 1) and (0, 1).
        // The limit is two moves per floor.
        var robot = Make<CleaningRobotController>("Robot", r =>
        {
            r.floor0Markers = new[] { Obj("F0a"), At("F0b", 1f, 1f), At("F0c", 0f, 1f) };
            r.floor1Markers = new[] { Obj("F1a"), Obj("F1b") };
            r.maxMovesPerFloor = new[] { 2, 2 };
            r.RobotNextMoveMarker = Obj("NextMove");
            Cutscenes(r);
        });
        // InitToRandomPoint is called by name and places the robot on one of its markers.
        Call(robot, "InitToRandomPoint");
        return robot;
    }

    // Moves counted, move cutscenes, floor-change cutscenes.
    private static int[] Runs(CleaningRobotController r) => new[] { r.currentMoves, r.moveCutscene.runCount, r.moveFromFloor0To1Cutscene.runCount };

    // One move: the robot never stays on its marker.
    private static void Move(CleaningRobotController robot)
    {
        GameObject before = robot.currentMarker;
        Call(robot, "MoveToNextMarker");
        Assert.NotSame(before, robot.currentMarker);
    }

    [Fact]
    public void RobotMovesThenChangesFloor()
    {
        var robot = Robot();
        Assert.Equal(robot.currentMarker.transform.position, robot.transform.position);
        Move(robot);
        Move(robot);
        // Each move also places RobotNextMoveMarker on the chosen marker.
        Assert.Equal(robot.currentMarker.transform.position, robot.RobotNextMoveMarker.transform.position);
        Move(robot);
        // The third move on floor 0 reaches the limit of 2. It runs the floor-change cutscene
        // instead of the move cutscene and resets the move count to 0.
        Assert.Equal(new[] { 0, 2, 1 }, Runs(robot));
        robot.SetCurrentFloor(1);
        Move(robot);
        // Once SetCurrentFloor(1) is called, the next move picks a floor 1 marker and is counted
        // (1), and moveCutscene reaches 3.
        Assert.Contains(robot.currentMarker, robot.floor1Markers);

        // Local 15: the harpoon spins; the move is not counted and the floor-change cutscene runs.
        LocalVariables.SetBooleanValue(15, true);
        Move(robot);
        Assert.True(LocalVariables.GetBooleanValue(16));
        // The harpoon move leaves the move count at 1 and moveCutscene at 3, and it raises the
        // floor-change count to 2.
        Assert.Equal(new[] { 1, 3, 2 }, Runs(robot));
    }
}
