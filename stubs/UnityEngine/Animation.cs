// Stand-in for the Unity engine, written from the game's calls (not Unity's code).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    // Keeps parameters and the state last played; it animates nothing and fires no events.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly HashSet<string> triggers = new HashSet<string>();
        string state;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => (bools.TryGetValue(name, out var v) && v) || triggers.Contains(name);   // a set trigger reads as true, as in Unity
        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetInteger(string name, int value) => ints[name] = value;
        public void SetTrigger(string name) => triggers.Add(name);

        public void Play(string stateName) => state = stateName;
        /// <summary>
        /// Layer and normalizedTime are ignored here; Unity starts the state on that layer at that
        /// point of its length.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;

        /// <summary>
        /// Returns true and plays nothing whatever the name; Unity returns false when no clip has
        /// that name.
        /// </summary>
        public bool Play(string animation) { return true; }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
