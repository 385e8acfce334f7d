// Stand-in for the engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform): only the members the game calls, with the engine rules it relies on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string m_Name;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        /// <summary>
        /// A destroyed object compares equal to null, as in the engine.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return other is Object o ? this == o : other is null && this == null; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Copies the object with its children and components, named "name(Clone)".
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject clone = GameObject.Copy(original, null);
            clone.name = original.name + "(Clone)";
            Host.ActiveChanged(clone, false);
            return clone;
        }

        public static void Destroy(Object obj)
        {
            // Destruction happens at once, unlike Unity, which finishes it after the current
            // Update loop; a destroyed component is only flagged, so it stays in its object's list
            // and the host still sends it messages.
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is not null) obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            // Walks up to the root and keeps it, unlike Unity, which accepts only a root object
            // and warns when given a child.
            Transform root = go.transform;
            while (root.parent is not null) root = root.parent;
            root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in GameObject.live.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                T found = go.GetComponent<T>();
                if (found is not null) return found;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        /// <summary>Every object of the loaded scenes and the kept ones, in creation order.</summary>
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        internal bool asset;
        private bool m_Active = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            foreach (Type type in components)
            {
                if (type != typeof(RectTransform)) AddComponent(type);
            }
        }

        private GameObject(string name, bool rect)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            transform.m_GameObject = this;
            this.components.Add(transform);
            live.Add(this);
        }

        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy { get { return m_Active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            bool was = activeInHierarchy;
            m_Active = value;
            Host.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy && !asset) Host.Awaken(mb);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>Looks at the object itself, then depth first at its active children.</summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children)
            {
                if (!child.gameObject.activeInHierarchy) continue;
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>Finds an active object by name, or by a path "a/b" through active children.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            foreach (GameObject go in live.ToArray())
            {
                if (go.name != parts[0] || !go.activeInHierarchy) continue;
                Transform t = go.transform;
                for (int i = 1; i < parts.Length && t is not null; i++)
                {
                    t = t.Find(parts[i]);
                    if (t is not null && !t.gameObject.activeInHierarchy) t = null;
                }
                if (t is not null) return t.gameObject;
            }
            return null;
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
            {
                foreach (GameObject go in child.gameObject.Tree()) yield return go;
            }
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            if (activeInHierarchy)
            {
                m_Active = false;
                Host.ActiveChanged(this, true);
            }
            foreach (GameObject go in Tree().ToList())
            {
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().Where(m => m.awoken)) Host.Send(mb, "OnDestroy");
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
                live.Remove(go);
            }
            transform.parent?.children.Remove(transform);
        }

        /// <summary>
        /// Copies an object for Instantiate: fields of plain values and object references are copied,
        /// events and collections start new, as the engine's serialisation does.
        /// </summary>
        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject go = new GameObject(original.name, original.transform is RectTransform) { tag = original.tag, m_Active = original.m_Active, asset = true };
            CopyFields(original.transform, go.transform);
            go.transform.SetParent(parent, false);
            foreach (Component c in original.components.Skip(1))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                CopyFields(c, copy);
                copy.m_GameObject = go;
                go.components.Add(copy);
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, go.transform);
            go.asset = false;
            return go;
        }

        private static void CopyFields(object from, object to)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
                    // Object references keep pointing at the original's objects, unlike Unity,
                    // which redirects references inside the copied hierarchy to their clones;
                    // lists and arrays keep what the constructor made, while Unity copies
                    // serialized ones; private fields are copied even without SerializeField.
                    if (f.FieldType.IsValueType || f.FieldType == typeof(string) || typeof(Object).IsAssignableFrom(f.FieldType)) f.SetValue(to, f.GetValue(from));
                }
            }
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so unlike Unity setting it sends no OnEnable or OnDisable; the host reads
        /// it when choosing who gets Update.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;
        [NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

        /// <summary>Starts the coroutine method of that name (private ones too), so it can be stopped by name.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = (IEnumerator)GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            return Host.StartCoroutine(this, routine, methodName);
        }

        /// <summary>Stops only the coroutines started by that name.</summary>
        public void StopCoroutine(string methodName) { coroutines.RemoveAll(co => co.name == methodName); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;
        [NonSerialized] private Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
        /// <summary>
        /// Sums the parents' local positions, ignoring their scale and rotation, unlike Unity's
        /// world position.
        /// </summary>
        public Vector3 position { get { return m_Parent is null ? localPosition : m_Parent.position + localPosition; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            m_Parent?.children.Remove(this);
            m_Parent = p;
            p?.children.Add(this);
            // Only the position is kept; unlike Unity, rotation and scale are not adjusted for the
            // new parent.
            if (worldPositionStays) localPosition = p is null ? world : world - p.position;
            if (!gameObject.asset) Host.ActiveChanged(gameObject, was);
        }

        /// <summary>Finds a child by name or by a path "a/b", active or not.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t is null) return null;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        /// <summary>
        /// Assumes a centred pivot with sizeDelta as the size, while in Unity the rect follows the
        /// pivot and the anchors.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }
}
