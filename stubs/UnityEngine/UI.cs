// Stand-in for the Unity engine, written for this project: UI components, events and the event
// system. No drawing: each component keeps the state that a user would see.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    /// <summary>
    /// Events run their persistent calls before their added listeners, each over a copy of its
    /// list, and log exceptions from the called methods instead of passing them on. CopyWith sends
    /// each persistent call to the clone's object through the map, or keeps the old target when the
    /// map lacks it.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        // Persistent calls, as a scene wires them: kept on clones and pointed at the clone's objects.
        private readonly List<(Object target, MethodInfo method, object[] args)> persistent = new List<(Object, MethodInfo, object[])>();

        public void AddPersistentListener(UnityAction call) { AddPersistent(call, new object[0]); }
        public void AddPersistentListener<T>(UnityAction<T> call, T argument) { AddPersistent(call, new object[] { argument }); }

        private void AddPersistent(Delegate call, object[] args) { persistent.Add(((Object)call.Target, call.Method, args)); }

        internal UnityEventBase CopyWith(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var (target, method, args) in persistent)
                copy.persistent.Add((map.TryGetValue(target, out var mapped) ? mapped : target, method, args));
            return copy;
        }

        protected void InvokePersistent()
        {
            foreach (var (target, method, args) in persistent.ToArray())
            {
                try { method.Invoke(target, args); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }

        protected static void Safe(Action call)
        {
            try { call(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke()
        {
            InvokePersistent();
            foreach (var l in listeners.ToArray()) Safe(() => l());
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0)
        {
            InvokePersistent();
            foreach (var l in listeners.ToArray()) Safe(() => l(arg0));
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();
        public GameObject currentSelectedGameObject;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : MonoBehaviour { public string text = ""; }

    public class InputField : MonoBehaviour { public string text = ""; }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        /// <summary>
        /// Unity resizes the image's rect to the sprite's pixel size. Here the body is empty, so
        /// sizes stay as they were.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : MonoBehaviour
    {
        public class SliderEvent : UnityEvent<float> { }
        public bool interactable = true;
        public float minValue = 0, maxValue = 1;
        [SerializeField] private float current;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get { return current; }
            set
            {
                float v = Math.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
