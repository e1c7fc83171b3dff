// Stand-in for UnityEngine.UI, UnityEngine.EventSystems and UnityEngine.Events: UI components that keep their
// state and run their listeners when the host (example/) taps them. Only what src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>Listeners: added in code, or wired as in the inspector by the host (target and method name, copied with prefabs).</summary>
    [Serializable]
    public class UnityEventBase : IRemappable
    {
        internal List<(Object target, string method, object arg)> persistent = new List<(Object, string, object)>();
        public void AddPersistentListener(Object target, string method, object arg = null) { persistent.Add((target, method, arg)); }
        protected void InvokePersistent()
        {
            foreach (var call in persistent.ToList())
            {
                if (call.target == null) continue;
                GameObject go = call.target as GameObject ?? ((Component)call.target).gameObject;
                Component receiver = call.target as Component;
                if (receiver != null) Engine.Call(receiver, call.method, call.arg == null ? new object[0] : new[] { call.arg });
                else Engine.Send(go, call.method, call.arg, call.arg != null, true);
            }
        }
        object IRemappable.Remap(Dictionary<Object, Object> map)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            copy.persistent = persistent.Select(c => (c.target != null && map.TryGetValue(c.target, out Object t) ? t : c.target, c.method, c.arg)).ToList();
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction a in listeners.ToList()) a();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg)
        {
            InvokePersistent();
            foreach (UnityAction<T0> a in listeners.ToList()) a(arg);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static EventSystem host;
        /// <summary>
        /// Unlike Unity, where current is null until an event system exists, this getter makes one
        /// on first use and keeps it.
        /// </summary>
        public static EventSystem current
        {
            get { return host != null ? host : (host = Engine.Asset(() => new GameObject("EventSystem").AddComponent<EventSystem>())); }
            set { host = value; }
        }
        public GameObject currentSelectedGameObject;
    }

    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public InputButton button;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public class UIBehaviour : MonoBehaviour { }
    public class EventTrigger : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        string shown = "";
        /// <summary>As in Unity, a null text is kept as empty.</summary>
        public string text { get { return shown; } set { shown = value ?? ""; } }
    }

    public class Outline : UIBehaviour
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public bool preserveAspect;
    }

    public struct ColorBlock
    {
        public Color normalColor, pressedColor, disabledColor;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white, pressedColor = new Color(0.78f, 0.78f, 0.78f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f) };
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>A tap, as the event system delivers it: pointer down, pointer up, then the click if interactable.</summary>
        public void Tap()
        {
            PointerEventData data = new PointerEventData(EventSystem.current);
            OnPointerDown(data);
            OnPointerUp(data);
            if (interactable && isActiveAndEnabled) onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;
        public bool isOn
        {
            get { return on; }
            // Unity's Toggle will not turn off the last toggle that is on in a group that
            // disallows switching off, and sets it back on; here any toggle turns off, and a group
            // only turns the others off.
            set
            {
                if (on == value) return;
                on = value;
                if (value && group != null) foreach (Toggle t in group.toggles.Where(t => t != this && t.on)) t.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
        public ToggleGroup group;
    }

    public class ToggleGroup : UIBehaviour
    {
        internal IEnumerable<Toggle> toggles { get { return FindObjectsOfType<Toggle>().Where(t => t.group == this); } }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }
        public List<OptionData> options = new List<OptionData>();
        /// <summary>
        /// A plain field: setting it neither clamps it to the options nor raises a change event, as
        /// Unity's Dropdown.value does.
        /// </summary>
        public int value;
    }

    public class InputField : Selectable
    {
        /// <summary>
        /// A plain field with no change event, unlike Unity's InputField.text, whose setter raises
        /// onValueChanged.
        /// </summary>
        public string text = "";
    }

    public class ScrollRect : UIBehaviour
    {
        public bool vertical = true;
    }
}
