// The scenes and prefabs that the scripts look up: Unity assets that are not here, built as plain objects with
// the components and inspector fields the scripts read. A method marked [Scene(name)] builds (part of) a scene
// when it loads; one marked [Prefab(path)] builds what Resources.Load(path) returns, and one marked so that takes
// a GameObject adds its part to that prefab once it is built. One that returns string[] names the blank sprites of
// a sheet in the folder path (what Resources.LoadAll finds there).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public sealed class SceneAttribute : Attribute
{
    public readonly string Name;
    public SceneAttribute(string name) { Name = name; }
}

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public sealed class PrefabAttribute : Attribute
{
    public readonly string Path;
    public PrefabAttribute(string path) { Path = path; }
}

public static partial class World
{
    static MethodInfo[] Builders()
    {
        return typeof(World).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .OrderBy(m => m.DeclaringType.Name + "." + m.Name, StringComparer.Ordinal).ToArray();
    }

    public static void RegisterPrefabs()
    {
        MethodInfo[] builders = Builders();
        foreach (MethodInfo m in builders)
            foreach (PrefabAttribute p in m.GetCustomAttributes<PrefabAttribute>())
                if (m.ReturnType == typeof(string[]))
                    foreach (string sprite in (string[])m.Invoke(null, null))
                        Resources.Register(p.Path + "/" + sprite, () => new Sprite { name = sprite });
                else if (m.GetParameters().Length == 0)
                    Resources.Register(p.Path, () =>
                    {
                        GameObject prefab = (GameObject)m.Invoke(null, null);
                        foreach (MethodInfo part in builders.Where(b => b.GetParameters().Length == 1 && b.GetCustomAttributes<PrefabAttribute>().Any(a => a.Path == p.Path)))
                            part.Invoke(null, new object[] { prefab });
                        return prefab;
                    });
    }

    public static void BuildScene(string name)
    {
        foreach (MethodInfo m in Builders())
            if (m.GetCustomAttributes<SceneAttribute>().Any(s => s.Name == name)) m.Invoke(null, null);
    }

    // ---- building helpers ----

    public static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static T With<T>(this GameObject go, Action<T> init = null) where T : Component
    {
        T c = go.GetComponent<T>() ?? go.AddComponent<T>();
        init?.Invoke(c);
        return c;
    }

    public static GameObject At(this GameObject go, float x, float y)
    {
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>A UI button whose onClick calls METHOD on TARGET, as wired in the inspector.</summary>
    public static GameObject UIButton(string name, GameObject parent, UnityEngine.Object target = null, string method = null, object arg = null)
    {
        GameObject go = Obj(name, parent);
        Button b = go.With<Button>();
        if (target != null) b.onClick.AddPersistentListener(target, method, arg);
        Obj("Text", go).With<Text>();
        return go;
    }

    public static Text UIText(string name, GameObject parent, string text = "")
    {
        return Obj(name, parent).With<Text>(t => t.text = text);
    }
}
