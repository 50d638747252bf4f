// Stand-in for UnityEngine.Animator: no clips or state graph; it keeps its parameters (bools and
// triggers, each name of one type) and the state last played, whose normalizedTime counts stand-in time while the animator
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
        static Animator() => Engine.Frame += Tick;

        // A list, so that Instantiate gives each clone its own copy.
        List<KeyValuePair<string, bool>> values = new List<KeyValuePair<string, bool>>();
        List<string> triggers = new List<string>(); // a parameter has one type: here the kind of its first use
        string state = "";
        float time;

        public float playbackTime { get; set; }

        public void SetBool(string name, bool value) => Set(name, value, false);
        public bool GetBool(string name) => values.Exists(p => p.Key == name && p.Value);
        // A trigger is a bool parameter that stays set: there are no transitions here to consume it.
        public void SetTrigger(string name) => Set(name, true, true);

        // As in Unity, setting a parameter as the other type is a type mismatch: logged, value left alone.
        void Set(string name, bool value, bool trigger)
        {
            if (values.Exists(p => p.Key == name) && triggers.Contains(name) != trigger) { Debug.LogError("Animator: parameter type mismatch: " + name); return; }
            if (trigger && !triggers.Contains(name)) triggers.Add(name);
            values.RemoveAll(p => p.Key == name); values.Add(new KeyValuePair<string, bool>(name, value));
        }

        public void Play(string stateName) { state = stateName; time = 0; }
        public void PlayInFixedTime(string stateName, int layer) => Play(stateName);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state, normalizedTime = time };

        // Play switches states at once; without a state graph nothing ever blends from one state to another.
        public bool IsInTransition(int layerIndex) => false;

        static void Tick()
        {
            foreach (Animator a in Engine.objects.SelectMany(g => g.components.OfType<Animator>()).ToList())
                a.time = a.isActiveAndEnabled ? a.time + Time.deltaTime : 0;
        }
    }
}
