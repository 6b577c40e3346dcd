/*
 * Tests the bike destination menu, bike routes and effects, the bus, boat and player-position
 * restorers, and street, desert and space scenery on the GameTest fixture. Each test builds
 * objects with Make, Obj and At, drives them by direct calls or by SendMessage with a method name,
 * steps time with Frame or Frames, then checks transforms, components, numbered global and local
 * variables and ActionList run counts. Local string 0 holds the chosen destination; global bool 32
 * is set for a PillStreet trip and cleared for the Apartment's. The helpers read these and compare
 * points within a small tolerance.
 */
using AC;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Bike menu and routes, bus, boat and position restorers, street and space extras.
public class BikeTravelTests : GameTest
{
    private static void Near(Vector3 expected, Vector3 actual)
    {
        // Passes when the points lie within 0.001 units of each other, 1e-6 being that distance
        // squared; the failure message shows the actual point.
        Assert.True((expected - actual).sqrMagnitude < 1e-6f, "" + actual);
    }

    private static string Destination => LocalVariables.GetStringValue(0);

    private static bool Global(int id) => GlobalVariables.GetBooleanValue(id);

    private static BikeMenuHandler BikeMenu(bool slumsUnlocked, string location = "Bike")
    {
        // Global bool 38 unlocks the Slums and global string 39 is the location distances are
        // measured from. Each destination gets two label lines, its name and its description,
        // which the tests then expect in the slot texts.
        GlobalVariables.SetBooleanValue(38, slumsUnlocked);
        GlobalVariables.SetStringValue(39, location);
        foreach (string n in new[] { "Slums", "Apartment", "PillStreet" })
        {
            Line("Label_" + n + "0", n);
            Line("Label_" + n + "1", n + " info");
        }
        Label("TextDestination");
        return Make<BikeMenuHandler>("BikeMenu", m =>
        {
            m.buttonSlot0 = Obj("Slot0", null, typeof(Animator));
            m.buttonSlot1 = Obj("Slot1", null, typeof(Animator));
            m.buttonUp = Obj("Up", null, typeof(CanvasGroup), typeof(Button)).GetComponent<Button>();
            m.buttonDown = Obj("Down", null, typeof(CanvasGroup), typeof(Button)).GetComponent<Button>();
            m.textDestination0 = Label("T0");
            m.textDistance0 = Label("T1");
            m.textDescription0 = Label("T2");
            m.textDestination1 = Label("T3");
            m.textDistance1 = Label("T4");
            m.textDescription1 = Label("T5");
            m.GoToDestinationActionList = Cutscene("Go");
        });
    }

    // Slot 0's place and distance, then slot 1's.
    private static string[] Shown(BikeMenuHandler m)
    {
        return new[] { m.textDestination0.text, m.textDistance0.text, m.textDestination1.text, m.textDistance1.text };
    }

