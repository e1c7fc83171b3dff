// The host's part: scene and prefab building (World), frames, and the host actions
// (frames, click, hold, send, touch, leave, mouse, key, type, show, state).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// The sceneLoaded handler is added only on the first Start. Adding it again on each restart
    /// would build every later scene once per earlier Start.
    /// </summary>
    static bool hooked;

    /// <summary>A fresh start: no objects, a new game state, the prefabs registered and "Title Screen" loaded.</summary>
    public static void Start()
    {
        Engine.Reset();
        CurrentGameState.ResetGame();
        CurrentGameState.ActiveCharacter = "Player";
        Input.SetMouseButton(0, false);
        // Prefabs are registered before any scene is loaded and built.
        World.RegisterPrefabs();
        if (!hooked)
        {
            SceneManager.sceneLoaded += (scene, mode) => Engine.Load(() => World.BuildScene(scene.name));
            hooked = true;
        }
        SceneManager.LoadScene("Title Screen");
        Engine.EndOfFrame();
    }

    /// <summary>Runs several host actions, one a line; returns what they print.</summary>
    public static string Run(string lines)
    {
        // Actions that print nothing, and blank or comment lines, leave no empty lines in the
        // result. For example, "click A\nshow B" returns only what show prints.
        return string.Join("\n", lines.Split('\n').Select(Do).Where(o => o.Length > 0));
    }

    /// <summary>Runs one host action; returns what it prints.</summary>
    public static string Do(string line)
    {
        // The leading space lets a '#' at the very start count as a comment, while a '#' inside a
        // word does not. In "frames 3 # wait" the match is at 9, which is where '#' sits in the
        // line, so "frames 3 " is kept.
        int hash = (" " + line).IndexOf(" #", StringComparison.Ordinal);
        string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank or comment-only line prints nothing and, unlike every other line, ends no frame.
        if (words.Length == 0) return "";
        string output = "";
        switch (words[0])
        {
            case "frames": Frames(int.Parse(words[1])); break;
            case "click": Tap(Find(string.Join(" ", words.Skip(1))), false); break;
            case "hold": Tap(Find(string.Join(" ", words.Skip(1))), true); break;
            // Everything after the method name is passed as one string argument. With no words
            // left, the argument is null.
            case "send": Send(Find(words[1]), words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null); break;
            // The last word names the other object, so only the first name may contain spaces.
            case "touch": Touch(string.Join(" ", words.Skip(1).SkipLast(1)), words.Last(), true); break;
            case "leave": Touch(string.Join(" ", words.Skip(1).SkipLast(1)), words.Last(), false); break;
            case "mouse":
                if (words[1] == "up") Input.SetMouseButton(0, false);
                else
                {
                    // Invariant culture makes "12.5" parse the same under any system locale.
                    Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                    Input.SetMouseButton(0, true);
                }
                break;
            case "key": Input.PressKey(words[1]); break;
            // The object name is one word, and the text may hold spaces.
            case "type": TypeInto(Find(words[1]), string.Join(" ", words.Skip(2))); break;
            case "show": output = Show(string.Join(" ", words.Skip(1))); break;
            case "state": output = State(); break;
            default: throw new ArgumentException("unknown host action: " + words[0]);
        }
        // Every action ends the frame once, including show and state.
        Engine.EndOfFrame();
        return output;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
            Input.EndFrame();
        }
    }

    static GameObject Find(string name)
    {
        // GameObject.Find sees only active objects. Failing here names the object instead of
        // raising a later NullReferenceException.
        GameObject go = GameObject.Find(name);
        if (go == null) throw new ArgumentException("no active object named " + name);
        return go;
    }

    // A tap: the object is selected, then its Button runs (a HoldButton gets pointer down and up), or it gets
    // OnMouseDown and OnMouseUp. A hold keeps the press down for longer than the hold time.
    static void Tap(GameObject go, bool hold)
    {
        // The object is selected first because click handlers read
        // EventSystem.current.currentSelectedGameObject to tell which button was tapped.
        EventSystem.current.currentSelectedGameObject = go;
        Button button = go.GetComponent<Button>();
        PointerEventData data = new PointerEventData(EventSystem.current);
        if (button != null && button.isActiveAndEnabled)
        {
            button.OnPointerDown(data);
            if (hold) Frames(15);
            button.OnPointerUp(data);
            // The button is checked again after the press. Handlers run during the press or the
            // held frames may have disabled it or closed its menu, and then onClick is not
            // invoked.
            if (button.interactable && button.isActiveAndEnabled) button.onClick.Invoke();
        }
        else if (go.GetComponent<Toggle>() != null)
        {
            Toggle toggle = go.GetComponent<Toggle>();
            // A toggle in a group only ever turns on from a tap, while a lone toggle flips.
            if (toggle.interactable && toggle.isActiveAndEnabled) toggle.isOn = toggle.group == null ? !toggle.isOn : true;
        }
        else
        {
            go.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
            if (hold) Frames(15);
            go.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
        }
    }

    // An event without an argument goes to a method without parameters where there is one (an overload).
    static void Send(GameObject go, string method, string arg)
    {
        // Only a parameterless method on one of the object's MonoBehaviours decides this.
        // Otherwise the argument is passed even when it is null.
        if (arg == null && go.GetComponents<MonoBehaviour>().Any(m => m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null))
            go.SendMessage(method);
        else go.SendMessage(method, arg);
    }

    // Typing into an InputField, or choosing an option of a Dropdown (its caption, the child Text, shows the choice).
    static void TypeInto(GameObject go, string text)
    {
        Dropdown dropdown = go.GetComponent<Dropdown>();
        if (dropdown == null) { go.GetComponent<InputField>().text = text; return; }
        dropdown.value = dropdown.options.FindIndex(o => o.text == text);
        if (dropdown.value < 0) throw new ArgumentException(go.name + " has no option " + text);
        dropdown.GetComponentInChildren<Text>().text = text;
    }

    static void Touch(string name, string otherName, bool enter)
    {
        GameObject go = Find(name), other = Find(otherName);
        Collider2D collider = other.GetComponent<Collider2D>();
        if (collider == null) throw new ArgumentException(otherName + " has no collider");
        // A trigger collider on either side reports a trigger; solid colliders on both sides report a collision.
        Collider2D[] own = go.GetComponents<Collider2D>();
        if (collider.isTrigger || own.Any(c => c.isTrigger))
            go.SendMessage(enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", collider, SendMessageOptions.DontRequireReceiver);
        // Collisions are sent only on enter. Leaving between two solid colliders sends nothing.
        if (enter && !collider.isTrigger && own.Any(c => !c.isTrigger))
            go.SendMessage("OnCollisionEnter2D", new Collision2D(collider), SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The texts of NAME and its active children, one a line, with what drew on the screen last frame.</summary>
    public static string Show(string name)
    {
        StringBuilder s = new StringBuilder();
        // This includes the object's own Text and skips inactive children.
        foreach (Text t in Find(name).GetComponentsInChildren<Text>())
            s.AppendLine(t.name + ": " + t.text.Replace("\n", " / "));
        foreach (string label in GUI.labels) s.AppendLine("label: " + label);
        return s.ToString().TrimEnd();
    }

    /// <summary>The game's state, as `state` prints it.</summary>
    public static string State()
    {
        StringBuilder s = new StringBuilder();
        GameObject player = GameObject.Find("Player");
        s.AppendLine("scene: " + SceneManager.GetActiveScene().name + "   mode: " + CurrentGameState.mode);
        s.AppendLine("player: " + (player != null ? player.transform.position.ToString() : "none"));
        s.AppendLine("shinies: " + CurrentGameState.shinies + "   time: " + CurrentGameState.TimeOfDay);
        // Items with a count of zero or less are left out.
        s.AppendLine("inventory: " + string.Join(", ", CurrentGameState.inventory.Where(p => p.Value > 0).Select(p => p.Key.Name + " " + p.Value)));
        foreach (CombatantFull.CatSave cat in CurrentGameState.combatants)
            s.AppendLine("cat " + cat.Name + ": level " + cat.Level + ", HP " + cat.Health + "/" + cat.MaxHealth + ", effort " + cat.Effort + "/" + cat.MaxEffort
                + ", XP " + cat.Experience + ", headwear " + (cat.EquippedHeadwear?.Name ?? "-") + ", body " + (cat.EquippedBody?.Name ?? "-")
                + ", collar " + (cat.EquippedCollar?.Name ?? "-"));
        // Only flags set to true are listed, by their key.
        s.AppendLine("changes: " + string.Join(", ", CurrentGameState.GeneralChanges.Where(p => p.Value).Select(p => p.Key)));
        s.AppendLine("notes: " + string.Join(", ", CurrentGameState.Notes.Where(p => p.Value).Select(p => p.Key.getName())));
        s.Append("music: " + (MusicSingleton.Instance != null && MusicSingleton.Instance.Music.isPlaying ? MusicSingleton.Instance.Music.path : ""));
        return s.ToString();
    }
}
