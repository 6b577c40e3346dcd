// Stand-in for Adventure Creator's action lists (ActionList and kin, ActionListAsset, Action, ActionSpeech, AdvGame): actions kept as data, runs recorded.
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
    /// <summary>One step of an action list, kept as data (none is executed here).</summary>
    public abstract class Action : ScriptableObject
    {
    }

    /// <summary>A character's spoken line: its text and the id of its line in the translation table.</summary>
    public class ActionSpeech : Action
    {
        public string messageText = "";
        public int lineID = -1;

        /// <summary>The text as written (the speech action has a single text, index 0).</summary>
        public string GetTranslatableString(int index)
        {
            return messageText;
        }
    }

    /// <summary>An action list in a scene. Interact() records the run (runCount, AdvGame.runs) and executes nothing.</summary>
    public class ActionList : MonoBehaviour
    {
        public List<Action> actions = new List<Action>();
        public int runCount;

        public void Interact()
        {
            runCount++;
            AdvGame.runs.Add(this);
        }

        public List<Action> GetActions()
        {
            return actions;
        }
    }

    public class Cutscene : ActionList
    {
    }

    public class Interaction : ActionList
    {
    }

    public class DialogueOption : ActionList
    {
    }

    /// <summary>An action list stored as an asset. Interact() records the run (runCount, AdvGame.runs) and executes nothing.</summary>
    public class ActionListAsset : ScriptableObject
    {
        public List<Action> actions = new List<Action>();
        public int runCount;

        public void Interact()
        {
            runCount++;
            AdvGame.runs.Add(this);
        }
    }

    public static class AdvGame
    {
        /// <summary>Host: every ActionList and ActionListAsset run, in order (cleared by KickStarter.ResetStandIn).</summary>
        public static readonly List<Object> runs = new List<Object>();

        public static void RunActionListAsset(ActionListAsset actionListAsset)
        {
            if (actionListAsset == null)
            {
                Debug.LogWarning("Cannot run a null ActionList asset");
                return;
            }
            actionListAsset.Interact();
        }
    }
}
