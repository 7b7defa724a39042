using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the Unity editor does for a scene: objects with their components, inspector fields set and
/// buttons wired to the handlers they stand for. Art and sound are blank named placeholders.
/// </summary>
static class Editor
{
    public static GameObject Go(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent) go.transform.SetParent(parent);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Go(name, parent).AddComponent<T>();
    }

    /// <summary>The object of that name under root, root included.</summary>
    public static GameObject Find(GameObject root, string name)
    {
        return root.GetComponentsInChildren<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
    }

    /// <summary>
    /// Sets each inspector field still empty: an object or engine component is a child named after
    /// the field (an existing one first), a sprite or clip a placeholder of that name.
    /// </summary>
    public static T Fill<T>(T component) where T : Component
    {
        for (var type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                var fieldType = f.FieldType;
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector)) || !ReferenceEquals(f.GetValue(component), null)
                    || fieldType.Assembly != typeof(GameObject).Assembly || !typeof(UnityEngine.Object).IsAssignableFrom(fieldType))
                    continue;
                if (fieldType == typeof(Sprite) || fieldType == typeof(AudioClip))
                {
                    f.SetValue(component, Resources.Load(f.Name, fieldType));
                    continue;
                }
                var child = Find(component.gameObject, f.Name) ?? Go(f.Name, component.transform);
                f.SetValue(component, fieldType == typeof(GameObject) ? child : child.GetComponent(fieldType) ?? child.AddComponent(fieldType));
            }
        return component;
    }

    /// <summary>A field by name, private ones too; a number given for an enum field is its value.</summary>
    public static void Set(object target, string field, object value)
    {
        var f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        f.SetValue(target, f.FieldType.IsEnum && value is int ? Enum.ToObject(f.FieldType, value) : value);
    }

    public static Button Button(string name, Transform parent, UnityEngine.Object target, string method, object argument = null)
    {
        var button = Add<Button>(name, parent);
        button.onClick.AddPersistentListener(target, method, argument);
        return button;
    }

    /// <summary>Takes the object out of the scene: it becomes a prefab.</summary>
    public static GameObject Prefab(GameObject go)
    {
        Engine.MakePrefab(go);
        return go;
    }

    public static void Move(GameObject root, string parent, params string[] names)
    {
        foreach (var name in names) Find(root, name).transform.SetParent(Find(root, parent).transform);
    }

    public static void Hide(GameObject root, params string[] names)
    {
        foreach (var name in names) Find(root, name).SetActive(false);
    }
}
