// Stand-in for UnityEngine's assets and renderers (Sprite, AudioClip, SpriteRenderer, Renderer, Camera, Canvas,
// Animator, AudioSource): they keep what is set on them and draw or play nothing. Only what src/ calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        /// <summary>A blank sprite is one unit square: the bounds are the object's scale.</summary>
        public Bounds bounds { get { return new Bounds { size = transform.lossyScale }; } }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0, 0, 1, 1);
        public static Camera main { get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); } }
        Vector3 Scale() { return new Vector3(Screen.height / (2f * orthographicSize), Screen.height / (2f * orthographicSize), 1f); }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position, s = Scale();
            return new Vector3(Screen.width / 2f + d.x * s.x, Screen.height / 2f + d.y * s.y, p.z - transform.position.z);
        }
    }

    /// <summary>Immediate-mode labels: what OnGUI drew in the last frame, for the host to show.</summary>
    public static class GUI
    {
        public static Color contentColor = Color.white;
        public static readonly List<string> labels = new List<string>();
        public static void Label(Rect position, string text) { labels.Add(text); }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>The triggers set, in order, for the host and the tests to read.</summary>
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) { parameters[name] = true; triggers.Add(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
    }
}
