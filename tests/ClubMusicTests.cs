/*
 * Exercises the club scene's components against the GameTest harness. Music offsets and volume are
 * checked, and EQ filters are copied onto the MusicEngine source. Further tests cover a light
 * keyed to a sprite frame, a mixer driven by player position, pitch and fade effects, the skin
 * machine and the music-timed cinematics. Several components act on the object named MusicEngine,
 * so tests that need it create it first. Results are read back from global and local variables,
 * audio sources and renderers after frames are stepped, and timed values are checked as ranges
 * wherever per-frame easing makes them inexact.
 */
using System.Linq;
using AC;
using UnityEngine;
using UnityEngine.Video;
using Xunit;

// The club: music, lights, skin machine, cinematics.
public class ClubMusicTests : GameTest
{
    /// <summary>
    /// Builds the playing AudioSource named MusicEngine that the EQ, pitch and cinematic components
    /// act on; tests create it before the component under test.
    /// </summary>
    private static AudioSource MusicEngine()
    {
        var source = Obj("MusicEngine", null, typeof(AudioSource)).GetComponent<AudioSource>();
        source.Play();
        return source;
    }

    /// <summary>
    /// Creates a ClubMusic zone whose low-pass and high-pass filters hold the target EQ for that
    /// zone; the high-pass resonance is left at its default.
    /// </summary>
    private static ClubMusicManager EqManager(float lowCutoff, float highCutoff, float lowQ = 2f)
    {
        var go = Obj("ClubMusic", null, typeof(AudioLowPassFilter), typeof(AudioHighPassFilter));
        go.GetComponent<AudioLowPassFilter>().cutoffFrequency = lowCutoff;
        go.GetComponent<AudioLowPassFilter>().lowpassResonanceQ = lowQ;
        go.GetComponent<AudioHighPassFilter>().cutoffFrequency = highCutoff;
        return go.AddComponent<ClubMusicManager>();
    }

    [Fact]
    public void RandomizesStartOffsets()
    {
        // Each randomiser writes an offset into an integer global and raises its bool flag; the
        // main-hall crowd variant reuses integer 125 with a smaller upper bound, 1039999 against
        // 1099999.
        var club = Make<ClubMusicManager>("ClubMusic");
        Call(club, "RandomizeStartOfConcert");
        Call(club, "RandomizeCrowdNoise");
        Assert.InRange(GlobalVariables.GetIntegerValue(120), 0, 6923919);
        Assert.InRange(GlobalVariables.GetIntegerValue(125), 0, 1099999);
        Assert.True(GlobalVariables.GetBooleanValue(121) && GlobalVariables.GetBooleanValue(126));
        Call(club, "RandomizeCrowdNoiseMainHall");
        Assert.InRange(GlobalVariables.GetIntegerValue(125), 0, 1039999);
    }

    [Fact]
    public void MutesThenRestoresVolume()
    {
        Managers();
        Options.SetMusicVolume(0.4f);
        var club = Make<ClubMusicManager>("ClubMusic");
        // SetVolumeToZero mutes the music and keeps the option volume, 0.4, in float global 127;
        // ResetVolume then brings the music back to 0.4.
        Call(club, "SetVolumeToZero");
        Assert.Equal(0f, KickStarter.music.volume);
        Assert.Equal(0.4f, GlobalVariables.GetFloatValue(127));
        Call(club, "ResetVolume");
        Assert.Equal(0.4f, KickStarter.music.volume);
    }

    [Fact]
    public void ApplyEqInstantCopiesThenRemoves()
    {
        var music = MusicEngine().gameObject;
        var club = EqManager(800f, 300f);
        // ApplyEqInstant adds low-pass and high-pass filters to the MusicEngine and copies the
        // zone's cutoffs and resonance at once, with no fade.
        Call(club, "ApplyEqInstant");
        var low = music.GetComponent<AudioLowPassFilter>();
        var high = music.GetComponent<AudioHighPassFilter>();
        Assert.Equal(new[] { 800f, 2f, 300f, 1f }, new[] { low.cutoffFrequency, low.lowpassResonanceQ, high.cutoffFrequency, high.highpassResonanceQ });

        // Disabled here: MusicEngine's low pass goes off and to 0; the high pass is still copied.
        club.GetComponent<AudioLowPassFilter>().enabled = false;
        club.GetComponent<AudioHighPassFilter>().enabled = false;
        club.GetComponent<AudioHighPassFilter>().cutoffFrequency = 100f;
        Call(club, "ApplyEqInstant");
        Assert.False(low.enabled || high.enabled);
        Assert.Equal(0f, low.cutoffFrequency);
        Assert.Equal(100f, high.cutoffFrequency);

        // RemoveEqFilters destroys the MusicEngine's filters; Unity destroys components at the end
        // of the frame, so a frame must pass before GetComponent returns null.
        Call(club, "RemoveEqFilters");
        Frame();
        Assert.True(music.GetComponent<AudioLowPassFilter>() == null && music.GetComponent<AudioHighPassFilter>() == null);
    }

