// Stand-in for UnityEngine.Animator: no clips or state graph; it keeps its parameters (bools and
// triggers) and the state last played, whose normalizedTime counts stand-in time while the animator
// is active and enabled (one loop a second, from 0 when played; back to 0 while inactive or disabled).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) => name == state;
    }

    public class Animator : Behaviour
    {
        static readonly HashSet<Animator> live = new HashSet<Animator>(ReferenceEqualityComparer.Instance);
        static Animator() => Engine.Frame += Tick;

        Animator self; // differs from this in a clone made by Instantiate, which then takes its own copies
        Dictionary<string, bool> values = new Dictionary<string, bool>();
        string state = "";
        float time;

        public Animator() { self = this; live.Add(this); }

        public float playbackTime { get; set; }

        Dictionary<string, bool> Values
        {
            get
            {
                if (!ReferenceEquals(self, this)) { self = this; values = new Dictionary<string, bool>(values); live.Add(this); }
                return values;
            }
        }

        public void SetBool(string name, bool value) => Values[name] = value;
        public bool GetBool(string name) => Values.TryGetValue(name, out bool v) && v;
        // A trigger is a bool parameter that stays set: there are no transitions here to consume it.
        public void SetTrigger(string name) => Values[name] = true;

        public void Play(string stateName) { _ = Values; state = stateName; time = 0; }
        public void PlayInFixedTime(string stateName, int layer) => Play(stateName);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            _ = Values;
            return new AnimatorStateInfo { state = state, normalizedTime = time };
        }

        // Play switches states at once; without a state graph nothing ever blends from one state to another.
        public bool IsInTransition(int layerIndex) => false;

        static void Tick()
        {
            foreach (Animator a in live.ToList())
            {
                if (a == null || a.gameObject == null) live.Remove(a);
                else a.time = a.isActiveAndEnabled ? a.time + Time.deltaTime : 0;
            }
        }
    }
}
