// Stand-in for the Steam achievements component: records the ids it is asked to unlock; no store is reached.
using System.Collections.Generic;
using UnityEngine;

public class SteamStatsAndAchievements : MonoBehaviour
{
    /// <summary>Every id asked to unlock, in order.</summary>
    public List<int> unlockedIds = new List<int>();

    public void UnlockAchievementById(int achievementId)
    {
        unlockedIds.Add(achievementId);
    }
}
