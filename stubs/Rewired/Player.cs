// Stand-in for Rewired's Player: buttons and axes are state that the host sets.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public class Player
    {
        readonly HashSet<string> buttons = new HashSet<string>(), buttonsBefore = new HashSet<string>();
        readonly HashSet<string> negativeButtons = new HashSet<string>();
        readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        // Time.frameCount when the host last changed a button; buttonsBefore is the held set just before that.
        int changeFrame = int.MinValue;

        public Player(int id) { this.id = id; }

        public int id { get; private set; }

        /// <summary>Host: holds an action's button down (true) or lets it go (false); the next frame sees it.
        /// Buttons and axes are separate: setting one does not move the other.</summary>
        public void SetButton(string action, bool held)
        {
            Snapshot();
            if (held) buttons.Add(action); else buttons.Remove(action);
        }

        /// <summary>Host: holds an action's negative button (e.g. stick or d-pad down on "Move Vertical") or lets it go.</summary>
        public void SetNegativeButton(string action, bool held)
        {
            if (held) negativeButtons.Add(action); else negativeButtons.Remove(action);
        }

        /// <summary>Host: sets an action's axis value (-1..1); it stays until set again.</summary>
        public void SetAxis(string action, float value) { axes[action] = value; }

        public bool GetButton(string actionName) { return buttons.Contains(actionName); }
        public bool GetButtonDown(string actionName) { return buttons.Contains(actionName) && !Before().Contains(actionName); }
        public bool GetButtonUp(string actionName) { return !buttons.Contains(actionName) && Before().Contains(actionName); }
        public bool GetNegativeButton(string actionName) { return negativeButtons.Contains(actionName); }
        public float GetAxis(string actionName) { return axes.TryGetValue(actionName, out float v) ? v : 0f; }

        // The first change in a new frame keeps what the frames so far have seen.
        void Snapshot()
        {
            if (changeFrame == Time.frameCount) return;
            buttonsBefore.Clear();
            buttonsBefore.UnionWith(buttons);
            changeFrame = Time.frameCount;
        }

        // What the previous frame saw: the snapshot if the host changed buttons since that frame, else the held set.
        HashSet<string> Before()
        {
            int frame = Time.frameCount;
            return changeFrame == frame || changeFrame == frame - 1 ? buttonsBefore : buttons;
        }

        internal void Clear()
        {
            buttons.Clear();
            buttonsBefore.Clear();
            negativeButtons.Clear();
            axes.Clear();
            changeFrame = int.MinValue;
        }
    }
}
