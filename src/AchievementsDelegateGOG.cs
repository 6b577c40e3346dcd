/*
 * Maps numeric achievement IDs to string keys and forwards unlock and reset requests to the
 * StatsAndAchievements component on the scene object named GOGConnector. When that object is
 * absent, both calls do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;

public class AchievementsDelegateGOG : MonoBehaviour
    {
        /// <summary>
        /// Order matters: ID n maps to entry n-1, so the 33 keys cover IDs 1 to 33.
        /// </summary>
        string[] Achievements = new string[] 
        { 
            "BALCONY_CODE_UNLOCKED_1_0",
            "REPAIRED_HEADSET_1_0",
            "GIVEN_PIZZA_1_0",        
            "TERMINAL_ACCESSED_1_0",
            "MERCHANT_MENACED_1_0",
            "AVR_TV_PLAYED_1_0",
            "JOINED_BLADE",
            "TOUCHSCREEN_NO_ERRORS",
            "REACHED_CLUB",
            "DWARF_TRIED",
            "DRONE_RACE_WON",
            "FOUND_JAY",
            "MISSION_BRIEFING",
            "LASERMAN_SPOILED",
            "REACHED_AFRICA",
            "REACHED_ICELAND",
            "REACHED_DESERT",
            "FRUIT_TAKEN",
            "TOILET_MACHINE",
            "GAME_BOX_OBTAINED",
            "CYPHER_MASTER",
            "GHOST_RIDDLE",
            "TECHNOMANCERS_MET",
            "AVR_SPAMMER",
            "CLIMBED_LIGHTHOUSE",
            "POWER_GLOVE_ROBOT",
            "MALWARE_CREATED",
            "OCTOPUS_APPEARED",
            "OCTOPUS_FISHED",
            "MISSILE_READY",
            "DDOS_STARTED",
            "DISCOVERED_SPACE_AVR",
            "END_GAME"
        };

        public void UnlockAchievement(int achievementID)
        {
            // IDs are one-based, e.g. ID 7 selects "JOINED_BLADE" at index 6; the log prints this
            // zero-based index rather than the ID.
            int achievementIndex = achievementID-1;
            Debug.Log("Unlocking achievement ID "+achievementIndex+" On GOG");
            GameObject gogManager = GameObject.Find("GOGConnector");
            if(gogManager != null)
            {
                gogManager.transform.GetComponent<StatsAndAchievements>().SetAchievement(Achievements[achievementIndex]);
            }
            
        }

        public void ResetAchievements()
        {
            GameObject gogManager = GameObject.Find("GOGConnector");
            if(gogManager != null)
            {
                // Resets all stats and achievements through the same connector component.
                gogManager.transform.GetComponent<StatsAndAchievements>().ResetStatsAndAchievements();
            }
        }

    }
