// Stand-in for the Unity engine (UnityEngine.dll): objects, components and transforms, with only the
// members that the game's scripts, the example and the other stand-ins call. Plain: no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string label;
        internal bool destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : label; }
            set { if (this is Component c) c.gameObject.name = value; else label = value; }
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Host.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T copy = (T)Host.Clone(original, parent);
            Transform t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        /// <summary>Destroys at the end of the frame, or t seconds of scaled time later.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            Host.doomed.Add((obj, Host.now + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = target is GameObject g ? g.transform : ((Component)target).transform;
            while (t.parent != null) t = t.parent;
            // A child object gets its root marked as kept in this stub. Unity's DontDestroyOnLoad
            // works only on root objects and warns for others.
            t.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, kept, asset;
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Host.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Activation calls OnEnable at once; deactivation stops the coroutines below.</summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was == activeInHierarchy) return;
            foreach (GameObject g in Subtree().Where(g => g == this || g.active))
            {
                // Deactivation here only stops the coroutines and sends no OnDisable. Unity calls
                // OnDisable on each enabled behaviour that goes inactive.
                if (value) Host.Enable(g);
                else Host.StopRoutines(g);
            }
        }

        internal IEnumerable<GameObject> Subtree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Subtree()));
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy) Host.Enable(this, c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public static GameObject Find(string name)
        {
            // Only the exact name is matched here. Unity's Find also takes a path with '/'
            // separators, which in this stub matches only an object named that literally.
            return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public void SendMessage(string methodName, object value)
        {
            // A behaviour without the method is skipped silently, because Host.Call returns when
            // the method is not found. By default, Unity's SendMessage logs an error when no
            // receiver has the method.
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) Host.Call(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field in this stub, so changing it sends neither OnEnable nor OnDisable,
        /// as Unity's enabled property would.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine up to its first yield now; null waits a frame, WaitForSeconds scaled time.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Host.Step(new Host.Routine { owner = this, body = routine });
        }

        public void StopAllCoroutines()
        {
            Host.routines.Where(r => r.owner == this).ToList().ForEach(r => r.dead = true);
        }

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add((this, methodName, Host.now + time));
        }

        public void CancelInvoke(string methodName)
        {
            Host.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 localEulerAngles { set { localRotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

        Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = Quaternion.Inverse(rotation) * (point - position), s = lossyScale;
            return new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) { position += rotation * translation; }

        /// <summary>Turns about the object's own axes.</summary>
        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
    }
}
