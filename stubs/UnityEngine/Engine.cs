// Stand-in for the Unity player loop: Awake, Start, Update, coroutines and Invoke called by
// reflection as Unity does, Instantiate, deferred Destroy and scene loading. The host (examples/Play)
// sets the scene builders and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame;
        internal float until;
    }

    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>(), nextKeysUp = new HashSet<KeyCode>();
        internal static bool loading;
        internal static int? pendingLevel;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The build's scene names, by index, and the host's builder of each.</summary>
        public static string[] sceneNames = new string[0];
        public static Action<int> buildScene;
        public static bool quit;

        public static void ReleaseKey(KeyCode key) { nextKeysUp.Add(key); }

        /// <summary>Takes the object and its children out of the scene: a prefab, never updated, that Instantiate copies.</summary>
        public static void MakePrefab(GameObject prefab)
        {
            prefab.asset = true;
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform) MakePrefab(child.gameObject);
        }

        /// <summary>
        /// Runs one frame in this order: Start, Update, due Invoke calls, ordinary coroutines,
        /// OnBecameVisible, end-of-frame coroutines, then queued destroys. Unlike Unity, no
        /// FixedUpdate, LateUpdate, OnEnable or OnDisable is ever called.
        /// </summary>
        public static void Frame(float seconds = 1f / 60)
        {
            if (pendingLevel != null) LoadPending();
            keysUp = nextKeysUp;
            nextKeysUp = new HashSet<KeyCode>();
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;

            foreach (var c in Live()) if (!c.started && c.gameObject.activeInHierarchy) { c.started = true; Call(c, "Start"); }
            foreach (var c in Live()) if (c.started && c.gameObject.activeInHierarchy) Call(c, "Update");
            foreach (var i in invokes.ToArray())
                if (Time.time >= i.Item3) { invokes.Remove(i); if (i.Item1) Call(i.Item1, i.Item2); }
            Resume(false);
            Camera.SendVisibility();
            Resume(true);
            // Queued destroys happen only here, after the end-of-frame coroutines. Unity destroys
            // them after the Update loop, before rendering.
            foreach (var o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
        }

        static IEnumerable<Component> Live()
        {
            return objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray())
                .Where(c => c.awoken && !c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled));
        }

        internal static void LoadLevel(int index) { pendingLevel = index; }

        static void LoadPending()
        {
            int level = pendingLevel.Value;
            pendingLevel = null;
            foreach (var g in objects.ToArray()) if (g.transform.parent == null && !g.kept) DestroyNow(g);
            Application.loadedLevel = level;
            loading = true;
            buildScene(level);
            loading = false;
            foreach (var g in objects.ToArray()) if (g.activeInHierarchy) AwakeTree(g);
        }

        internal static void AwakeTree(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var c in g.components.ToArray()) if (!c.awoken) Awake(c);
            foreach (Transform child in g.transform) AwakeTree(child.gameObject);
        }

        internal static void Awake(Component c)
        {
            c.awoken = true;
            Call(c, "Awake");
        }

        /// <summary>Calls a method by name, private ones too; an exception is logged, as Unity does.</summary>
        internal static void Call(object target, string name, object argument = null)
        {
            var key = (target.GetType(), name);
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (var t = target.GetType(); t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[key] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError("Exception in " + key.Item1.FullName + "." + name + ": " + e.InnerException);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            var g = o as GameObject;
            if (g == null)
            {
                var c = (Component)o;
                c.gameObject.components.Remove(c);
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                return;
            }
            foreach (Transform child in g.transform) DestroyNow(child.gameObject);
            foreach (var c in g.components) if (c.awoken) Call(c, "OnDestroy");
            foreach (var c in g.components) c.destroyed = true;
            g.destroyed = true;
            objects.Remove(g);
            if (g.transform.parent) g.transform.parent.children.Remove(g.transform);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Coroutine { owner = owner, routine = routine };
            if (Step(r)) routines.Add(r);
            return r;
        }

        static bool Step(Coroutine r)
        {
            try
            {
                if (!r.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogError("Exception in coroutine of " + r.owner.GetType().Name + ": " + e);
                return false;
            }
            r.wait = r.routine.Current;
            r.frame = Time.frameCount;
            var seconds = r.wait as WaitForSeconds;
            if (seconds != null) r.until = Time.time + seconds.seconds;
            return true;
        }

        /// <summary>
        /// Resumes the coroutines due: WaitForEndOfFrame at the end of the frame, the others after
        /// Update in a later frame, WaitForSeconds once its scaled time has passed.
        /// </summary>
        static void Resume(bool endOfFrame)
        {
            foreach (var r in routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                bool due = endOfFrame ? r.wait is WaitForEndOfFrame
                    : !(r.wait is WaitForEndOfFrame) && r.frame < Time.frameCount && (!(r.wait is WaitForSeconds) || Time.time >= r.until);
                if (due && !Step(r)) routines.Remove(r);
            }
        }

        /// <summary>
        /// Copies a GameObject with its children and components; references that lead inside the
        /// copied tree are pointed at the copies. Awake runs on the copy when it is active.
        /// </summary>
        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = position ?? original.transform.position;
            copy.transform.rotation = rotation ?? original.transform.rotation;
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, typeof(Component), map);
            if (!loading) AwakeTree(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelfFlag = original.activeSelfFlag };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            if (parent) { copy.transform.parentTransform = parent; parent.children.Add(copy.transform); }
            foreach (var c in original.components)
                if (!(c is Transform)) { var n = (Component)Activator.CreateInstance(c.GetType()); copy.Attach(n); map[c] = n; }
            foreach (Transform child in original.transform) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>
        /// Copies every instance field not marked NonSerialized, private ones included, from the
        /// object's own type up to but not including the stop type. Unity's Instantiate copies only
        /// serialized fields. So a private field without SerializeField keeps its default on a
        /// Unity copy but is copied here.
        /// </summary>
        static void CopyFields(object from, object to, Type stop, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != stop && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(to, CloneValue(f.GetValue(from), map));
        }

        static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null)) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
            if (value == null || value is string || value is ValueType || value is Delegate) return value;
            var array = value as Array;
            if (array != null)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map), i);
                return copy;
            }
            var type = value.GetType();
            if (value is IList && type.IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(CloneValue(item, map));
                return list;
            }
            // An instance of a class without Serializable is shared by reference with the
            // original. Unity does not serialize such a field, so its copy would not hold the
            // original's object.
            if (!type.IsDefined(typeof(SerializableAttribute), false)) return value;
            var clone = Activator.CreateInstance(type, true);
            CopyFields(value, clone, typeof(object), map);
            return clone;
        }
    }
}
