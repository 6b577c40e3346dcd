/*
 * Routes an achievement unlock to the handler for the marketplace set on the PlatformConnector
 * object, passing the same one-based ID either way. The ID is logged first. Nothing is unlocked
 * when the connector is missing or its marketplace matches neither value checked.
 */
using UnityEngine;

public class VirtuaVerseAchievementsManager : MonoBehaviour
{
    public void UnlockAchievement(int achievementID)
    {
        Debug.Log("UNLOCK ACHIEVEMENT "+achievementID.ToString());
        _unlockPcAchievement(achievementID);
    }

    /// <summary>
    /// PC Achievements Manager Functions--------------------------------------------------------------
    /// </summary>
    private void _unlockPcAchievement(int achievementID)
    {
        GameObject platformConnector = GameObject.Find("PlatformConnector");
        if(platformConnector != null)
        {
            if(platformConnector.GetComponent<PlatformConnector>().marketPlace == PlatformConnector.MarketPlace.Steam)
            {
                // This branch needs the object SteamAchievementManager; the next one needs
                // GOGAchievementManager carrying AchievementsDelegateGOG, which turns the ID into
                // a string key.
                GameObject.Find("SteamAchievementManager").GetComponent<SteamStatsAndAchievements>().UnlockAchievementById(achievementID);
            }
            else if(platformConnector.GetComponent<PlatformConnector>().marketPlace == PlatformConnector.MarketPlace.GOG)
            {
                GameObject GOGAchievementManager = GameObject.Find("GOGAchievementManager");
                GOGAchievementManager.transform.GetComponent<AchievementsDelegateGOG>().UnlockAchievement(achievementID);
            }
        }
        else
        {
            Debug.Log("[Achievements Manager] Cannot find Platform connector");
        }
    }
}
