// Stand-in for the Unity engine, written for this project: the frame loop, life cycle, coroutines,
// cloning, and the host's side that the start and the tests use to drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static int frame;
        internal static bool building, mouseDown;

        class Routine { public MonoBehaviour owner; public IEnumerator body; public int resumeFrame; }

        internal static GameObject GameObjectOf(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

        internal static void Call(MonoBehaviour b, string method)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m == null) return;
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Wake()
        {
            if (building) return;
            foreach (var b in behaviours.ToList())
            {
                if (b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) continue;
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        static bool Live(MonoBehaviour b) { return b && b.awoken && b.enabled && b.gameObject.activeInHierarchy; }

        internal static void Run(MonoBehaviour owner, IEnumerator body) { Step(new Routine { owner = owner, body = body }); }

        static void Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return;
                var wait = r.body.Current as WaitForSeconds;
                // A WaitForSeconds becomes whole frames at a fixed 60 per second, at least one
                // (0.5 s gives 30), where Unity waits on scaled game time; any other yielded value
                // resumes on the next frame.
                r.resumeFrame = frame + (wait == null ? 1 : Math.Max(1, (int)Math.Ceiling(wait.seconds * 60 - 1e-4)));
                routines.Add(r);
            }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException ? e.InnerException : e); }
        }

        internal static void Frame()
        {
            frame++;
            SceneManagement.SceneManager.LoadPending();
            var snapshot = behaviours.ToList();
            foreach (var b in snapshot)
            {
                if (!Live(b) || b.started) continue;
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in snapshot)
                if (Live(b) && b.started) Call(b, "Update");
            foreach (var r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (frame >= r.resumeFrame) { routines.Remove(r); Step(r); }
            }
            foreach (var o in pendingDestroy.ToList()) DestroyNow(GameObjectOf(o));
            pendingDestroy.Clear();
        }

        internal static void DestroyNow(GameObject g)
        {
            if (g.destroyed) return;
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            roots.Remove(g);
            Mark(g);
            behaviours.RemoveAll(b => b.destroyed);
            routines.RemoveAll(r => !r.owner);
        }

        static void Mark(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            foreach (Transform child in g.transform) Mark(child.gameObject);
        }

        internal static void Clear()
        {
            foreach (var g in roots.ToList()) DestroyNow(g);
            behaviours.Clear();
            routines.Clear();
            pendingDestroy.Clear();
            frame = 0;
        }

        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            var source = GameObjectOf(original);
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(source, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (parent == null) roots.Add(copy);
            else
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            Wake();
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject g, Dictionary<Object, Object> map)
        {
            var c = new GameObject(g.name, g.components[0].GetType()) { active = g.active };
            map[g] = c;
            map[g.transform] = c.transform;
            foreach (var comp in g.components.Skip(1)) map[comp] = c.Add(comp.GetType());
            foreach (Transform child in g.transform)
            {
                var cc = CopyTree(child.gameObject, map);
                cc.transform.parentTransform = c.transform;
                c.transform.children.Add(cc.transform);
            }
            return c;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
                    if (CopyValue(f.GetValue(from), f.FieldType, map, out var value)) f.SetValue(to, value);
                }
        }

        // Copies a serialized value as Unity does; references into the cloned hierarchy point at the clone.
        internal static bool CopyValue(object v, Type type, Dictionary<Object, Object> map, out object copy)
        {
            copy = v;
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (v != null && map.TryGetValue((Object)v, out var mapped)) copy = mapped;
                return true;
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || (type.IsValueType && type.Namespace == "UnityEngine")) return true;
            // A null array or list stays null in the clone, whereas Unity's serializer gives an
            // empty one.
            if (v == null) return type.IsArray || typeof(IList).IsAssignableFrom(type);
            if (v is UnityEventBase e) { copy = e.CopyWith(map); return true; }
            Type element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            // Any other field type, even a [Serializable] class or struct that Unity would copy,
            // is skipped and keeps what the clone's own initializers gave it.
            if (element == null) return false;
            var items = new ArrayList();
            foreach (var item in (IList)v)
            {
                if (!CopyValue(item, element, map, out var itemCopy)) return false;
                items.Add(itemCopy);
            }
            if (type.IsArray) copy = items.ToArray(element);
            else
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in items) list.Add(item);
                copy = list;
            }
            return true;
        }
    }

    /// <summary>
    /// The host's side: what the Unity player and its user do. The start and the tests drive the
    /// scripts through it.
    /// </summary>
    public static class Host
    {
        public static IEnumerable<GameObject> Roots { get { return Engine.roots.Where(g => !g.destroyed).ToList(); } }

        public static void Frame() { Engine.Frame(); }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.Frame();
        }

        /// <summary>Marks an object built by a scene as a prefab asset: out of the scene, never woken.</summary>
        public static Transform Prefab(GameObject g)
        {
            Engine.roots.Remove(g);
            g.asset = true;
            return g.transform;
        }

        /// <summary>An active object by '/'-separated names from a root object, or null.</summary>
        public static GameObject Find(string path)
        {
            var parts = path.Split('/');
            var g = Roots.FirstOrDefault(r => r.activeSelf && r.name == parts[0]);
            foreach (var part in parts.Skip(1))
            {
                if (g == null) return null;
                g = g.transform.children.Select(c => c.gameObject).FirstOrDefault(c => c.activeSelf && c.name == part);
            }
            return g;
        }

        public static void Click(GameObject g)
        {
            EventSystem.current.currentSelectedGameObject = g;
            var button = g.GetComponent<Button>();
            if (button != null)
            {
                if (button.enabled && button.interactable) button.onClick.Invoke();
                return;
            }
            Engine.mouseDown = true;
            foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList()) Engine.Call(b, "OnMouseDown");
            Engine.mouseDown = false;
        }

        public static void Type(GameObject g, string text) { g.GetComponent<InputField>().text = text; }

        public static void Drag(GameObject g, float value)
        {
            var slider = g.GetComponent<Slider>();
            if (slider.interactable) slider.value = value;
        }

        /// <summary>Destroys every object and clears the frame count, for a fresh start.</summary>
        public static void Reset()
        {
            Engine.Clear();
            SceneManagement.SceneManager.Clear();
            EventSystem.current.currentSelectedGameObject = null;
        }
    }
}
