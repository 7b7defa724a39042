// Stand-in for Unity's object model: Object (with Unity's null comparison of destroyed objects),
// GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return this == o as Object; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }

        public static void DontDestroyOnLoad(Object obj) { (obj as GameObject ?? ((Component)obj).gameObject).kept = true; }

        /// <summary>
        /// Only a GameObject can be copied here. Unity also takes a component and returns the
        /// copy's matching component, but a component passed here reaches Clone as null.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object { return (T)(Object)Engine.Clone(original as GameObject, null, null); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Engine.Clone(original as GameObject, position, rotation);
        }

        /// <summary>Components of active scene objects, in the order the objects were made.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Searches components only, so asking for GameObject gives an empty array, where Unity
            // returns the active GameObjects.
            return Engine.objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true, kept, asset;
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every object gets a RectTransform, where Unity gives a plain GameObject a Transform.
            transform = new RectTransform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeInHierarchy
        {
            get { return activeSelfFlag && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            if (activeInHierarchy && !Engine.loading) Engine.AwakeTree(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (activeInHierarchy && !Engine.loading) Engine.Awake(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        /// <summary>
        /// Includes components of inactive children as well. Unity's call without arguments leaves
        /// inactive ones out.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        /// <summary>Calls the method of that name, private ones too, on every component that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no component has is dropped silently; Unity's SendMessage reports an
            // error when no receiver is found.
            foreach (var c in components.ToArray())
                Engine.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
        public void StopAllCoroutines() { Engine.routines.RemoveAll(r => r.owner == this); }

        public void Invoke(string methodName, float time) { Engine.invokes.Add(Tuple.Create(this, methodName, Time.time + time)); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }

    /// <summary>
    /// Positions are offsets from the parent's position: the parent's rotation and scale do not move
    /// its children, which is all the game needs.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return parentTransform ? parentTransform.position + localPosition : localPosition; }
            set { localPosition = parentTransform ? value - parentTransform.position : value; }
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public void SetParent(Transform newParent)
        {
            var world = position;
            if (parentTransform) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent) newParent.children.Add(this);
            position = world;
        }

        public void SetAsLastSibling()
        {
            if (!parentTransform) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Add(this);
        }

        public void Rotate(float x, float y, float z) { rotation = Quaternion.Euler(rotation.eulerAngles + new Vector3(x, y, z)); }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Reads and writes localPosition directly, with no anchors or pivot, and setting it resets
        /// z to 0.
        /// </summary>
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = value; } }
    }
}
