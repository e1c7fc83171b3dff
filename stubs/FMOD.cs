// Stand-in for FMOD Studio and FMODUnity (the audio engine, a device): event instances keep whether they play and
// the parameters set on them, and make no sound. RuntimeManager lists what plays, for the host's `state`.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace FMOD
{
    public enum RESULT { OK, ERR_EVENT_NOTFOUND }
}

namespace FMOD.Studio
{
    public enum STOP_MODE { ALLOWFADEOUT, IMMEDIATE }

    internal class EventState
    {
        public string path;
        public bool playing;
        public readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
    }

    public struct ParameterInstance
    {
        internal EventState owner;
        internal string name;
    }

    public struct EventInstance
    {
        internal EventState state;
        public RESULT start() { state.playing = true; FMODUnity.RuntimeManager.Started(state); return RESULT.OK; }
        public RESULT stop(STOP_MODE mode) { if (state != null) state.playing = false; return RESULT.OK; }
        public RESULT release() { return RESULT.OK; }
        public RESULT setParameterValue(string name, float value) { state.parameters[name] = value; return RESULT.OK; }
        public RESULT getParameterValue(string name, out float value, out float finalvalue)
        {
            state.parameters.TryGetValue(name, out value);
            finalvalue = value;
            return RESULT.OK;
        }
        public RESULT getParameter(string name, out ParameterInstance instance)
        {
            instance = new ParameterInstance { owner = state, name = name };
            return RESULT.OK;
        }
        /// <summary>The event's path and its parameters, for the host and the tests.</summary>
        public string path { get { return state?.path; } }
        public bool isPlaying { get { return state != null && state.playing; } }
        public float this[string parameter] { get { float v = 0; state?.parameters.TryGetValue(parameter, out v); return v; } }
    }
}

namespace FMODUnity
{
    public static class RuntimeManager
    {
        static readonly List<FMOD.Studio.EventState> started = new List<FMOD.Studio.EventState>();
        internal static void Started(FMOD.Studio.EventState s) { started.Remove(s); started.Add(s); if (started.Count > 64) started.RemoveAt(0); }
        /// <summary>The events that play now, oldest first.</summary>
        public static List<string> Playing { get { started.RemoveAll(s => !s.playing); return started.Select(s => s.path).ToList(); } }
        /// <summary>The events started, oldest first, whether or not they still play (one-shots end at once).</summary>
        public static readonly List<string> History = new List<string>();

        public static FMOD.Studio.EventInstance CreateInstance(string path)
        {
            History.Add(path);
            return new FMOD.Studio.EventInstance { state = new FMOD.Studio.EventState { path = path } };
        }
        public static void PlayOneShotAttached(string path, GameObject gameObject) { History.Add(path); }
    }

    public class StudioEventEmitter : MonoBehaviour
    {
        public string Event = "";
    }
}
