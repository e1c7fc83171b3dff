// Stand-in for the Unity player loop: the scene's object list, Awake/OnEnable/Start/Update/LateUpdate, deferred
// Destroy, scene loading and Instantiate's copy. Not Unity: the host (example/) drives it with Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<(Object target, float at)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static List<MonoBehaviour> pendingAwake;
        static int assetDepth;
        static string pendingScene;

        public static bool BuildingAsset { get { return assetDepth > 0; } }

        /// <summary>Builds a prefab or other asset: its objects stay out of the scene and get no messages.</summary>
        public static T Asset<T>(Func<T> build)
        {
            assetDepth++;
            try { return build(); } finally { assetDepth--; }
        }

        /// <summary>Builds a scene's objects; Awake and OnEnable run once all of them stand, as when Unity loads a scene.</summary>
        public static void Load(Action build)
        {
            List<MonoBehaviour> outer = pendingAwake;
            pendingAwake = new List<MonoBehaviour>();
            List<MonoBehaviour> batch = pendingAwake;
            try { build(); } finally { pendingAwake = outer; }
            foreach (MonoBehaviour m in batch) Awaken(m);
        }

        /// <summary>Ends the running game: every object goes, kept ones too, with what waited on them; the clock restarts.</summary>
        public static void Reset()
        {
            foreach (GameObject go in SceneObjects().Where(g => g.transform.parentValue == null)) DestroyNow(go);
            scene.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            Time.Restart();
        }

        internal static void Register(GameObject go) { scene.Add(go); }
        internal static List<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed).ToList(); }

        internal static void InitStrings(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour m) || m.awoken || m.destroyed || !m.gameObject.activeInHierarchy) return;
            if (pendingAwake != null) { if (!pendingAwake.Contains(m)) pendingAwake.Add(m); return; }
            m.awoken = true;
            Call(m, "Awake");
            if (m.enabledValue && !m.destroyed && m.gameObject.activeInHierarchy) Call(m, "OnEnable");
        }

        internal static void Activated(GameObject go)
        {
            foreach (MonoBehaviour m in go.GetComponentsInChildren<MonoBehaviour>())
            {
                if (!m.awoken) Awaken(m);
                else if (m.enabledValue) Call(m, "OnEnable");
            }
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (MonoBehaviour m in go.GetComponentsInChildren<MonoBehaviour>(true))
                if (m.awoken && m.enabledValue) Call(m, "OnDisable");
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == parameters);
            methods[(type, name, parameters)] = found;
            return found;
        }

        internal static bool Call(Component c, string name, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), name, args.Length);
            if (m == null) return false;
            // Unlike Unity, which logs an exception thrown by a message such as Update and carries
            // on with the frame, this stub rethrows the inner exception out of Call and so out of
            // Frame.
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }

        internal static void Send(GameObject go, string name, object value, bool hasValue, bool require)
        {
            bool received = false;
            foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
            {
                MethodInfo mi = hasValue ? FindMethod(m.GetType(), name, 1) : null;
                if (mi != null)
                {
                    Type p = mi.GetParameters()[0].ParameterType;
                    object arg = value == null || p.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p, System.Globalization.CultureInfo.InvariantCulture);
                    received |= Call(m, name, arg);
                }
                else received |= Call(m, name);
            }
            if (!received && require) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- frames ----

        /// <summary>Runs one frame: Start where due, FixedUpdate and physics, Update, LateUpdate, OnGUI, end of frame.</summary>
        public static void Frame()
        {
            Time.Advance();
            foreach (MonoBehaviour m in Live()) if (!m.started && !m.destroyed && m.isActiveAndEnabled) { m.started = true; Call(m, "Start"); }
            // FixedUpdate and the physics step run exactly once per frame here, using the frame's
            // deltaTime, whereas Unity runs them zero or more times per frame on a fixed timestep.
            foreach (MonoBehaviour m in Live()) if (m.started && m.isActiveAndEnabled) Call(m, "FixedUpdate");
            foreach (GameObject go in SceneObjects()) if (go.activeInHierarchy) foreach (Rigidbody2D rb in go.GetComponents<Rigidbody2D>()) rb.Step(Time.deltaTime);
            foreach (MonoBehaviour m in Live()) if (m.started && m.isActiveAndEnabled) Call(m, "Update");
            foreach (MonoBehaviour m in Live()) if (m.started && m.isActiveAndEnabled) Call(m, "LateUpdate");
            GUI.labels.Clear();
            // OnGUI is called once per frame in this stub, while Unity may call it several times a
            // frame, once per GUI event.
            foreach (MonoBehaviour m in Live()) if (m.started && m.isActiveAndEnabled) Call(m, "OnGUI");
            EndOfFrame();
        }

        static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy) foreach (Component c in go.components) if (c is MonoBehaviour m && m.awoken && !m.destroyed) live.Add(m);
            return live;
        }

        /// <summary>Carries out what waits for the end of a frame: the destroys that are due and a scene load.</summary>
        public static void EndOfFrame()
        {
            foreach (var d in destroyQueue.ToList())
            {
                if (d.at > Time.time) continue;
                destroyQueue.Remove(d);
                DestroyNow(d.target);
            }
            while (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                foreach (GameObject go in SceneObjects().Where(g => g.transform.parentValue == null && !g.keep)) DestroyNow(go);
                scene.RemoveAll(g => g.destroyed);
                SceneManager.Activate(name);
            }
        }

        internal static void LoadScene(string name) { pendingScene = name; }

        internal static void Destroy(Object obj, float delay)
        {
            if (!ReferenceEquals(obj, null)) destroyQueue.Add((obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyComponent(c);
                go.destroyed = true;
                go.transform.parentValue?.children.Remove(go.transform);
                scene.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c) { DestroyComponent(c); c.gameObject.components.Remove(c); }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour m)
            {
                if (m.awoken && m.enabledValue && m.gameObject.activeInHierarchy) Call(m, "OnDisable");
                if (m.awoken) Call(m, "OnDestroy");
            }
            c.destroyed = true;
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position = null)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParentQuiet(parent);
            if (position.HasValue) copy.transform.position = position.Value;
            if (!copy.asset && copy.activeInHierarchy) Load(() => { foreach (MonoBehaviour m in copy.GetComponentsInChildren<MonoBehaviour>()) Awaken(m); });
            return map[original is GameObject ? source : original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.activeSelfValue = source.activeSelfValue;
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1)) map[c] = copy.AddComponentInternal(c.GetType());
            if (parent != null) copy.transform.SetParentQuiet(parent);
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    // Public fields of types Unity does not serialize, such as dictionaries, are
                    // still copied here.
                    bool serialized = !f.IsInitOnly && (f.DeclaringType.Assembly == typeof(Engine).Assembly
                        || (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false));
                    if (serialized) f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            if (from is Behaviour b) ((Behaviour)to).enabledValue = b.enabledValue;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is IRemappable r) return r.Remap(map);
            if (value is Array a && !(value is string))
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // Any other reference, such as an instance of a plain serializable class, is shared by
            // the original and the copy here, whereas Unity's Instantiate gives the copy its own.
            return value;
        }
    }

    internal interface IRemappable { object Remap(Dictionary<Object, Object> map); }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
