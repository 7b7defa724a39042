// Stand-in for Unity's UI and events: Button, Text, Image, Slider and Toggle (onValueChanged fires
// when the value changes), UnityEvent with code listeners and the editor's persistent calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A call set in the editor: a method of an object, with its argument. Copies of a prefab call their own objects.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
        public object argument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        public List<PersistentCall> calls = new List<PersistentCall>();

        public void AddPersistentListener(Object target, string method, object argument = null)
        {
            calls.Add(new PersistentCall { target = target, method = method, argument = argument });
        }

        protected void InvokePersistent()
        {
            foreach (var call in calls.ToArray())
            {
                // A persistent call with no target throws here, while Unity skips a persistent
                // call whose target is missing.
                var m = call.target.GetType().GetMethod(call.method);
                m.Invoke(call.target, m.GetParameters().Length == 0 ? null : new[] { call.argument });
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized]
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            InvokePersistent();
            foreach (var l in listeners.ToArray()) l();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized]
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent();
            foreach (var l in listeners.ToArray()) l(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        float current;

        public float value
        {
            get { return current; }
            // The stub stores the value as given. Unity's Slider first clamps it to its minimum
            // and maximum, and rounds it when wholeNumbers is set, before it compares and fires
            // onValueChanged.
            set { if (current == value) return; current = value; onValueChanged.Invoke(value); }
        }
    }

    public class Toggle : Selectable
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        bool on = true;

        public bool isOn
        {
            get { return on; }
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }
}
