// Stand-in for GOG's StatsAndAchievements component: records the keys it is asked to set and the resets; no store is reached.
using System.Collections.Generic;
using UnityEngine;

public class StatsAndAchievements : MonoBehaviour
{
    /// <summary>Every key set since the last reset, in order.</summary>
    public List<string> unlockedKeys = new List<string>();
    /// <summary>How many times ResetStatsAndAchievements ran.</summary>
    public int resetCount;

    public void SetAchievement(string achievementKey)
    {
        unlockedKeys.Add(achievementKey);
    }

    /// <summary>Relocks everything, as the store would.</summary>
    public void ResetStatsAndAchievements()
    {
        unlockedKeys.Clear();
        resetCount++;
    }
}
