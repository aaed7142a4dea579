// Stand-in for Unity's animation classes (the Unity engine is not rebuilt; nothing is animated): the animator
// keeps its parameters, controller and played state; state machine behaviours are plain classes.
using System;
using System.Collections.Generic;
using UnityEngine.Experimental.Director;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;

        public bool isLooping { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimationClip this[string name]
        {
            get { return overrides.TryGetValue(name, out AnimationClip clip) ? clip : null; }
            set { overrides[name] = value; }
        }

        public AnimationClip this[AnimationClip clip]
        {
            get { return clip == null ? null : this[clip.name]; }
            set { if (clip != null) this[clip.name] = value; }
        }
    }

    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }

    public struct AnimatorStateInfo
    {
        internal int stateHash;

        public int fullPathHash { get { return stateHash; } }

        public int shortNameHash { get { return stateHash; } }

        public float normalizedTime { get; internal set; }

        public float length { get; internal set; }

        public bool loop { get; internal set; }

        public bool IsName(string name) { return Animator.StringToHash(name) == stateHash; }

        public bool IsTag(string tag) { return false; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        int currentState;
        float stateStartedAt;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public float speed { get; set; } = 1f;

        public bool fireEvents { get; set; } = true;

        public bool applyRootMotion { get; set; }

        public AnimatorUpdateMode updateMode { get; set; }

        public AnimatorCullingMode cullingMode { get; set; }

        public Avatar avatar { get; set; }

        /// <summary>A stable hash of the name (FNV-1a), as Unity's is stable across runs.</summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint hash = 2166136261;
                foreach (char c in name) { hash ^= c; hash *= 16777619; }
                return (int)hash;
            }
        }

        T Get<T>(int id) { return parameters.TryGetValue(id, out object v) && v is T t ? t : default(T); }

        public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { parameters[id] = value; }
        public bool GetBool(string name) { return Get<bool>(StringToHash(name)); }
        public bool GetBool(int id) { return Get<bool>(id); }
        public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { parameters[id] = value; }
        public float GetFloat(string name) { return Get<float>(StringToHash(name)); }
        public float GetFloat(int id) { return Get<float>(id); }
        public void SetInteger(string name, int value) { parameters[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { parameters[id] = value; }
        public int GetInteger(string name) { return Get<int>(StringToHash(name)); }
        public int GetInteger(int id) { return Get<int>(id); }
        public void SetTrigger(string name) { parameters[StringToHash(name)] = true; }
        public void SetTrigger(int id) { parameters[id] = true; }
        public void ResetTrigger(string name) { parameters.Remove(StringToHash(name)); }
        public void ResetTrigger(int id) { parameters.Remove(id); }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { Play(StringToHash(stateName), layer, normalizedTime); }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
        {
            currentState = stateNameHash;
            stateStartedAt = Time.time;
        }

        public void CrossFade(string stateName, float transitionDuration, int layer = -1) { Play(stateName, layer); }

        public void Rebind() { parameters.Clear(); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { stateHash = currentState, normalizedTime = (Time.time - stateStartedAt) * speed, length = 1f };
        }

        public T GetBehaviour<T>() where T : StateMachineBehaviour { return null; }
    }

    public class Avatar : Object { }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }

        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash, AnimatorControllerPlayable controller) { }

        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
    }
}