    [Fact]
    public void BikeMenuStartsOnSlumsAndApartmentWithDistances()
    {
        var menu = BikeMenu(true, "PillStreet");
        Frame();
        // From PillStreet the Slums are 3.3km and the Apartment 5.4km; with the Slums unlocked the
        // list runs Slums, Apartment, PillStreet and the first two fill the slots.
        Assert.Equal(new[] { "Slums", "3.3km", "Apartment", "5.4km" }, Shown(menu));
        Assert.Equal("Apartment info", menu.textDescription1.text);
        // Each slot button gets the Animator controller of its destination, checked here by name;
        // the up button is fully shown because a third entry lies further on.
        Assert.Equal("SlumsAnimatorController", menu.buttonSlot0.GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.Equal(1f, menu.buttonUp.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void BikeMenuScrollStopsAtBothEndsAndGoSendsTheSlot()
    {
        var menu = BikeMenu(true);
        Frame();
        // Three entries fit two slots, so only the first ScrollUp moves and the second is stopped
        // at the end, leaving Apartment and PillStreet, 0.2km and 5.4km from Bike.
        menu.ScrollUp();
        menu.ScrollUp();
        Assert.Equal(new[] { "Apartment", "0.2km", "PillStreet", "5.4km" }, Shown(menu));
        // The Apartment slot writes Bike as the destination with global 32 cleared; PillStreet
        // writes itself and sets it.
        menu.GoToDestination0();
        Assert.Equal("Bike", Destination);
        Assert.False(Global(32));
        menu.GoToDestination1();
        Assert.Equal("PillStreet", Destination);
        Assert.True(Global(32));
        // Two ScrollDowns return to the start, the second stopped there; from Bike the Slums are
        // 8.7km.
        menu.ScrollDown();
        menu.ScrollDown();
        Assert.Equal(new[] { "Slums", "8.7km", "Apartment", "0.2km" }, Shown(menu));
        menu.GoToDestination0();
        Assert.Equal("Slums", Destination);
        menu.GoToDestination1();
        Assert.Equal("Bike", Destination);
        // Every Go call runs the trip ActionList once, four calls in all.
        Assert.Equal(4, menu.GoToDestinationActionList.runCount);
    }

    [Fact]
    public void LockedSlumsHideScrollingAndElsewhereHasNoDistance()
    {
        // Without the Slums only Apartment and PillStreet remain, both in view, so the down button
        // is hidden with alpha 0; Desert has no distances, so the distance texts are empty.
        var menu = BikeMenu(false, "Desert");
        Frame();
        Assert.Equal(new[] { "Apartment", "", "PillStreet", "" }, Shown(menu));
        Assert.Equal(0f, menu.buttonDown.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void MouseWheelClicksUpOrDownWhileGlobal38IsOn()
    {
        int up = 0, down = 0;
        Make<BikeMenuScrollWheelScroller>("Wheel", s =>
        {
            s.UpButton = Button("Up", () => up++).gameObject;
            s.DownButton = Button("Down", () => down++).gameObject;
        });
        // A positive wheel value presses Up and a negative one Down, but only while global bool 38
        // is on: the first frame, with 38 off, must press nothing.
        Input.SetAxis("Mouse ScrollWheel", 0.1f);
        Frame();
        Assert.Equal(0, up);
        GlobalVariables.SetBooleanValue(38, true);
        // This frame still reads the 0.1 set earlier, so Up is pressed once before the wheel turns
        // negative.
        Frame();
        Input.SetAxis("Mouse ScrollWheel", -0.1f);
        Frame();
        Assert.True(up == 1 && down == 1);
    }

    [Fact]
    public void ConsoleOverrideLogsTheSelectedButton()
    {
        // After each frame the override's log line is the selected object's name, or NULL while
        // the EventSystem has none selected.
        var events = Events();
        Make<BikeMenuConsoleButtonOverride>("Override");
        Frame();
        Assert.Equal("NULL", Log[Log.Count - 1]);
        events.SetSelectedGameObject(Obj("GoButton"));
        Frame();
        Assert.Equal("GoButton", Log[Log.Count - 1]);
    }

    [Fact]
    public void BikePriorityMessagesSetTheSortingOrder()
    {
        var bike = Make<BikePriorityEnabler>("Bike", b =>
        {
            b.HighPriorityOrder = 20;
            b.LowPriorityOrder = -3;
        });
        // The renderer is added only after Make and the messages still reach it; they copy the
        // configured orders, 20 and -3.
        var sprite = bike.gameObject.AddComponent<SpriteRenderer>();
        bike.SendMessage("SetHighPriority");
        Assert.Equal(20, sprite.sortingOrder);
        bike.SendMessage("SetLowPriority");
        Assert.Equal(-3, sprite.sortingOrder);
    }

    [Fact]
    public void BikeSlowsDownAndRestoresItsAnimation()
    {
        var animator = Obj("BikeSprite", null, typeof(Animator)).GetComponent<Animator>();
        var bike = Make<BikeSlowdown>("Bike", b => b.BikeAnimator = animator);
        // SlowDown sets the bike Animator's speed to 0.4 and RestoreSpeed puts it back to 1.
        bike.SendMessage("SlowDown");
        Assert.Equal(0.4f, animator.speed);
        bike.SendMessage("RestoreSpeed");
        Assert.Equal(1f, animator.speed);
    }

    [Fact]
    public void RoutesWriteTheDestinationThenRunTheTrip()
    {
        var route = Make<RouteHandler>("Route", r => r.GoToDestinationActionList = Cutscene("Trip"));
        // Each Goto message writes its destination and runs the trip once, so three messages give
        // three runs.
        route.SendMessage("GotoSlums");
        Assert.Equal("Slums", Destination);
        route.SendMessage("GotoApartment");
        Assert.Equal("Bike", Destination);
        Assert.False(Global(32));
        route.SendMessage("GotoPillStreet");
        Assert.Equal("PillStreet", Destination);
        Assert.True(Global(32));
        Assert.Equal(3, route.GoToDestinationActionList.runCount);
    }

    [Fact]
    public void BoatReturnsToThePlayersSavedSpot()
    {
        GameObject player = At("Player", 3, -2);
        var boat = Make<BoatSavePosition>("Boat", b => b.ThePlayer = player);
        boat.transform.position = new Vector3(9, 9, 9);
        // SavePosition records the player's position, not the boat's own (9, 9, 9), so once the
        // player has moved, RestorePosition puts the boat on the player's old spot at (3, -2, 0).
        boat.SendMessage("SavePosition");
        player.transform.position = Vector3.zero;
        boat.SendMessage("RestorePosition");
        Assert.Equal(new Vector3(3, -2, 0), boat.transform.position);
    }

    private static void Cameras(string attachedName)
    {
        // Makes a MainCamera whose attachedCamera is a GameCamera2D of the given name and sets it
        // as KickStarter.mainCamera; the restorer stores that camera's name.
        KickStarter.mainCamera = Make<MainCamera>("MainCamera", c => c.attachedCamera = Make<GameCamera2D>(attachedName));
    }

    [Fact]
    public void SavedPositionIsRestoredOnlyInTheSavedScene()
    {
        SceneManager.LoadScene("Street");
        Player(new Vector3(4, 2, 0));
        Cameras("StreetCam");
        var saver = Make<RememberPlayerPosition>("Saver");
        // Saving sets global bool 74 and stores the attached camera's name in global string 302;
        // after a frame the saver is gone, which Unity's overloaded == reports as null.
        saver.SavePlayerPosition();
        Frame();
        Assert.True(saver == null && Global(74));
        Assert.Equal("StreetCam", GlobalVariables.GetStringValue(302));
        // Shop comes first to show the saved spot is used only in Street and survives the attempt
        // elsewhere: the Shop player stays at the origin, the Street one moves to (4, 2, 0).
        foreach (string scene in new[] { "Shop", "Street" })
        {
            SceneManager.LoadScene(scene);
            AC.Player player = Player();
            Make<RememberPlayerPosition>("Restorer").TeleportPlayerToMarker();
            Assert.Equal(scene == "Street" ? new Vector3(4, 2, 0) : Vector3.zero, player.transform.position);
        }
    }

    [Fact]
    public void RestoreWaitsForGameplayThenFadesInOnTheSavedCamera()
    {
        // Global bool 74 says a position is waiting, global string 302 names the camera to return
        // to and global string 262 the scene it was saved in.
        Managers();
        Cameras("OtherCam");
        Make<GameCamera2D>("ShopCam").transform.position = new Vector3(7, 1, 0);
        GlobalVariables.SetBooleanValue(74, true);
        GlobalVariables.SetStringValue(302, "ShopCam");
        GlobalVariables.SetStringValue(262, "Elsewhere");
        var restorer = Make<RememberPlayerPosition>("Restorer");
        restorer.AllowOnStartActionsWhenGamePlayIsRestored();
        Assert.True(Global(74)); // not this scene: nothing started
        GlobalVariables.SetStringValue(262, SceneManager.GetActiveScene().name);
        // With the right scene but a cutscene running, the restore waits: 74 is still set after
        // 0.2 s.
        KickStarter.stateHandler.gameState = GameState.Cutscene;
        restorer.AllowOnStartActionsWhenGamePlayIsRestored();
        Frames(0.2f);
        Assert.True(Global(74));
        KickStarter.stateHandler.gameState = GameState.Normal;
        // Once the state is Normal one frame finishes the restore: 74 and 262 are cleared, the
        // main camera jumps to ShopCam's (7, 1, 0), the CameraFadeIn asset runs once and the
        // restorer is gone.
        Frame();
        Assert.False(Global(74));
        Assert.Equal("", GlobalVariables.GetStringValue(262));
        Assert.Equal(new Vector3(7, 1, 0), KickStarter.mainCamera.transform.position);
        Assert.Equal(1, Resources.Load<ActionListAsset>("PlayerPositionRestorer/CameraFadeIn").runCount);
        Assert.True(restorer == null);
    }

    [Fact]
    public void BusLocationIsCopiedToThePreviousLocation()
    {
        GlobalVariables.SetStringValue(154, "Docks");
        Make<StorePreviousBusLocation>("Bus").SendMessage("StoreLocation");
        // Changing global string 154 after StoreLocation leaves 178 at Docks, so the message
        // copies the value once rather than linking the two.
        GlobalVariables.SetStringValue(154, "Slums");
        Assert.Equal("Docks", GlobalVariables.GetStringValue(178));
    }

    [Fact]
    public void BusExitIsAHotspotForKeyboardOrControllerElseRunsTheExit()
    {
        Managers();
        KickStarter.settingsManager.inputMethod = InputMethod.KeyboardOrController;
        KickStarter.mainCamera = Make<MainCamera>("MainCamera", c => c.gameObject.AddComponent<Camera>());
        var exit = Make<BusExitHotspotSelector>("BusExit", b =>
        {
            // With Bus at x 1 as the hotspot's parent, its local x of -1 puts it at the world
            // origin.
            b.BusHotspot = Make<Hotspot>("BusHotspot", h => h.transform.localPosition = Vector3.left, At("Bus", 1, 0));
            b.ExitCutscene = Make<Interaction>("Exit");
            b.Trigger = Obj("Trigger");
        });
        // With keyboard or controller input the first frame turns the hotspot on and activates
        // Trigger; TriggerHotspot then selects it, shows its interaction menus and moves the
        // simulated cursor onto it instead of running the exit.
        Frame();
        Assert.True(exit.BusHotspot.IsOn() && exit.Trigger.activeSelf);
        exit.TriggerHotspot();
        Assert.True(exit.BusHotspot.isSelected && exit.BusHotspot.interactionMenusShown);
        // the hotspot at the world origin is mid-screen (1920 x 1080)
        Assert.Equal(new Vector2(960, 540), KickStarter.playerInput.simulatedCursorPosition);
        Assert.Equal(0, exit.ExitCutscene.runCount);
        KickStarter.settingsManager.inputMethod = InputMethod.MouseAndKeyboard;
        // After switching to mouse and keyboard one frame turns the hotspot off and deactivates
        // Trigger, and TriggerHotspot runs ExitCutscene directly.
        Frame();
        Assert.False(exit.BusHotspot.IsOn() || exit.Trigger.activeSelf);
        exit.TriggerHotspot();
        Assert.Equal(1, exit.ExitCutscene.runCount);
    }

    private static FlyingCarController CarPool()
    {
        // A pool of two Animator controllers, so at most two cars can hold one at a time.
        return Make<FlyingCarController>("Cars", c => c.animators = new[] { new RuntimeAnimatorController(), new RuntimeAnimatorController() });
    }

    // Between x -2 and 2, y 1 to 3; starts at once and steps every frame.
    private static FlyingCar Car(FlyingCarController pool)
    {
        return Make<FlyingCar>("Car", c =>
        {
            c.gameObject.AddComponent<Animator>();
            c.leftMarker = At("Left", -2, 1);
            c.rightMarker = At("Right", 2, 3);
            c.carsController = pool;
            c.initialDelay = 0;
            c.movementDelay = 0;
            c.waitForMoveDelay = 1000;
        });
    }

    [Fact]
    public void CarPoolHandsOutOnlyFreeAnimators()
    {
        var pool = CarPool();
        Frame();
        // A given index counts as busy, so a second call gets the other one; ReleaseAnimator frees
        // first and the next call hands it out again.
        int first = pool.GetAnimatorIndex();
        Assert.NotEqual(first, pool.GetAnimatorIndex());
        pool.ReleaseAnimator(first);
        Assert.Equal(first, pool.GetAnimatorIndex());
    }

    [Fact]
    public void FlyingCarsTakeTurnsUnderTheLimitAndRespawn()
    {
        // Local int 6 caps moving cars at 1 and local int 7 counts those moving, so of the two
        // cars only one takes an animator and leaves its marker.
        LocalVariables.SetIntegerValue(6, 1);
        var pool = CarPool();
        var first = Car(pool);
        var second = Car(pool);
        Frames(0.2f);
        Assert.Equal(1, LocalVariables.GetIntegerValue(7));
        Assert.Single(pool.AnimatorBusy, busy => busy);
        // only the car with the slot has left its marker
        var moving = Mathf.Abs(first.transform.position.x) < 2 ? first : second;
        var waiting = moving == first ? second : first;
        Assert.Equal(2f, Mathf.Abs(waiting.transform.position.x));
        // A car heading left has y rotation 0 and one heading right 180.
        Assert.Equal(moving.isMovingLeft ? 0f : 180f, moving.transform.eulerAngles.y, 3);
        Assert.Contains(moving.GetComponent<Animator>().runtimeAnimatorController, pool.animators);
        // Putting the moving car on the marker at its far end finishes the trip: after a frame it
        // has stopped, freed its animator slot and stays at x 2 or -2.
        moving.transform.position = new Vector3(moving.isMovingLeft ? -2 : 2, 2, 0);
        Frame();
        Assert.False(moving.canMove || pool.AnimatorBusy[moving.animatorID]);
        Assert.Equal(2f, Mathf.Abs(moving.transform.position.x));
        // Within 0.2 s the waiting car takes the freed slot and leaves its marker, keeping the
        // count at 1.
        Frames(0.2f);
        Assert.True(Mathf.Abs(waiting.transform.position.x) < 2);
        Assert.Equal(1, LocalVariables.GetIntegerValue(7));
    }

    [Fact]
    public void PasserByNeverRepeatsALookAndGetsItsMarkerAndTalk()
    {
        var walker = Make<PeopleWalker>("Walker", w =>
        {
            w.p0Controller = new RuntimeAnimatorController();
            w.p1Controller = new RuntimeAnimatorController();
            w.p2Controller = new RuntimeAnimatorController();
            w.p3Controller = new RuntimeAnimatorController();
            w.spriteChild = Obj("Sprite", null, typeof(Animator));
            w.landingMarker = Obj("Landing");
            w.conversations = new[] { Cutscene(), Cutscene(), Cutscene(), Cutscene() };
            w.footstepSoundsCutscenes = new[] { Cutscene(), Cutscene(), Cutscene(), Cutscene() };
        });
        walker.transform.localPosition = new Vector3(10, 20, 0);
        int id = -1;
        // id starts at -1, which no pick can be, so each of the 30 picks is compared with the one
        // before: local int 7 must never repeat back to back.
        for (int i = 0; i < 30; i++)
        {
            walker.SendMessage("GetRandomPerson");
            Assert.NotEqual(id, LocalVariables.GetIntegerValue(7));
            id = LocalVariables.GetIntegerValue(7);
        }
        walker.SendMessage("PlaceMarker");
        walker.SendMessage("StartConversation");
        // The last picked id chooses the sprite's Animator controller, its footstep cutscene, run
        // between 1 and 30 times over the picks, and its conversation, run once by
        // StartConversation.
        var looks = new[] { walker.p0Controller, walker.p1Controller, walker.p2Controller, walker.p3Controller };
        Assert.Same(looks[id], walker.spriteChild.GetComponent<Animator>().runtimeAnimatorController);
        Assert.InRange(walker.footstepSoundsCutscenes[id].runCount, 1, 30);
        Assert.Equal(1, walker.conversations[id].runCount);
        // 5 to the chosen side (local bool 6 is left) and 5 below
        float side = LocalVariables.GetBooleanValue(6) ? -5 : 5;
        // From the walker at (10, 20), 5 aside and 5 below gives x 5 or 15 and y 15.
        Assert.Equal(new Vector3(10 + side, 15, 0), walker.landingMarker.transform.localPosition);
    }

    [Fact]
    public void PedestrianKeepsOneOfItsTwoCollidersOn()
    {
        var walker = Make<PedestrianPolygonCollider>("Pedestrian");
        var box = walker.gameObject.AddComponent<BoxCollider2D>();
        var polygon = walker.gameObject.AddComponent<PolygonCollider2D>();
        Frame();
        // Each call enables one collider and disables the other, so exactly one is on after
        // either.
        walker.EnableBoxCollider2D();
        Assert.True(box.enabled && !polygon.enabled);
        walker.EnablePolygonCollider2D();
        Assert.True(polygon.enabled && !box.enabled);
    }

    [Fact]
    public void ShipDriftsUpLeftAndShrinksInWholePixelsFaster()
    {
        var ship = Make<SpaceShipDrift>("Ship", s =>
        {
            s.gameObject.AddComponent<Rigidbody2D>();
            // A 32 by 12 pixel sprite, so the scale is whole pixels left over these sizes.
            s.gameObject.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(32, 12), new Rect(0, 0, 32, 12), Vector2.zero);
            s.gameObject.AddComponent<PixelShrinkSprite>();
            s.EffectSpeed = 1;
            s.ShrinkAmount = 4.5f;
            s.shrinkSpeedIncrement = 2;
            s.XSpeed = 2;
            s.YSpeed = 1;
        });
        ship.StartDrift();
        Frames(0.8f); // one 0.75 s period: 2 px left, 1 px up, 4.5 px counted as 4
        // 2 px left is -0.125 and 1 px up 0.0625, so a pixel is 0.0625 units here; 4 whole pixels
        // come off both width and height, giving 28/32 and 8/12.
        Near(new Vector3(-0.125f, 0.0625f, 0), ship.transform.position);
        Assert.Equal(new Vector3(28 / 32f, 8 / 12f, 1), ship.transform.localScale);
        Frames(0.75f); // the step has doubled: 13.5 px, no height left
        // The drift moves only another 2 px and 1 px, to -0.25 and 0.125, as shrinkSpeedIncrement
        // speeds the shrink, not the drift. 13 whole pixels off 32 leave 19/32, and 12 less 13 is
        // held at 0.
        Near(new Vector3(-0.25f, 0.125f, 0), ship.transform.position);
        Assert.Equal(new Vector3(19 / 32f, 0, 1), ship.transform.localScale);
    }

    [Fact]
    public void SmugglerWalksInRightOfCentreElseAppearsAtOnce()
    {
        Obj("SmugglerMarker");
        GameObject player = At("The Player (Nathan)", 0, -1); // viewport x 0.5, 0.05 past 0.45
        GameObject main = Obj("Main Camera", null, typeof(Camera));
        main.tag = "MainCamera";
        main.transform.position = new Vector3(0, 0, -10);
        var smuggler = Make<Smuggler>("Smuggler", s =>
        {
            s.smugglerCamera = Obj("SmugglerCamera", null, typeof(Camera));
            s.walkCutscene = ScriptableObject.CreateInstance<ActionListAsset>();
            s.currentXOffset = 0.25f;
        });
        // With the player past 0.45 of the view the walk cutscene runs once and SmugglerMarker is
        // placed at x -0.8 on the player's y of -1.
        smuggler.SendMessage("SetPosition");
        Near(new Vector3(-0.8f, -1, 0), GameObject.Find("SmugglerMarker").transform.position);
        Assert.Equal(1, smuggler.walkCutscene.runCount);
        // With global bool 101 set and the player moved left of the threshold, the smuggler
        // appears at once: the walk count stays 1, global 115 is set and 101 cleared.
        GlobalVariables.SetBooleanValue(101, true);
        player.transform.position = new Vector3(-5, 0, 0);
        // The expected point fits a main camera of orthographic size 5 at 16:9: the view is 10
        // high and 160/9 wide, so a quarter across from the left edge is -80/9 + 40/9 = -40/9, the
        // bottom is y -5, and 500 in front of the camera's z of -10 is 490.
        smuggler.SendMessage("SetPosition");
        Assert.Equal(1, smuggler.walkCutscene.runCount);
        Assert.True(Global(115) && !Global(101));
        // a quarter across the 16:9 view at its bottom, 500 in front of the camera
        Near(new Vector3(-40f / 9f, -5, 490), smuggler.transform.position);
    }

    [Fact]
    public void RopeJointsNodesFromTheSubmarineAndShadesThem()
    {
        GameObject player = At("The Player (Submarine)", 10, -3);
        GameObject node = Obj("Node", null, typeof(Rigidbody2D), typeof(SpringJoint2D), typeof(DistanceJoint2D), typeof(FixedJoint2D), typeof(SpriteRenderer));
        var rope = Make<RopeController>("Rope", r =>
        {
            r.NodePrefab = node;
            r.NodesNumber = 3;
            r.ThePlayer = player;
            r.RopeStart = Obj("RopeStart", null, typeof(Rigidbody2D));
            r.RopeAnchor = Obj("RopeAnchor", null, typeof(Rigidbody2D));
            r.FadeStart = At("FadeStart", 0, -8);
            r.FadeStep = 2;
            r.GravityShift = 0.2f; // not a running total
            r.XDistance = -1.5f;
            r.YDistance = 0.5f;
            r.ColorB = Color.white;
        });
        Frame();
        GameObject[] nodes = rope.nodes;
        // The first frame builds three nodes from NodePrefab and exposes them as nodes; the first
        // is fixed to RopeStart.
        Assert.Same(rope.RopeStart.GetComponent<Rigidbody2D>(), nodes[0].GetComponent<FixedJoint2D>().connectedBody);
        // The first node is pinned, not sprung.
        Assert.True(nodes[0].GetComponent<FixedJoint2D>().enabled && !nodes[0].GetComponent<SpringJoint2D>().enabled);
        // A middle node springs to the one before it, while the last node is fixed to RopeAnchor
        // instead.
        Assert.Same(nodes[0].GetComponent<Rigidbody2D>(), nodes[1].GetComponent<SpringJoint2D>().connectedBody);
        Assert.Same(rope.RopeAnchor.GetComponent<Rigidbody2D>(), nodes[2].GetComponent<FixedJoint2D>().connectedBody);
        // GravityShift taken once from a scale of 1 gives 0.8 on the last node.
        Assert.Equal(0.8f, nodes[2].GetComponent<Rigidbody2D>().gravityScale, 3);
        // RopeStart sits at the player plus XDistance and YDistance, (10 - 1.5, -3 + 0.5) = (8.5,
        // -2.5), and RopeAnchor on the player itself.
        Assert.Equal(new Vector3(8.5f, -2.5f, 0), rope.RopeStart.transform.position);
        Assert.Equal(player.transform.position, rope.RopeAnchor.transform.position);
        // 8 units from FadeStart with a step of 2: a quarter of the way to ColorB
        Assert.Equal(new Color(0.25f, 0.25f, 0.25f, 0.25f), nodes[1].GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void DesertElementLandsSnappedBetweenItsMarkers()
    {
        var element = Make<RandomDesertElement>("Cactus", e =>
        {
            e.MarkerTop = At("Top", 3, 10);
            e.MarkerBottom = At("Bottom", 3, 2);
        });
        // Starting at (5, 5, 5) shows RandomizePos sets x and z to 0 rather than to the markers' x
        // of 3, and puts y between the bottom marker's 2 and the top's 10.
        element.transform.position = new Vector3(5, 5, 5);
        element.SendMessage("RandomizePos");
        Vector3 p = element.transform.position;
        Assert.Equal(new Vector2(0, 0), new Vector2(p.x, p.z));
        Assert.InRange(p.y, 2f, 10f);
        // A remainder of exactly 0 means y is snapped to a whole number of PIXEL_SIZE steps.
        Assert.Equal(0f, p.y % PixelTools.PIXEL_SIZE);
    }
}
