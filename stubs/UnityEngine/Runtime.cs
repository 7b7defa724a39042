// Stand-in for Unity's runtime services: Application, Time, Input, Debug, Resources (the files under
// src/Resources), PlayerPrefs (the device's store, kept in a file), JsonUtility, WWW (the records
// server answers in process), yield instructions and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public enum KeyCode { Escape }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int loadedLevel;

        /// <summary>The device's network; INTERNET=off in the environment takes the device offline.</summary>
        public static NetworkReachability internetReachability = Environment.GetEnvironmentVariable("INTERNET") == "off"
            ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Loads at the start of the next frame, as Unity does at the end of this one.</summary>
        public static void LoadLevel(int index) { Engine.LoadLevel(index); }

        public static void LoadLevel(string name)
        {
            int index = Array.IndexOf(Engine.sceneNames, name);
            if (index < 0) Debug.LogError("scene " + name + " is not in the build");
            else Engine.LoadLevel(index);
        }

        public static void OpenURL(string url) { Debug.Log("open url: " + url); }

        public static void Quit() { Debug.Log("quit"); Engine.quit = true; }
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
        public static int frameCount;
    }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) { return Engine.keysUp.Contains(key); }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>
        /// A file under Resources named path, with or without its extension. Art and sound are not in
        /// the repository: a sprite or clip is a blank placeholder of that name.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (type == typeof(Sprite)) return new Sprite { name = path };
            if (type == typeof(AudioClip)) return new AudioClip { name = path };
            string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"))
                .FirstOrDefault(f => Path.GetFileName(f) == path || Path.GetFileNameWithoutExtension(f) == path);
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
        }

        public static Object Load(string path) { return Load(path, typeof(TextAsset)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
    }

    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "SpaceGame", "PlayerPrefs.json");
        static Dictionary<string, string> store;

        static Dictionary<string, string> Store
        {
            get
            {
                return store ?? (store = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>());
            }
        }

        public static bool HasKey(string key) { return Store.ContainsKey(key); }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Store.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Store[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(Store));
        }
    }

    public static class JsonUtility
    {
        // Public fields only, as Unity's serializer: properties are left out.
        static JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers = { info => { foreach (var p in info.Properties.Where(p => p.AttributeProvider is PropertyInfo).ToList()) info.Properties.Remove(p); } }
            }
        };

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public class WWWForm
    {
        internal Dictionary<string, string> fields = new Dictionary<string, string>();

        public void AddField(string fieldName, int value) { fields[fieldName] = value.ToString(); }
    }

    /// <summary>Only the records server is reached, in process; other addresses, and no network, answer nothing.</summary>
    public class WWW
    {
        public string text;

        public WWW(string url, WWWForm form = null)
        {
            var uri = new Uri(url);
            text = uri.Host == RecordsServer.host && Application.internetReachability != NetworkReachability.NotReachable
                ? RecordsServer.Answer(uri.AbsolutePath, form == null ? new Dictionary<string, string>() : form.fields) : "";
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
