// Stand-in for the engine's player loop: messages, coroutines, triggers, scene loading and taps.
// The example (the host's part) registers the scenes, starts scene 0 and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        private static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        /// <summary>Loads scene 0, as the player does at launch.</summary>
        public static void Start() { SceneManager.Load(0); }

        /// <summary>Runs frames of 1/60 s for the given seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++) Frame();
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.s_Time += 1.0 / 60 * Time.timeScale;
            Time.s_Unscaled += 1.0 / 60;
            foreach (MonoBehaviour mb in Behaviours().Where(m => !m.started))
            {
                mb.started = true;
                Send(mb, "Start");
            }
            Physics();
            foreach (MonoBehaviour mb in Behaviours().Where(m => m.started)) Send(mb, "Update");
            foreach (MonoBehaviour mb in Behaviours())
            {
                foreach (Coroutine co in mb.coroutines.ToArray())
                {
                    if (mb.coroutines.Contains(co) && co.Ready()) Step(co);
                }
            }
            SceneManager.EndOfFrame();
        }

        /// <summary>Taps a button: only an active, enabled and interactable one answers.</summary>
        public static bool Tap(Button button)
        {
            if (button == null || !button.gameObject.activeInHierarchy || !button.enabled || !button.interactable) return false;
            try { button.onClick.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return GameObject.live.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();
        }

        internal static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        /// <summary>Sends Awake/OnEnable or OnDisable through the part of the tree whose state changed.</summary>
        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now || go.asset) return;
            foreach (GameObject g in go.Tree().Where(g => g == go || g.activeSelf).ToList())
            {
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (now) Awaken(mb);
                    else
                    {
                        mb.coroutines.Clear();
                        if (mb.enabled && mb.awoken) Send(mb, "OnDisable");
                    }
                }
            }
        }

        /// <summary>Calls a message by name, private ones too; an exception is logged and play goes on.</summary>
        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            Type type = mb.GetType();
            if (!s_Messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                s_Messages[(type, message)] = method;
            }
            if (method == null) return;
            try { method.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name = null)
        {
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { routine = routine, owner = mb, name = name };
            mb.coroutines.Add(co);
            Step(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            co.frame = Time.frameCount;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                co.done = true;
                co.owner.coroutines.Remove(co);
                return;
            }
            co.wait = co.routine.Current;
            if (co.wait is WaitForSeconds w) co.resumeAt = Time.s_Time + w.seconds;
            if (co.wait is WaitForSecondsRealtime r) co.resumeAt = Time.s_Unscaled + r.seconds;
        }

        /// <summary>
        /// Moves falling bodies, then raises the trigger messages for boxes of active colliders that
        /// overlap in x and y.
        /// </summary>
        private static void Physics()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in GameObject.live.Where(g => g.activeInHierarchy).ToList())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    // One gravity step per frame using the frame's deltaTime, unlike Unity, which
                    // steps 2D physics at a fixed timestep apart from the frame rate; bodies only
                    // fall here and never collide.
                    body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                    go.transform.localPosition += (Vector3)body.velocity * Time.deltaTime;
                }
                colliders.AddRange(go.components.OfType<Collider>());
            }
            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Every overlapping pair counts, with no rigidbody or trigger flag needed,
                    // unlike Unity, where a trigger message needs a rigidbody on one of the two
                    // and a collider set as trigger.
                    if (Overlap(colliders[i], colliders[j])) touching.Add((colliders[i], colliders[j]));
                }
            }
            foreach (var pair in touching) Trigger(pair, s_Touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in s_Touching.Where(p => !touching.Contains(p))) Trigger(pair, "OnTriggerExit");
            s_Touching = touching;
        }

        private static bool Overlap(Collider a, Collider b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            Vector3 sa = a.transform.localScale, sb = b.transform.localScale;
            // Boxes are compared along x and y only, ignoring rotation and z, unlike Unity's
            // colliders, which follow their shape and rotation.
            return Math.Abs(pa.x - pb.x) * 2 < Math.Abs(a.size.x * sa.x) + Math.Abs(b.size.x * sb.x)
                && Math.Abs(pa.y - pb.y) * 2 < Math.Abs(a.size.y * sa.y) + Math.Abs(b.size.y * sb.y);
        }

        private static void Trigger((Collider, Collider) pair, string message)
        {
            foreach (var (self, other) in new[] { pair, (pair.Item2, pair.Item1) })
            {
                if (!self.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy) continue;
                foreach (MonoBehaviour mb in self.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(mb, message, other);
            }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string name;
        internal object wait;
        internal double resumeAt;
        internal int frame;
        internal bool done;

        internal bool Ready()
        {
            if (frame == Time.frameCount) return false;
            switch (wait)
            {
                case WaitForSeconds _: return Time.s_Time >= resumeAt - 1e-9;
                case WaitForSecondsRealtime _: return Time.s_Unscaled >= resumeAt - 1e-9;
                case AsyncOperation op: return op.isDone;
                case Coroutine co: return co.done;
                default: return true;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }
}