    [Fact]
    public void ApplyEqCrossfadesToEachZoneInTurn()
    {
        var music = MusicEngine().gameObject;
        // Both zones share a 200 Hz high cutoff, so only the low pass and its Q change as the fade
        // moves between them, and the high pass must stay within 199 to 201 Hz throughout.
        var zoneA = EqManager(1200f, 200f, 1f);
        var zoneB = EqManager(400f, 200f, 1.5f);
        Call(zoneA, "ApplyEq");
        var low = music.GetComponent<AudioLowPassFilter>();
        var high = music.GetComponent<AudioHighPassFilter>();
        Frames(0.3f);
        // New filters start at 5000 Hz and close about 6 percent of the gap each frame.
        Assert.InRange(low.cutoffFrequency, 1300f, 4900f);
        // Ten seconds lets zone A's first fade settle fully before the alternating checks begin.
        Frames(10f);

        // Each fade ends at its own zone's values, so the next zone's fade is not pulled back.
        foreach (float fps in new[] { 60f, 144f })
        {
            // Running the same alternation at 60 and 144 frames per second checks that the easing
            // follows elapsed time, not frame count: after ten seconds at either rate the low pass
            // must be within 1 Hz and its Q within 0.01 of the zone just applied.
            foreach (var zone in new[] { zoneB, zoneA })
            {
                Call(zone, "ApplyEq");
                Engine.RunFrames(10f, 1f / fps);
                var target = zone.GetComponent<AudioLowPassFilter>();
                Assert.InRange(low.cutoffFrequency, target.cutoffFrequency - 1f, target.cutoffFrequency + 1f);
                Assert.InRange(low.lowpassResonanceQ, target.lowpassResonanceQ - 0.01f, target.lowpassResonanceQ + 0.01f);
                Assert.InRange(high.cutoffFrequency, 199f, 201f);
            }
        }
    }

