// Stand-in for the engine's player loop and asset loading: Awake, Start, Update, coroutines, tweens and
// deferred destruction run by Engine.Step, the frame step that the player and the tests call; Resources.Load
// builds each prefab from the game type of that name, as the prefab that isn't written would hold it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, double at)> destroyAt = new List<(Object, double)>();
        internal static int frame;
        internal static double now;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> Roots => roots.ToList();

        internal static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        internal static IEnumerable<GameObject> All() => Roots.SelectMany(Tree);

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (; type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)))
                        yield return f;
        }

        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (var g in Tree(go).Where(g => g.activeInHierarchy).ToList())
                foreach (var script in g.components.OfType<MonoBehaviour>().ToList())
                    if (!script.awoken)
                    {
                        script.awoken = true;
                        Call(script, "Awake");
                    }
        }

        // An exception in a script is logged and the frame goes on, as the engine does.
        static void Call(MonoBehaviour script, string name)
        {
            var key = (script.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                // A Start written as an IEnumerator only returns its enumerator, which is dropped
                // here, so its body never runs; Unity would run such a Start as a coroutine.
                method?.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        static bool Live(MonoBehaviour script) => !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;

        /// <summary>
        /// Only Awake, Start and Update are ever sent here; Unity also calls OnEnable, OnDisable,
        /// LateUpdate, OnDestroy and its other messages.
        /// </summary>
        public static void Step(float deltaTime)
        {
            frame++;
            now += deltaTime;
            Time.deltaTime = deltaTime;
            foreach (var root in Roots)
                Wake(root);
            var scripts = All().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(Live).ToList();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in scripts.Where(Live))
                Call(script, "Update");
            foreach (var co in coroutines.ToList())
            {
                if (!co.owner.gameObject.activeInHierarchy || co.owner.destroyed)
                    co.done = true;
                else if (co.frame < frame && now >= co.resumeAt)
                    co.Advance();
            }
            coroutines.RemoveAll(c => c.done);
            DG.Tweening.DOTween.Step(deltaTime);
            foreach (var d in destroyAt.Where(d => d.at <= now).ToList())
            {
                destroyAt.Remove(d);
                Kill(d.obj);
            }
        }

        static void Kill(Object obj)
        {
            if (obj is GameObject go)
            {
                go.transform.SetParent(null);
                roots.Remove(go);
                foreach (var g in Tree(go))
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                }
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        // Unloads the scene: every object goes at once, with its coroutines and tweens.
        public static void Clear()
        {
            foreach (var root in Roots)
                Kill(root);
            coroutines.Clear();
            destroyAt.Clear();
            DG.Tweening.DOTween.Clear();
        }
    }

    public static class Resources
    {
        internal static bool building;
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            // Every path gives an asset here. A name that matches no script type still gives a
            // bare object, and other asset types give a blank instance, where Unity's
            // Resources.Load returns null for a path that holds nothing.
            if (!loaded.TryGetValue(path, out var asset))
                loaded[path] = asset = Build(typeof(T), path.Substring(path.LastIndexOf('/') + 1));
            return asset is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)) ? go.GetComponent<T>() : asset as T;
        }

        static Object Build(Type type, string name)
        {
            if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
            {
                var blank = (Object)Activator.CreateInstance(type);
                blank.name = name;
                return blank;
            }
            var script = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a != typeof(Object).Assembly && !a.IsDynamic)
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException) { return Type.EmptyTypes; } })
                .FirstOrDefault(t => t.Name == name && t.IsSubclassOf(typeof(MonoBehaviour)));
            building = true;
            try
            {
                var go = new GameObject(name);
                if (script != null)
                    Fill(go.AddComponent(script), 0);
                return go;
            }
            finally
            {
                building = false;
            }
        }

        // Each part a prefab would hold gets a child named after its field.
        static void Fill(Component c, int depth)
        {
            foreach (var f in Engine.SerializedFields(c.GetType()).Where(f => !f.IsDefined(typeof(HideInInspector))))
            {
                Type t = f.FieldType;
                if (t == typeof(List<Transform>))
                {
                    var list = (List<Transform>)f.GetValue(c) ?? new List<Transform>();
                    for (int i = 0; i < 8; i++)
                        list.Add(Part(c, f.Name + i).transform);
                    f.SetValue(c, list);
                }
                else if (t == typeof(GameObject))
                    f.SetValue(c, Part(c, f.Name));
                else if (t == typeof(Transform))
                    f.SetValue(c, Part(c, f.Name).transform);
                else if (t.IsSubclassOf(typeof(Behaviour)) && depth < 3)
                {
                    var part = Part(c, f.Name).AddComponent(t);
                    Fill(part, depth + 1);
                    f.SetValue(c, part);
                }
            }
        }

        static GameObject Part(Component owner, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(owner.transform);
            return go;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double resumeAt;
        internal bool done;

        internal void Advance()
        {
            try
            {
                done = !routine.MoveNext();
                // Any yielded value other than WaitForSeconds waits a single frame here, while
                // Unity waits for a yielded Coroutine or nested IEnumerator to finish.
                resumeAt = Engine.now + (routine.Current is WaitForSeconds w ? w.seconds : 0);
                frame = Engine.frame;
            }
            catch (Exception e)
            {
                Debug.Log(e);
                done = true;
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
