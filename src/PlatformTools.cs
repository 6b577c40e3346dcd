using UnityEngine;
using AC;

/// <summary>
/// Platform checks, and the re-apply of the player's saved volume and subtitles options.
/// </summary>
public static class PlatformTools
{
    public static bool IsSwitch()
    {
        return Application.platform == RuntimePlatform.Switch;
    }

    public static bool IsXboxOne()
    {
        return Application.platform == RuntimePlatform.XboxOne;
    }

    public static bool IsPs4()
    {
        return Application.platform == RuntimePlatform.PS4;
    }

    public static bool IsConsole()
    {
        return IsSwitch() || IsXboxOne() || IsPs4();
    }

    /// <summary>
    /// Gives the music the saved music volume again, as SlumsMusicMixer.ResetVolume does.
    /// </summary>
    public static void CheckAudioVolume()
    {
        KickStarter.music.SetVolume(Options.GetMusicVolume());
    }

    /// <summary>
    /// Sets the saved subtitles option again, so the game shows or hides subtitles by it.
    /// </summary>
    public static void CheckSubtitles()
    {
        Options.SetSubtitles(Options.GetSubtitles());
    }
}
