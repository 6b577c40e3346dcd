/*
 * Drives the sushi belt, its plates and the treadmill through whole frames, then checks positions,
 * pickups and plate rolls. Each test builds its objects with the Plate, Belt and OnePlate helpers
 * before the first Frame, so they are all in place when the belt first steps. Positions are read
 * as world x in steps of 0.0625. With the one-second delay the belt moves once per second, and
 * anything passing tableSize/16 wraps back to the start. Pickups are seen through cutscene run
 * counts and the local and global variables the code writes.
 */
using System;
using AC;
using UnityEngine;
using Xunit;

// Sushi restaurant: the conveyor belt, its plates and the treadmill.
public class SushiTests : GameTest
{
    [Fact]
    public void BeltStepsPlatesAndWrapsThemToPlateZero()
    {
        SushiPlate[] p = { Plate("p0"), Plate("p1"), Plate("p2") };
        Belt(p, 100f, 33f); // 33 px wraps at 2.0625
        Frame();
        // 2 px spacing puts plates 1 unit apart; a step is 1 px (0.0625)
        Assert.Equal(new[] { 0.0625f, 1.0625f, 2.0625f }, Array.ConvertAll(p, X));
        // The second step moves every plate another 0.0625. The third plate reaches 2.125, which
        // is past 2.0625, so it reappears at 0.0625, just behind plate zero at 0.125.
        Frames(1.1f);
        Assert.Equal(new[] { 0.125f, 1.125f, 0.0625f }, Array.ConvertAll(p, X));
    }

    [Fact]
    public void DinersTakeTheirPlatesAtTheMarkerUnlessBlocked()
    {
        LocalVariables.SetBooleanValue(3, true); // the fat diner always takes his plate
        ScrollingSushi fat = OnePlate("fat", 0f), thin = OnePlate("thin", 0f);
        thin.sushiPlates[0].GetComponent<SushiPlate>().forcePickup = true; // as a blue plate
        // A marker at -0.01 sits behind the plate's first position and is never crossed. The
        // hidden plate reaches its marker but is skipped because it is invisible.
        ScrollingSushi missed = OnePlate("thin", -0.01f), hidden = OnePlate("thin", 0f, false);
        ScrollingSushi blocked = OnePlate("fat", 0.125f); // reached on the second step
        // After the first step its plates sit at 0.0625 and 1.0625, so only plate 1 reaches 1.125,
        // and only on the second step.
        ScrollingSushi second = Belt(new[] { Plate("p0"), Plate("p1") }, 1.125f);
        Frame();
        Assert.Equal(1, fat.fatGuyPickUpCutscene.runCount);
        Assert.Equal(1, thin.thinGuyPickUpCutscene.runCount);
        Assert.Equal(0, fat.thinGuyPickUpCutscene.runCount + thin.fatGuyPickUpCutscene.runCount);
        Assert.True(LocalVariables.GetBooleanValue(5));
        Assert.Equal(0, missed.thinGuyPickUpCutscene.runCount + hidden.thinGuyPickUpCutscene.runCount);
        // This local boolean is set between the two steps and is expected to stop the blocked
        // belt's fat pickup when its plate arrives.
        LocalVariables.SetBooleanValue(1, true);
        // The late plate is retyped and made visible so that it qualifies once it reaches the
        // marker.
        SushiPlate late = second.sushiPlates[1].GetComponent<SushiPlate>();
        late.PlateType = "thin";
        late.isVisible = true;
        Frames(1.1f);
        Assert.Equal(0, blocked.fatGuyPickUpCutscene.runCount);
        Assert.Equal(1, LocalVariables.GetIntegerValue(0)); // the plate's index
    }

    [Fact]
    public void PlateRollsALookAndPickUpHidesIt()
    {
        ScrollingSushi belt = Belt(new SushiPlate[0]);
        SushiPlate plate = Plate("plate", true);
        // From the sixteenth roll on, forceInvisible must keep the plate hidden. On every roll the
        // renderer and collider must follow isVisible.
        for (int i = 0; i < 20; i++)
        {
            plate.forceInvisible = i >= 15;
            plate.GetRandomPlate();
            Assert.True(i < 15 || !plate.isVisible);
            Assert.Equal(plate.isVisible, plate.GetComponent<SpriteRenderer>().enabled);
            Assert.Equal(plate.isVisible, plate.GetComponent<PolygonCollider2D>().enabled);
            Assert.Equal(Sprite(plate).name, plate.plateID);
            // Every visible roll must be recorded as the belt's LastPlateName and, because the
            // plate is a closeup, start with sushi0.
            Assert.True(!plate.isVisible || plate.plateID == belt.LastPlateName && plate.plateID.StartsWith("sushi0"));
        }
        // PickUp must clear both the visibility flag and the renderer.
        plate.PickUp();
        Assert.False(plate.isVisible || plate.GetComponent<SpriteRenderer>().enabled);
    }

