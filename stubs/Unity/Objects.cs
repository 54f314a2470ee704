// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and RectTransform, with Instantiate as a deep clone and Destroy deferred to the frame's end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        public static Object Instantiate(Object original) => Instantiate(original, null);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);

        public static Object Instantiate(Object original, Transform parent)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, map);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent);
            Engine.Wake(copy);
            return map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { activeSelf = source.activeSelf, laidOut = source.laidOut };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            ((RectTransform)go.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.gameObject = go;
                go.components.Add(made);
                map[c] = made;
            }
            foreach (var child in source.transform.children)
                Clone(child.gameObject, map).transform.SetParent(go.transform);
            return go;
        }

        // Copies what the engine would serialise, pointing references inside the copied tree at their copies.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (var f in Engine.SerializedFields(from.GetType()))
            {
                object value = f.GetValue(from);
                // Arrays and other reference values are shared with the original, and every public
                // field is copied whatever its type. Unity's serialisation gives the copy its own
                // arrays and serialisable objects and skips types it can't serialise. Only a list
                // is rebuilt, with its Object items remapped.
                if (value is Object o)
                    value = map.TryGetValue(o, out var mapped) ? mapped : o;
                else if (value is IList list && !(value is Array))
                {
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list)
                        copy.Add(item is Object io && map.TryGetValue(io, out var m) ? m : item);
                    value = copy;
                }
                f.SetValue(to, value);
            }
            if (from is Behaviour b)
                ((Behaviour)to).enabled = b.enabled;
        }

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (obj != null)
                Engine.destroyAt.Add((obj, Engine.now + t));
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool laidOut = Resources.building;
        internal readonly bool asset = Resources.building;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            if (!asset)
                Engine.roots.Add(this);
        }

        public bool activeInHierarchy =>
            !destroyed && !asset && activeSelf && (transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        // The layout that held the UI parts of a made-up object isn't written, so such an object
        // gets the UI part it is asked for.
        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T found && !c.destroyed)
                    return found;
            if (laidOut && typeof(T).Namespace == "UnityEngine.UI" && !typeof(T).IsAbstract)
                return (T)(object)AddComponent(typeof(T));
            return default;
        }

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        /// <summary>
        /// Compares the whole name only; Unity's GameObject.Find treats a name containing '/' as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Starts even on an inactive object and runs up to the first yield; Unity refuses to start
        /// a coroutine there and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine, frame = Engine.frame };
            co.Advance();
            if (!co.done)
                Engine.coroutines.Add(co);
            return co;
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent { get => parentTransform; set => SetParent(value); }

        /// <summary>
        /// Keeps localPosition, so the world position shifts with the new parent; Unity's SetParent
        /// and its parent setter keep the world position by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            else
                Engine.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            else if (!gameObject.asset)
                Engine.roots.Add(gameObject);
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            // Adds local offsets only and ignores the parent's scale, and there is no rotation; in
            // Unity a parent's scale and rotation change the world position too.
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void SetAsFirstSibling()
        {
            parent.children.Remove(this);
            parent.children.Insert(0, this);
        }

        // A part of the path that the unwritten layout would hold is made on the way.
        public Transform Find(string path)
        {
            Transform at = this;
            foreach (var part in path.Split('/'))
            {
                var next = at.children.FirstOrDefault(c => c.name == part);
                if (next == null)
                {
                    next = new GameObject(part) { laidOut = true }.transform;
                    next.SetParent(at);
                }
                at = next;
            }
            return at;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