    [Fact]
    public void ClubLightFollowsPanelFrame()
    {
        // The sprite name ends in 0003, so the light must take colors[3], yellow; later a name
        // with no frame number, other_frame, maps to colors[0], red.
        var panel = Obj("Panel", null, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        panel.sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        panel.sprite.name = "ground_lights0003";
        var light = Obj("Light", null, typeof(Light)).GetComponent<Light>();
        light.gameObject.AddComponent<ClubLight>().colors = new[] { Color.red, Color.green, Color.blue, Color.yellow, Color.cyan, Color.magenta };
        light.GetComponent<ClubLight>().lightPanel = panel.gameObject;
        Frame();
        Assert.Equal(Color.yellow, light.color);

        // The colour is written only when the frame changes.
        light.color = Color.black;
        Frame();
        Assert.Equal(Color.black, light.color);
        panel.sprite.name = "other_frame";
        Frame();
        Assert.Equal(Color.red, light.color);
    }

    [Fact]
    public void SlumsMixerMapsPlayerX()
    {
        Managers();
        Options.SetMusicVolume(0.8f);
        Player(new Vector3(-5f, 0f, 0f));
        // With the option at 0.8 and markers at x = -10 and 10, the volume is 0.8 times the share
        // of the span still to the player's right: at x = -5 that is 0.8 × 0.75 = 0.6, at x = 5 it
        // is 0.8 × 0.25 = 0.2.
        var mixer = Make<SlumsMusicMixer>("Mixer", m =>
        {
            m.LeftMarker = At("Left", -10f, 0f);
            m.RightMarker = At("Right", 10f, 0f);
        });
        // Local bool 18 holds the volume while a scene runs.
        LocalVariables.SetBooleanValue(18, true);
        Frame();
        // The flag was set before the first frame, so the mixer never wrote the volume and it
        // still reads 1.
        Assert.Equal(1f, KickStarter.music.volume);
        LocalVariables.SetBooleanValue(18, false);
        Frame();
        Assert.Equal(0.6f, KickStarter.music.volume, 4);
        KickStarter.player.transform.position = new Vector3(5f, 0f, 0f);
        Frame();
        Assert.Equal(0.2f, KickStarter.music.volume, 4);
        LocalVariables.SetBooleanValue(18, true);
        KickStarter.player.transform.position = new Vector3(-5f, 0f, 0f);
        // With the flag set again, moving back to x = -5 leaves the last computed 0.2 in place.
        Frame();
        Assert.Equal(0.2f, KickStarter.music.volume, 4);

        // ResetVolume sets the music back to the option volume, 0.8, not to a value derived from
        // the player position.
        KickStarter.music.SetVolume(0f);
        Call(mixer, "ResetVolume");
        Assert.Equal(0.8f, KickStarter.music.volume);
    }

    [Fact]
    public void PitchDownThenRestore()
    {
        var music = MusicEngine();
        var pitch = Make<MusicPitchDown>("Pitch");
        Frame();
        pitch.PitchDown();
        // The pitch falls over time: below 0.9 after half a second and settled near -0.09 after
        // one and a half; RestorePitch then returns it to 1 at once, without a ramp.
        Frames(0.5f);
        Assert.InRange(music.pitch, 0f, 0.9f);
        Frames(1f);
        Assert.InRange(music.pitch, -0.1f, -0.08f);

        Call(pitch, "RestorePitch");
        Assert.Equal(1f, music.pitch);
    }

    [Fact]
    public void FadeOutOverOneSecond()
    {
        // The fade is linear over one second from the starting volume: 0.6 gives about 0.3 after
        // 0.5 s, and once the second has passed the source is stopped with volume exactly 0.
        var fade = Make<AudioFadeOut>("Crowd", f => f.gameObject.AddComponent<AudioSource>());
        var source = fade.GetComponent<AudioSource>();
        source.volume = 0.6f;
        source.Play();
        fade.StartFadeOut();
        Frames(0.5f);
        Assert.InRange(source.volume, 0.25f, 0.35f);
        Assert.True(source.isPlaying);
        Frames(0.6f);
        Assert.False(source.isPlaying || source.volume != 0f);
    }

    [Fact]
    public void CrowdSoundStoppedAndRemoved()
    {
        // The destroyer finds the crowd source by the exact name Crowd_AngrySFX, stops it and
        // removes its GameObject within the first frame.
        var crowd = Obj("Crowd_AngrySFX", null, typeof(AudioSource)).GetComponent<AudioSource>();
        crowd.Play();
        Make<DestroyCrowdSoundFX>("Destroyer");
        Frame();
        Assert.False(crowd.isPlaying);
        Assert.Null(GameObject.Find("Crowd_AngrySFX"));
    }

    [Fact]
    public void SkinCanvasLabelsTranslated()
    {
        Managers();
        foreach (string name in new[] { "Upload", "Cancel", "Ready", "PleaseConnect" })
        {
            Label(name + "Label");
            Line(name + "DialogueLine", name + " text", name.Length);
        }
        var canvas = Make<WhoreMachineCanvasManager>("Canvas", c =>
        {
            c.ReadyLabel = GameObject.Find("ReadyLabel");
            c.PleaseConnectLabel = GameObject.Find("PleaseConnectLabel");
        });
        canvas.ShowMainMenu();
        Assert.False(canvas.PleaseConnectLabel.activeSelf);
        Assert.Equal("Upload text", TextOf("UploadLabel"));
        Assert.Equal("Ready text", TextOf("ReadyLabel"));

        Options.SetLanguage(1);
        KickStarter.runtimeLanguages.SetTranslation("PleaseConnect".Length, 1, "Bitte verbinden");
        canvas.ShowUploadMenu();
        Assert.False(canvas.ReadyLabel.activeSelf);
        Assert.Equal("Bitte verbinden", TextOf("PleaseConnectLabel"));
    }

    /// <summary>
    /// Creates the machine with its SkinSelected preview renderer and steps a frame so its start-up
    /// runs before tests read the preview sprite.
    /// </summary>
    private static WhoreMachineController SkinMachine()
    {
        var preview = Obj("SkinSelected", null, typeof(SpriteRenderer));
        var machine = Make<WhoreMachineController>("Machine", m => m.SkinSelected = preview);
        Frame();
        return machine;
    }

    /// <summary>
    /// The preview sprite is named skin followed by the index, which is how the tests read the
    /// selected skin.
    /// </summary>
    private static string Preview(WhoreMachineController machine) => machine.SkinSelected.GetComponent<SpriteRenderer>().sprite.name;

    [Fact]
    public void SkinMachineStepsAndSaves()
    {
        // Integer global 77 holds the saved skin index; the preview follows it after
        // InitMachineDisplay, and NextSkin changes only the preview until ApplyChanges writes the
        // new index back.
        GlobalVariables.SetIntegerValue(77, 3);
        var machine = SkinMachine();
        machine.InitMachineDisplay();
        Assert.Equal("skin3", Preview(machine));
        Call(machine, "NextSkin");
        Call(machine, "BeepSound");
        Call(machine, "ApplyChanges");
        Assert.Equal("skin4", Preview(machine));
        Assert.Equal(4, GlobalVariables.GetIntegerValue(77));

        // Six skins, the last locked: 4 wraps to 0 and back.
        Call(machine, "NextSkin");
        Assert.Equal("skin0", Preview(machine));
        Call(machine, "PreviousSkin");
        Assert.Equal("skin4", Preview(machine));

        // Global 114 unlocks the sixth.
        GlobalVariables.SetBooleanValue(114, true);
        // A fresh machine is needed after unlocking: it starts from the saved index 4, so NextSkin
        // now reaches skin5 instead of wrapping to skin0.
        machine = SkinMachine();
        Call(machine, "NextSkin");
        Assert.Equal("skin5", Preview(machine));
    }

    /// <summary>
    /// Builds count inactive clip objects, each with an Animator, plus one cutscene per clip at the
    /// same index, since the controllers pair clips and cutscenes by position.
    /// </summary>
    private static GameObject[] Clips(int count, out ActionList[] cutscenes)
    {
        var clips = new GameObject[count];
        cutscenes = new ActionList[count];
        for (int i = 0; i < count; i++)
        {
            clips[i] = Obj("Clip" + i, null, typeof(Animator));
            clips[i].SetActive(false);
            cutscenes[i] = Cutscene("ClipCutscene" + i);
        }
        return clips;
    }

    [Fact]
    public void CinematicFollowsMusicTime()
    {
        MusicEngine();
        var clips = Clips(3, out ActionList[] cutscenes);
        var cinematic = Make<CinematicController>("Cinematic", c =>
        {
            c.clips = clips;
            c.cutscenes = cutscenes;
            // Timings are seconds of music time at which each clip starts.
            c.timings = new[] { 0f, 0.5f, 1f };
        });

        // Nothing starts before InitController finds the MusicEngine.
        Frames(0.7f);
        Assert.False(clips[1].activeSelf);
        // InitController is called at about 0.7 s of music, so 0.1 s later the music is near 0.8
        // s: past timing 0.5 but before 1, so only clip 1 is shown, in its start state. Clip 0's
        // time has already passed, so it is never shown and its cutscene never runs, as the run
        // counts 0, 1, 1 confirm.
        cinematic.InitController();
        Frames(0.1f);
        Assert.Equal(new[] { false, true, false }, clips.Select(c => c.activeSelf));
        Assert.Equal("start", clips[1].GetComponent<Animator>().currentState);
        Frames(0.5f);
        Assert.Equal(new[] { false, false, true }, clips.Select(c => c.activeSelf));
        Assert.Equal(new[] { 0, 1, 1 }, cutscenes.Select(c => c.runCount));
        // Past the last clip, timings are no longer read.
        Frames(1f);
    }

    [Fact]
    public void DDosHidesPreviousAboveFive()
    {
        MusicEngine();
        var clips = Clips(8, out ActionList[] cutscenes);
        var cinematic = Make<CinematicControllerDDos>("Cinematic", c =>
        {
            c.clips = clips;
            c.cutscenes = cutscenes;
            // Timings 0.1 s apart put all eight start times inside the one second stepped, so
            // every switch has happened by the check.
            c.timings = new[] { 0f, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f };
        });
        cinematic.InitController();
        Frames(1f);
        // Clips 1 to 4 stay visible once started, while 5 and 6 are hidden again as their
        // successors start; clip 7, the last, is active in its start state and its cutscene has
        // run once.
        Assert.Equal(new[] { false, true, true, true, true, false, false, true }, clips.Select(c => c.activeSelf));
        Assert.Equal("start", clips[7].GetComponent<Animator>().currentState);
        Assert.Equal(1, cutscenes[7].runCount);
    }

    [Fact]
    public void VideoStartPlays()
    {
        var video = Make<VideoStart>("Video", v => v.gameObject.AddComponent<VideoPlayer>());
        // StartVideo starts the VideoPlayer on the same object.
        Call(video, "StartVideo");
        Assert.True(video.GetComponent<VideoPlayer>().isPlaying);
    }
}
