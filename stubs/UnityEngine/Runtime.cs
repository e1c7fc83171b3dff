// Stand-in for UnityEngine's runtime services (Time, Random, Debug, Application, Input, Screen, Resources,
// LayerMask, RenderSettings): plain state that the host (example/) and the tests set. Only what src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// A fixed step that the host may set, unlike Unity's read-only deltaTime, which is the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time { get; private set; }
        internal static void Advance() { time += deltaTime; }
        internal static void Restart() { time = 0; }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) { generator = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
        /// <summary>
        /// NextDouble never reaches 1, so this never returns max and value stays below 1, unlike
        /// Unity, where both include their upper end.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
        public static float value { get { return (float)generator.NextDouble(); } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
    }

    public static class Application
    {
        static string dataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CatGame");
        /// <summary>The save folder; like Unity's, it exists when read.</summary>
        public static string persistentDataPath { get { System.IO.Directory.CreateDirectory(dataPath); return dataPath; } set { dataPath = value; } }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        static readonly bool[] mouse = new bool[3], mouseDown = new bool[3];
        static readonly HashSet<string> keysDown = new HashSet<string>(), keysUp = new HashSet<string>();
        static readonly HashSet<string> keys = new HashSet<string>();

        /// <summary>Host: holds or releases a mouse button.</summary>
        public static void SetMouseButton(int button, bool down) { mouseDown[button] = down && !mouse[button]; mouse[button] = down; }
        /// <summary>Host: a key goes down now and up on the next frame.</summary>
        public static void PressKey(string key) { keys.Add(key); keysDown.Add(key); }
        /// <summary>Host: called after each frame; keys pressed in the frame before are released.</summary>
        public static void EndFrame()
        {
            keysUp.Clear();
            System.Array.Clear(mouseDown, 0, mouseDown.Length);
            if (keysDown.Count == 0 && keys.Count > 0) { keysUp.UnionWith(keys); keys.Clear(); }
            keysDown.Clear();
        }

        public static bool GetMouseButton(int button) { return mouse[button]; }
        public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
        public static bool GetKeyDown(string key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(string key) { return keysUp.Contains(key); }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static string LayerToName(int layer) { return layer >= 0 && layer < layers.Count ? layers[layer] : ""; }
        public static int NameToLayer(string name)
        {
            // An unknown name is appended and its new index returned (the first gives 6), unlike
            // Unity, which returns -1.
            if (!layers.Contains(name)) layers.Add(name);
            return layers.IndexOf(name);
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight = Color.white;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Func<Object>> registered = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>Host: what a Resources path holds (a prefab is built once, on first load, as an asset).</summary>
        public static void Register(string path, Func<Object> build) { registered[path] = build; loaded.Remove(path); }

        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            if (!loaded.TryGetValue(path, out Object asset) || asset == null)
            {
                string last = path.Substring(path.LastIndexOf('/') + 1);
                // A path with nothing registered still gives a placeholder named after its last
                // segment, unlike Unity, which returns null; a wrong type below does the same.
                asset = registered.TryGetValue(path, out Func<Object> build) ? Engine.Asset(build) : Engine.Asset(() => Placeholder(type, last));
                loaded[path] = asset;
            }
            if (!type.IsInstanceOfType(asset) && asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return type.IsInstanceOfType(asset) ? asset : Engine.Asset(() => Placeholder(type, path.Substring(path.LastIndexOf('/') + 1)));
        }

        static Object Placeholder(Type type, string name)
        {
            if (type == typeof(GameObject) || type == typeof(Object)) return new GameObject(name);
            if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name).AddComponent(type);
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        public static Object[] LoadAll(string path) { return LoadAll<Object>(path); }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string prefix = path.TrimEnd('/') + "/";
            return registered.Keys.Where(k => k.StartsWith(prefix) && !k.Substring(prefix.Length).Contains("/"))
                .OrderBy(k => k, StringComparer.Ordinal).Select(k => Load(k, typeof(T))).OfType<T>().ToArray();
        }

        /// <summary>
        /// Does nothing, unlike Unity, which unloads unreferenced assets and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }
}
