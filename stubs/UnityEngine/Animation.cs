// Stand-in for UnityEngine's Animator and its controller asset: nothing moves; the Animator remembers the states played,
// its controller and speed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }

    public struct AnimatorStateInfo
    {
        internal float stateLength;
        public float length { get { return stateLength; } }
    }

    public class Animator : Behaviour
    {
        /// <summary>The states played, in order, as their names.</summary>
        public readonly List<string> playedStates = new List<string>();
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;

        public string currentState { get { return playedStates.Count > 0 ? playedStates[playedStates.Count - 1] : null; } }

        public void Play(string stateName) { playedStates.Add(stateName); }

        // No clip is played, so every state lasts one second.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { stateLength = 1f };
        }
    }
}