    // Issue 9: the type follows the sprite that is kept after rerolls.
    [Fact]
    public void PlateIsThinExactlyWhenItsKeptSpriteIsThin()
    {
        ScrollingSushi belt = Belt(new SushiPlate[0]);
        foreach (bool closeup in new[] { false, true })
        {
            SushiPlate plate = Plate("plate", closeup);
            // Each mode alternates two previous names. A visible roll must never repeat the name
            // set for that iteration, and it is thin exactly when it kept last[0].
            string[] last = closeup ? new[] { "sushi04", "sushi01" } : new[] { "sushi3", "sushi0" };
            int thins = 0;
            for (int i = 0; i < 200; i++)
            {
                belt.LastPlateName = last[i % 2];
                plate.GetRandomPlate();
                string kept = Sprite(plate).name;
                if (plate.isVisible)
                {
                    Assert.NotEqual(last[i % 2], kept);
                    Assert.Equal(kept == last[0] ? "thin" : "fat", plate.PlateType);
                    thins += kept == last[0] ? 1 : 0;
                }
            }
            // Over 200 rolls at least one thin plate must appear, so the thin branch is really
            // exercised.
            Assert.True(thins > 0);
        }
    }

    [Fact]
    public void PlateIsDescribedMadeBlueAndPolluted()
    {
        SushiPlate plate = Plate("plate_6", false, p => p.readPlateDescCutscene = Cutscene("Describe"));
        plate.plateID = "sushi2";
        // DescribePlate copies plateID into local string 0 and runs its cutscene once.
        plate.DescribePlate();
        Assert.Equal("sushi2", LocalVariables.GetStringValue(0));
        Assert.Equal(1, plate.readPlateDescCutscene.runCount);
        // A fresh belt with no plates still turns this existing plate blue, leaving it visible and
        // forced to pickup.
        Belt(new SushiPlate[0]).ChangePlateTypeToBlue();
        Assert.True(plate.isVisible && plate.forcePickup);
        plate.SetPollutedPlate();
        Assert.Equal("thin", GlobalVariables.GetStringValue(94));
        Assert.Equal("sushi3", LocalVariables.GetStringValue(2));
    }

    [Fact]
    public void TreadmillScrollsAtTheBeltsPaceAndWrapsOnTop()
    {
        SpriteRenderer[] p = { Piece(), Piece(), Piece() };
        GameObject belt = Belt(new[] { Plate("plate") }).gameObject; // 1 px a second
        ScrollingThreadmill mill = Make<ScrollingThreadmill>("Treadmill", t =>
        {
            t.ScrollingSushi = belt;
            t.threadPieces = Array.ConvertAll(p, r => r.gameObject);
            t.tableSize = 59f; // wraps at 3.6875
            t.BaseSortOrder = 24;
        });
        Frame();
        Assert.Equal(new[] { 0.0625f, 1.875f, 3.6875f }, Array.ConvertAll(p, X)); // 1.8125 apart
        // One more step puts piece 2 at 3.75, past 3.6875, so it wraps to 0.0625 and takes the
        // base sort order of 24.
        Frames(1.1f);
        Assert.Equal(0.0625f, X(p[2]));
        Assert.Equal(24, p[2].sortingOrder);
        Assert.Equal(12, mill.BaseSortOrder); // 24 is followed by 12
    }

    /// <summary>
    /// World x, which every position assertion compares.
    /// </summary>
    private static float X(Component c) { return c.transform.position.x; }

    private static Sprite Sprite(SushiPlate plate) { return plate.GetComponent<SpriteRenderer>().sprite; }

    private static SpriteRenderer Piece() { return Obj("Piece", null, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>(); }

    /// <summary>
    /// Every plate starts with the sushi0 sprite and a polygon collider, the two components a roll
    /// toggles. The setup callback runs last, so it can override type, visibility or cutscenes.
    /// </summary>
    private static SushiPlate Plate(string name, bool closeup = false, Action<SushiPlate> setup = null)
    {
        return Make<SushiPlate>(name, p =>
        {
            p.isCloseup = closeup;
            p.gameObject.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Restaurant/SushiPlates/sushi0");
            p.gameObject.AddComponent<PolygonCollider2D>();
            setup?.Invoke(p);
        });
    }

    /// <summary>
    /// The belt moves 1 px per step with a one-second delay and keeps 2 px between plates. Both
    /// pickup markers are one object placed at markerX, and the default of 100 keeps it out of
    /// reach. A tableSize of 160 wraps at 10 units.
    /// </summary>
    private static ScrollingSushi Belt(SushiPlate[] plates, float markerX = 100f, float tableSize = 160f)
    {
        return Make<ScrollingSushi>("Scrolling Sushi", s =>
        {
            s.sushiPlates = Array.ConvertAll(plates, p => p.gameObject);
            s.xSpeed = 1;
            s.xSpaceBetweenPlates = 2;
            s.scrollSpeedDelay = 1f;
            s.tableSize = tableSize;
            s.fatGuyMarker = s.thinGuyMarker = Obj("Marker");
            s.thinGuyMarker.transform.position = Vector3.right * markerX;
            s.fatGuyPickUpCutscene = Cutscene("FatPickUp");
            s.thinGuyPickUpCutscene = Cutscene("ThinPickUp");
        });
    }

    /// <summary>
    /// Builds a belt holding a single plate of the given type and visibility, with the marker at
    /// markerX.
    /// </summary>
    private static ScrollingSushi OnePlate(string type, float markerX, bool visible = true)
    {
        return Belt(new[] { Plate("plate", false, p => { p.PlateType = type; p.isVisible = visible; }) }, markerX);
    }
}
