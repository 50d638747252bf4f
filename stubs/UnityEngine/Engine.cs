// Stand-in for the Unity engine's player loop, for the host (example or tests) that
// takes Unity's place: Engine.Step runs one frame (Time, Start, Update, invokes,
// coroutines, tweens, the drawn frame's WaitForEndOfFrame, end-of-frame destroys and scene
// unloads); Engine.Reset starts afresh. The stand-in is global state: one host, one test at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static event Action Frame;
        // True while the frame has been drawn and WaitForEndOfFrame coroutines run.
        internal static bool drawing;

        // What the game's code threw inside a frame: Unity logs it and goes on.
        public static readonly List<Exception> exceptions = new List<Exception>();

        internal class Invocation { public MonoBehaviour target; public string method; public double due; public float rate; }

        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) g.destroyed = true;
            objects.Clear(); roots.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); exceptions.Clear();
            Time.timeAsDouble = 0; Time.deltaTime = 0; Time.frameCount = 0;
            Pixelplacement.Tween.StopAll();
            Input.Reset(); Resources.registry.Clear(); SceneManager.Reset(); Application.Reset(); AudioListener.volume = 1f;
        }

        // A prefab is an asset outside the scene: not found, not updated, not unloaded.
        public static GameObject Prefab(GameObject g)
        {
            g.isAsset = true;
            roots.Remove(g.transform);
            foreach (Transform t in g.GetComponentsInChildren<Transform>(true)) objects.Remove(t.gameObject);
            return g;
        }

        public static void Step(float dt)
        {
            Time.frameCount++;
            Time.timeAsDouble += dt;
            Time.deltaTime = dt;
            foreach (MonoBehaviour mb in Live())
                if (!mb.started && mb.isActiveAndEnabled && !mb.destroyed) { mb.started = true; CallMessage(mb, "Start"); }
            // Only Start and Update are sent each frame: unlike Unity, this loop never calls
            // FixedUpdate or LateUpdate.
            foreach (MonoBehaviour mb in Live())
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) CallMessage(mb, "Update");
            foreach (Invocation i in invokes.ToList())
            {
                if (i.target.destroyed) { invokes.Remove(i); continue; }
                if (Time.timeAsDouble + 1e-6 < i.due) continue;
                if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
                Call(i.target, FindMethod(i.target.GetType(), i.method));
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.Stop(); continue; }
                if (c.CanResume()) c.Advance();
            }
            Frame?.Invoke();
            drawing = true;
            foreach (Coroutine c in coroutines.Where(c => c.endOfFrame).ToList())
                if (!c.done) { c.endOfFrame = false; c.Advance(); }
            drawing = false;
            // Queued destroys happen here, after the WaitForEndOfFrame coroutines have run. Unity
            // carries them out after the Update loop and before rendering, so its end-of-frame
            // code no longer sees the destroyed objects.
            foreach (Object o in destroyQueue.ToList()) { destroyQueue.Remove(o); if (!o.destroyed) o.DestroyNow(); }
            SceneManager.Unload();
            Input.EndFrame();
        }

        // Runs frames of dt until the condition holds or the stand-in time runs out; the
        // short sleep lets real network and file work finish between frames.
        public static bool RunUntil(Func<bool> condition, float seconds = 10f, float dt = 0.02f)
        {
            double end = Time.timeAsDouble + seconds;
            while (!condition())
            {
                if (Time.timeAsDouble >= end) return false;
                Step(dt);
                if (coroutines.Count > 0) System.Threading.Thread.Sleep(1);
            }
            return true;
        }

        public static void Run(float seconds, float dt = 0.02f)
        {
            double end = Time.timeAsDouble + seconds - 1e-6;
            while (Time.timeAsDouble < end) Step(dt);
        }

        static List<MonoBehaviour> Live() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static MethodInfo FindMethod(Type t, string name)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }

        internal static void CallMessage(MonoBehaviour mb, string message) => Call(mb, FindMethod(mb.GetType(), message));

        static void Call(MonoBehaviour mb, MethodInfo m)
        {
            if (m == null) return;
            try
            {
                object r = m.Invoke(mb, null);
                // Any called message or invoked method that returns an IEnumerator runs as a
                // coroutine here. Unity does this for Start, but reports a script error for an
                // Update written as a coroutine.
                if (r is IEnumerator e) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Report(ex.InnerException); }
        }

        internal static void Report(Exception ex)
        {
            exceptions.Add(ex);
            Debug.LogError(ex.ToString());
        }

        internal static void Awaken(MonoBehaviour mb)
        {
            if (mb.awoken) { if (mb.enabled) Enabled(mb); return; }
            mb.awoken = true;
            CallMessage(mb, "Awake");
            if (mb.enabled && !mb.destroyed) Enabled(mb);
        }
        internal static void Enabled(MonoBehaviour mb) { if (mb.onEnabled) return; mb.onEnabled = true; CallMessage(mb, "OnEnable"); }
        internal static void Disabled(MonoBehaviour mb) { if (!mb.onEnabled) return; mb.onEnabled = false; CallMessage(mb, "OnDisable"); }

        internal static void ActivationChanged(GameObject g, bool wasActive)
        {
            bool now = g.activeInHierarchy;
            if (now == wasActive) return;
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (now) Awaken(mb);
                else { Disabled(mb); mb.StopAllCoroutines(); }
            }
            foreach (Transform c in g.transform.children.ToList())
                if (c.gameObject.activeSelf) ActivationChanged(c.gameObject, wasActive);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, root = routine };
            c.stack.Push(routine);
            owner.coroutines.Add(c);
            coroutines.Add(c);
            c.Advance();
            return c;
        }

        // Instantiate: the object and its children with their components, field values
        // copied, references into the cloned hierarchy pointed at the clones.
        internal static Object Clone(Object original, Transform parent)
        {
            if (original is Component comp)
            {
                GameObject g = (GameObject)Clone(comp.gameObject, parent);
                return g.components[comp.gameObject.components.IndexOf(comp)];
            }
            if (!(original is GameObject go))
            {
                Object copy = (Object)original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> cloned = new List<Component>();
            GameObject root = CloneTree(go, map, cloned);
            root.name = go.name + "(Clone)";
            foreach (Component c in cloned) Remap(c, map);
            if (parent != null) root.transform.SetParent(parent, false);
            if (root.activeInHierarchy) { root.activeSelfValue = false; root.SetActive(true); }
            return root;
        }

        static GameObject CloneTree(GameObject g, Dictionary<object, object> map, List<Component> cloned)
        {
            GameObject c = new GameObject(g.name) { activeSelfValue = false };
            map[g] = c;
            RectTransform st = (RectTransform)g.transform, ct = (RectTransform)c.transform;
            ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
            ct.sizeDelta = st.sizeDelta; ct.pivot = st.pivot;
            map[st] = ct;
            foreach (Component comp in g.components)
            {
                if (comp is Transform) continue;
                // Every field is shallow-copied here, serialized or not, and references to plain
                // class instances are shared with the original. Unity's Instantiate copies only
                // serialized fields, giving serializable classes their own copy, and leaves all
                // other fields at their initial values.
                Component cc = (Component)comp.ShallowCopy();
                cc.gameObject = c;
                if (cc is MonoBehaviour mb) { mb.awoken = mb.started = mb.onEnabled = false; mb.coroutines = new List<Coroutine>(); }
                c.components.Add(cc);
                map[comp] = cc;
                cloned.Add(cc);
            }
            foreach (Transform child in g.transform.children.ToList())
            {
                GameObject cc = CloneTree(child.gameObject, map, cloned);
                roots.Remove(cc.transform);
                cc.transform.parentValue = ct;
                ct.children.Add(cc.transform);
            }
            c.activeSelfValue = g.activeSelfValue;
            return c;
        }

        static void Remap(object target, Dictionary<object, object> map)
        {
            for (Type t = target.GetType(); t != null && t.Assembly != typeof(object).Assembly; t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object)) break;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(target, Copy(f.GetValue(target), map));
            }
        }

        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            // Arrays of primitive elements are returned as they are, so the clone shares them with
            // the original, whereas Unity gives a clone its own copy of a serialized array.
            if (v is Array a && !a.GetType().GetElementType().IsPrimitive)
            {
                Array n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Copy(n.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in l) n.Add(Copy(e, map));
                return n;
            }
            return v;
        }
    }

    public static class Time
    {
        internal static double timeAsDouble;
        public static float time => (float)timeAsDouble;
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction { internal virtual bool KeepWaiting => false; }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        internal override bool KeepWaiting => !isDone;
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, endOfFrame;
        int resumeFrame;
        double resumeTime;
        Func<bool> waiting;
        internal override bool KeepWaiting => !done;

        internal bool CanResume() => !endOfFrame && Time.frameCount >= resumeFrame && Time.timeAsDouble + 1e-6 >= resumeTime && (waiting == null || !waiting());

        internal void Advance()
        {
            while (stack.Count > 0 && !done)
            {
                bool more;
                try { more = stack.Peek().MoveNext(); }
                catch (Exception ex) { Engine.Report(ex); Stop(); return; }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                object y = stack.Peek().Current;
                if (y is IEnumerator sub && !(y is CustomYieldInstruction)) { stack.Push(sub); continue; }
                endOfFrame = y is WaitForEndOfFrame;
                resumeFrame = Time.frameCount + 1;
                resumeTime = y is WaitForSeconds w ? Time.timeAsDouble + w.seconds : 0;
                waiting = y is YieldInstruction yi && !(y is WaitForSeconds) ? () => yi.KeepWaiting
                        : y is CustomYieldInstruction cy ? () => cy.keepWaiting : (Func<bool>)null;
                return;
            }
            Stop();
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
            Engine.coroutines.Remove(this);
        }
    }
}
