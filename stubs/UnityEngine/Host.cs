// Stand-in for the Unity player loop, the part of the engine that drives the scripts: frames of a
// fixed real length, scene loading by builders that the caller registers, lifecycle messages,
// coroutines, Invoke, delayed Destroy, trigger contacts and the app's pause and resume. Not a Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double at;
            public int frame;
            public bool nextFrame, dead;
        }

        public static float frameLength = 1f / 60f;
        public static int errors;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static event Action cleared;
        internal static double now;
        internal static int loadedLevel;
        internal static string pending;
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static readonly List<Action> later = new List<Action>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static int building, frame;

        public static void Register(string name, Action build)
        {
            scenes.Add((name, build));
        }

        /// <summary>Destroys all but the kept objects, builds the scene, then sends OnEnable.</summary>
        public static void Load(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0) throw new ArgumentException("no scene " + name);
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(g);
            loadedLevel = index;
            int first = objects.Count;
            building++;
            try { scenes[index].build(); }
            finally { building--; }
            foreach (GameObject g in objects.Skip(first).ToList())
                if (g.activeInHierarchy) foreach (Component c in g.components.ToList()) Enable(g, c);
        }

        /// <summary>Runs the action at the start of the next frame, whatever Time.timeScale is.</summary>
        public static void NextFrame(Action action)
        {
            later.Add(action);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frameLength); i++) Frame();
        }

        public static void Frame()
        {
            // Time.deltaTime is always frameLength times timeScale here, not measured real time as
            // in Unity, so every frame has the same length.
            Time.deltaTime = frameLength * Time.timeScale;
            now += Time.deltaTime;
            frame++;
            List<Action> due = later.ToList();
            later.Clear();
            foreach (Action a in due) Guard(a);
            Triggers();
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started).ToList())
            {
                if (!b.gameObject.activeInHierarchy) continue;
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started).ToList())
                if (b.gameObject.activeInHierarchy && b.enabled) Call(b, "Update");
            foreach (var i in invokes.Where(i => i.at <= now + 1e-6).ToList())
            {
                invokes.Remove(i);
                if (!i.owner.destroyed) Call(i.owner, i.method);
            }
            foreach (Routine r in routines.ToList())
                if (!r.dead && (r.nextFrame ? r.frame < frame : r.at <= now + 1e-6))
                {
                    routines.Remove(r);
                    Step(r);
                }
            foreach (var d in doomed.Where(d => d.at <= now + 1e-6).ToList())
            {
                doomed.Remove(d);
                if (d.obj is GameObject g) DestroyNow(g);
                else if (d.obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            if (pending != null)
            {
                string name = pending;
                pending = null;
                Load(name);
            }
        }

        /// <summary>Sends OnApplicationPause to every behaviour, as the phone does.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in Behaviours().ToList()) Call(b, "OnApplicationPause", paused);
        }

        /// <summary>Empties the world, the scene list and the time, for a fresh start.</summary>
        public static void Clear()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            routines.Clear(); invokes.Clear(); doomed.Clear(); later.Clear(); scenes.Clear();
            now = 0; loadedLevel = 0; pending = null; errors = 0;
            Time.timeScale = 1f;
            cleared?.Invoke();
        }

        /// <summary>A GameObject outside the scene, like a prefab or a loaded asset.</summary>
        public static GameObject Asset(string name)
        {
            GameObject g = new GameObject(name) { asset = true };
            objects.Remove(g);
            return g;
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().Where(b => b.enabled));
        }

        internal static void Enable(GameObject g, Component c = null)
        {
            if (building > 0) return;
            // This stub never sends Awake on its own, so OnEnable is the first message a behaviour
            // gets. Unity calls Awake before OnEnable.
            if (c == null) foreach (GameObject o in g.Subtree().Where(o => o.activeInHierarchy)) o.components.ForEach(b => Enable(o, b));
            else if (c is MonoBehaviour b && b.enabled) Call(b, "OnEnable");
        }

        internal static void Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext() || r.dead) return;
            }
            catch (Exception e) { Report(e); return; }
            // Any value yielded other than WaitForSeconds waits a single frame in this stub. That
            // includes a yielded IEnumerator, which Unity would instead run as a nested coroutine,
            // resuming the caller only after it ends.
            r.nextFrame = !(r.body.Current is WaitForSeconds);
            r.frame = frame;
            if (!r.nextFrame) r.at = now + ((WaitForSeconds)r.body.Current).seconds;
            routines.Add(r);
        }

        internal static void Call(MonoBehaviour b, string method, params object[] args)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            Guard(() => m.Invoke(b, m.GetParameters().Length == 0 ? null : args));
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Report(e is TargetInvocationException t ? t.InnerException : e); }
        }

        static void Report(Exception e)
        {
            errors++;
            Console.Error.WriteLine(e);
        }

        internal static void StopRoutines(GameObject g)
        {
            routines.Where(r => r.owner.gameObject == g).ToList().ForEach(r => r.dead = true);
        }

        /// <summary>The sphere colliders of active objects, enabled or not.</summary>
        internal static IEnumerable<SphereCollider> Spheres()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<SphereCollider>());
        }

        static void DestroyNow(GameObject root)
        {
            root.transform.parent = null;
            foreach (GameObject g in root.Subtree().ToList())
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
                StopRoutines(g);
                invokes.RemoveAll(i => i.owner.gameObject == g);
            }
        }

        /// <summary>Copies an object and its children, each component field by field; references
        /// into the copied tree are pointed at the copies.</summary>
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            building++;
            GameObject copy;
            try { copy = Copy(source, parent, map); }
            finally { building--; }
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            // Every instance field is copied here, private and non-serialized ones included.
            // Unity's Instantiate copies only serialized fields.
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(pair.Key);
                        f.SetValue(pair.Value, value is Object o && map.ContainsKey(o) ? map[o] : value);
                    }
            if (copy.activeInHierarchy) Enable(copy);
            return map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Each frame, OnTriggerStay goes to both objects of every overlapping pair of
        /// enabled sphere colliders where one is a trigger.</summary>
        static void Triggers()
        {
            // This stub tests only sphere colliders, once per frame, checks for no Rigidbody and
            // sends only OnTriggerStay. Unity sends trigger messages only when one of the pair has
            // a Rigidbody, and also sends OnTriggerEnter and OnTriggerExit.
            List<SphereCollider> all = Spheres().ToList();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    SphereCollider a = all[i], b = all[j];
                    if (!a.enabled || !b.enabled || !(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) continue;
                    if ((a.Centre() - b.Centre()).magnitude > a.WorldRadius() + b.WorldRadius()) continue;
                    foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>()) Call(m, "OnTriggerStay", b);
                    foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>()) Call(m, "OnTriggerStay", a);
                }
        }
    }
}
