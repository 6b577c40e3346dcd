// The start: does the host's part. It builds the game's start-up scene (the PlatformConnector object with its
// GOG connector), runs about two seconds of frames on the engine stand-in and prints the log.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        // AC's engine objects, which the start-up scene holds.
        AC.KickStarter.music = new AC.Music();

        // Built inactive so the Inspector values are set before Awake, as a scene loads them.
        var platformConnector = new GameObject("PlatformConnector");
        platformConnector.SetActive(false);
        var gogConnector = new GameObject("GOGConnector", typeof(StatsAndAchievements));
        gogConnector.SetActive(false);
        gogConnector.transform.SetParent(platformConnector.transform);
        var connector = platformConnector.AddComponent<PlatformConnector>();
        connector.marketPlace = PlatformConnector.MarketPlace.GOG;
        connector.gogConnector = gogConnector;
        platformConnector.SetActive(true);

        Engine.RunFrames(2f);

        Debug.Log("GOG connector active: " + gogConnector.activeInHierarchy);
        Debug.Log("Active scene: " + SceneManager.GetActiveScene().name);
    }
}
