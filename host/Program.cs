// The start: builds the scene, then plays the engine's part, running frames and taking a user's
// clicks and keys as typed lines.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using _Scripts.UI._UIBase;

/// <summary>
/// Length of one simulated frame, about 0.0333 seconds, so one second of waiting is about 30 ticks.
/// </summary>
public static class Program
{
    public const float Frame = 1 / 30f;

    /// <summary>
    /// Builds the scene and runs one frame before the prompt, then handles one line at a time until
    /// input ends. An exception from any command prints as an error line and the loop carries on.
    /// </summary>
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Scene.Build();
        Engine.Tick(Frame);
        Console.WriteLine("ready: wait S | click PATH | call Type.Method [arg] | key KEY S | drag PATH DX DY | close PATH | screen");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Console.WriteLine(Run(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    /// <summary>Runs one command and returns what to print.</summary>
    public static string Run(string line)
    {
        // Splits on spaces and drops empty pieces, so extra spacing is ignored. A missing argument
        // throws an index error, which Main prints.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            // A blank line prints an empty reply and runs no frame.
            return "";
        }
        switch (w[0])
        {
            case "wait":
                Wait(Number(w[1]));
                // Returns at once because Wait has already run its frames. Only commands that
                // break out of the switch get the extra frame at the end.
                return "ok";
            case "click":
                Button button = Find(w[1]).GetComponent<Button>();
                // Refuses what a user could not press: no Button, a button under an inactive
                // parent, or a non-interactable one.
                if (button == null || !button.gameObject.activeInHierarchy || !button.interactable)
                {
                    return "not clickable: " + w[1];
                }
                button.onClick.Invoke();
                break;
            case "call":
                Call(w[1], w.Length > 2 ? w[2] : null);
                break;
            case "key":
                // Key names match KeyCode members regardless of case. The key stays down for the
                // given seconds of frames and is released before the closing frame.
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
                Input.SetKey(key, true);
                Wait(Number(w[2]));
                Input.SetKey(key, false);
                break;
            case "drag":
                GameObject go = Find(w[1]);
                // Plays a press, one drag by the given delta, and a release through the object's
                // listener, skipping each callback that has no handler.
                UIEventListener listener = UIEventListener.Get(go);
                if (listener.onPress != null)
                {
                    listener.onPress(go, true);
                }
                if (listener.onDrag != null)
                {
                    listener.onDrag(go, new Vector2(Number(w[2]), Number(w[3])));
                }
                if (listener.onPress != null)
                {
                    listener.onPress(go, false);
                }
                break;
            case "close":
                Find(w[1]).SetActive(false);
                break;
            case "screen":
                // Only reads state, so it returns without running a frame.
                return Screen();
            default:
                return "unknown command: " + w[0];
        }
        Engine.Tick(Frame);
        return "ok";
    }

    static float Number(string s)
    {
        // Invariant culture keeps "." as the decimal point, so "0.5" parses the same everywhere.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>Runs frames for that many seconds (at least one).</summary>
    public static void Wait(float seconds)
    {
        // The t == 0 test makes zero or negative seconds still run one frame. For example, 0.05
        // seconds runs two frames, at t = 0 and t ≈ 0.033.
        for (float t = 0; t < seconds || t == 0; t += Frame)
        {
            Engine.Tick(Frame);
        }
    }

    /// <summary>An object by its path from a root, inactive ones too.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        foreach (GameObject root in Engine.Objects)
        {
            // Only top-level objects named like the first path part start a walk. If that walk
            // fails, the next root with the same name is tried before throwing.
            if (root.transform.parent != null || root.name != names[0])
            {
                continue;
            }
            Transform t = root.transform;
            for (int i = 1; i < names.Length && t != null; i++)
            {
                Transform next = null;
                // There is no break, so among same-named siblings the last one wins. A missing
                // name leaves t null and ends the walk.
                for (int c = 0; c < t.childCount; c++)
                {
                    if (t.GetChild(c).name == names[i])
                    {
                        next = t.GetChild(c);
                    }
                }
                t = next;
            }
            if (t != null)
            {
                return t.gameObject;
            }
        }
        throw new ArgumentException("no object " + path);
    }

    /// <summary>Calls a handler as a scene button bound to it would: on the first such component,
    /// an active one if there is one.</summary>
    public static void Call(string target, string arg)
    {
        string[] parts = target.Split('.');
        // Takes the first type in GameManager's assembly with that simple name. An unknown name
        // finds no component and throws below.
        Type type = Array.Find(typeof(GameManager).Assembly.GetTypes(), t => t.Name == parts[0]);
        Component found = null;
        foreach (GameObject go in Engine.Objects)
        {
            Component c = type == null ? null : go.GetComponent(type);
            // A later component replaces the kept one only when the kept one is inactive and the
            // later one is active. So the first active component wins, and an inactive one is used
            // only if none is active.
            if (c != null && (found == null || !found.gameObject.activeInHierarchy && go.activeInHierarchy))
            {
                found = c;
            }
        }
        if (found == null)
        {
            throw new ArgumentException("no component " + parts[0]);
        }
        MethodInfo m = found.GetType().GetMethod(parts[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // A parameterless method ignores the typed text. Otherwise the text is converted to the
        // first parameter's type, for example "2" to int or "true" to bool.
        object[] args = m.GetParameters().Length == 0 ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        // DoNotWrapExceptions lets the handler's own exception reach Main, so its message prints
        // instead of a generic invocation error.
        m.Invoke(found, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    /// <summary>The active menu, open dialogs, visible texts, sounds playing, actors and the ball.</summary>
    public static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        ShellManager shell = ShellManager.Instance;
        sb.AppendLine("menu: " + (shell.activeMenu == null ? "-" : shell.activeMenu.name));
        foreach (GameObject go in Engine.Objects)
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            // These are the same four types Scene creates inactive, so a dialog line appears only
            // while one is showing.
            if (go.GetComponent<UIDialog>() != null || go.GetComponent<DialogSetting>() != null || go.GetComponent<RankPanel>() != null || go.GetComponent<UnlockItem>() != null)
            {
                sb.AppendLine("dialog: " + go.name);
            }
            Text text = go.GetComponent<Text>();
            UILabel label = go.GetComponent<UILabel>();
            if (text != null || label != null)
            {
                sb.AppendLine(Path(go) + ": " + (text != null ? text.text : label.text));
            }
            // Only sources on this object itself count, so each source is reported once, when its
            // own object is visited.
            foreach (AudioSource source in go.GetComponentsInChildren<AudioSource>())
            {
                if (source.gameObject == go && source.isPlaying)
                {
                    sb.AppendLine("sound: " + source.clip.name);
                }
            }
        }
        foreach (Actor actor in GameManager.Instance.actors)
        {
            if (actor != null && actor.gameObject.activeInHierarchy)
            {
                sb.AppendLine(actor.name + " " + actor.teamType + " " + actor.transform.position + " " + actor.MoveType);
            }
        }
        sb.Append("ball: " + (Ball.Instance.holder == null ? "free" : Ball.Instance.holder.name) + " " + Ball.Instance.transform.position);
        return sb.ToString();
    }

    static string Path(GameObject go)
    {
        // Joins names from the root down with "/", the same form Find walks, for example
        // Shell/StartMenu.
        return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
    }
}
