// Stand-in for UnityEngine's Animator and animation assets: nothing moves; the Animator remembers the state played,
// its controller, speed and parameters.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public RuntimeAnimatorController runtimeAnimatorController;
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public float frameRate = 60f;
        public bool isLooping;
    }

    public struct AnimatorStateInfo
    {
        internal int nameHash;
        internal float time, stateLength, stateSpeed;
        public int shortNameHash { get { return nameHash; } }
        public int fullPathHash { get { return nameHash; } }
        public float normalizedTime { get { return stateLength > 0f ? time / stateLength : 0f; } }
        public float length { get { return stateLength; } }
        public float speed { get { return stateSpeed; } }
        public bool loop { get { return false; } }
        public bool IsName(string name) { return Animator.StringToHash(name) == nameHash || Animator.StringToHash(name.Substring(name.LastIndexOf('.') + 1)) == nameHash; }
    }

    public struct AnimatorClipInfo
    {
        internal AnimationClip animationClip;
        public AnimationClip clip { get { return animationClip; } }
        public float weight { get { return 1f; } }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>The states played, in order, as their names.</summary>
        public readonly List<string> playedStates = new List<string>();
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        public bool applyRootMotion;
        public bool keepAnimatorControllerStateOnDisable;
        float stateStart;
        int currentHash;

        public string currentState { get { return playedStates.Count > 0 ? playedStates[playedStates.Count - 1] : null; } }
        public bool isInitialized { get { return runtimeAnimatorController != null; } }

        public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            playedStates.Add(stateName);
            currentHash = StringToHash(stateName);
            stateStart = Time.time;
        }
        public void Play(int stateNameHash) { Play(stateNameHash, -1, 0f); }
        public void Play(int stateNameHash, int layer, float normalizedTime) { currentHash = stateNameHash; playedStates.Add("#" + stateNameHash); stateStart = Time.time; }
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public void CrossFadeInFixedTime(string stateName, float transitionDuration) { Play(stateName); }

        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters.Remove(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void SetFloat(int id, float value) { parameters["#" + id] = value; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { nameHash = currentHash, time = (Time.time - stateStart) * speed, stateLength = 1f, stateSpeed = speed };
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            if (runtimeAnimatorController == null || runtimeAnimatorController.animationClips.Length == 0) return new AnimatorClipInfo[0];
            return new[] { new AnimatorClipInfo { animationClip = runtimeAnimatorController.animationClips[0] } };
        }

        public int GetCurrentAnimatorClipInfoCount(int layerIndex) { return GetCurrentAnimatorClipInfo(layerIndex).Length; }
        public void Rebind() { }
        public void Update(float deltaTime) { }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool isPlaying;
        public bool Play() { isPlaying = true; return true; }
        public bool Play(string animation) { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }
}
