// The host's part: loads TitleScreen and runs frames from typed input, one line at a time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// Runs until a script calls Application.Quit or standard input ends, handling each line with
    /// Type before reading the next, so piped input replays a session frame by frame.
    /// </summary>
    public static void Main()
    {
        // Set before Start so the scene's first PlayerPrefs read comes from this file; setting it
        // also drops any values already loaded.
        Host.PrefsFile = "PlayerPrefs.txt";
        Start("TitleScreen");
        string line;
        while (!Host.Quit && (line = Console.ReadLine()) != null)
        {
            Type(line);
        }
    }

    public static void Start(string scene)
    {
        // Register replaces a scene of the same name, so calling Start again does not duplicate
        // the three scenes before Boot clears the world.
        Scenes.Register();
        Host.Boot(scene);
    }

    /// <summary>
    /// One typed line: "show", "click NAME", "hover NAME", or a frame of held buttons and axis
    /// values ("Jump Horizontal=-1"), run N times with a leading number.
    /// </summary>
    public static void Type(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // An empty or all-space line leaves words empty and first null, and falls to the frame
        // branch, which runs one frame with nothing held.
        string first = words.Length > 0 ? words[0] : null;
        string rest = words.Length > 1 ? string.Join(' ', words, 1, words.Length - 1) : "";
        if (first == "show")
        {
            Console.Write(Show());
        }
        else if (first == "click")
        {
            Button button = Find(rest)?.GetComponent<Button>();
            // Needs an active object with an enabled Button; a name with no active object, or one
            // without a Button, prints the message instead.
            if (button && button.enabled)
            {
                button.onClick.Invoke();
            }
            else
            {
                Console.WriteLine("no active button " + rest);
            }
        }
        else if (first == "hover")
        {
            // Each component that handles pointer enter gets one event with default data; an
            // unknown name gives an empty array, so nothing happens.
            foreach (IPointerEnterHandler handler in Find(rest)?.GetComponents<IPointerEnterHandler>() ?? new IPointerEnterHandler[0])
            {
                handler.OnPointerEnter(new PointerEventData());
            }
        }
        else
        {
            int frames = 1;
            List<string> buttons = new List<string>();
            Dictionary<string, float> axes = new Dictionary<string, float>();
            for (int i = 0; i < words.Length; i++)
            {
                string[] axis = words[i].Split('=');
                // Only the first word may be a count, so "3 Jump" runs three frames holding Jump,
                // while "Jump 3" holds buttons named Jump and 3.
                if (i == 0 && int.TryParse(words[i], out int count))
                {
                    frames = count;
                }
                else if (axis.Length > 1)
                {
                    // "Horizontal=-1" stores -1 under Horizontal, parsed culture-invariantly; a
                    // value that is not a number makes float.Parse throw out of Type.
                    axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
                }
                else
                {
                    buttons.Add(words[i]);
                }
            }
            // The input is set once for all the frames: with "3 Jump", after a line that did not
            // hold Jump, Input.Advance makes GetButtonDown true on the first frame only and
            // GetButton true on all three.
            Host.SetInput(buttons, axes);
            // Stops early when a frame makes a script quit.
            for (int i = 0; i < frames && !Host.Quit; i++)
            {
                Host.Frame();
            }
        }
    }

    /// <summary>The first active object with this name, or at this path ("Canvas/TitleMenu/Begin").</summary>
    public static GameObject Find(string nameOrPath)
    {
        // Splits at the first slash only: "Canvas/TitleMenu/Begin" gives "Canvas" and
        // "TitleMenu/Begin".
        string[] parts = nameOrPath.Split('/', 2);
        foreach (GameObject root in Host.Roots)
        {
            // The first part is matched by name anywhere in each root's tree, inactive objects
            // included, depth first, with roots in creation order.
            foreach (Transform t in Tree(root.transform))
            {
                if (t.name == parts[0])
                {
                    Transform found = parts.Length > 1 ? t.Find(parts[1]) : t;
                    // A missing or inactive match does not end the search; the next object with
                    // the same first name is tried.
                    if (found != null && found.gameObject.activeInHierarchy)
                    {
                        return found.gameObject;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Yields t and then its descendants depth first, each child's whole subtree before the next
    /// child, in child index order.
    /// </summary>
    private static IEnumerable<Transform> Tree(Transform t)
    {
        yield return t;
        for (int i = 0; i < t.childCount; i++)
        {
            foreach (Transform below in Tree(t.GetChild(i)))
            {
                yield return below;
            }
        }
    }

    /// <summary>What the screen would show: scene, screen mode, playing sources, then the active objects.</summary>
    public static string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ", " + (Screen.fullScreen ? "fullscreen" : "windowed"));
        List<string> playing = new List<string>();
        // Sources are collected from the whole tree, inactive objects too, since only isPlaying is
        // checked.
        foreach (GameObject root in Host.Roots)
        {
            foreach (Transform t in Tree(root.transform))
            {
                AudioSource source = t.GetComponent<AudioSource>();
                if (source && source.isPlaying)
                {
                    playing.Add(t.name);
                }
            }
        }
        s.AppendLine("playing: " + string.Join(", ", playing));
        foreach (GameObject root in Host.Roots)
        {
            // An inactive root is skipped with all its children; the recursive Show skips inactive
            // children the same way.
            if (root.activeSelf)
            {
                Show(s, root.transform, "");
            }
        }
        return s.ToString();
    }

    private static void Show(StringBuilder s, Transform t, string indent)
    {
        s.Append(indent + t.name + " " + t.localPosition);
        Image image = t.GetComponent<Image>();
        // An enabled Image counts as drawn; its scale is then printed inside the bracket, and the
        // plain scale further down is left out.
        bool drawn = image && image.enabled;
        if (drawn)
        {
            // Invariant, with at most two decimals: alpha 0.5 prints as 0.5, a scale of 1.234 as
            // 1.23; a missing sprite or sprite name prints "image".
            s.Append(FormattableString.Invariant($" [{image.sprite?.name ?? "image"} alpha {image.color.a:0.##} scale {t.localScale.x:0.##}]"));
        }
        TextMeshProUGUI text = t.GetComponent<TextMeshProUGUI>();
        if (text)
        {
            // Line breaks become " / ", so the text "A\nB" prints as "A / B" and the entry stays
            // on one line.
            s.Append(" \"" + text.text?.Replace("\n", " / ") + "\"");
        }
        // Compared through the printed form, so a rotation is listed only when it prints as
        // something other than all zeros.
        if (t.eulerAngles.ToString() != "(0, 0, 0)")
        {
            s.Append(" rotation " + t.eulerAngles);
        }
        if (!drawn && t.localScale.ToString() != "(1, 1, 1)")
        {
            s.Append(" scale " + t.localScale);
        }
        Renderer renderer = t.GetComponent<Renderer>();
        if (renderer)
        {
            Color c = renderer.material.color;
            s.Append(FormattableString.Invariant($" colour ({c.r:0.##}, {c.g:0.##}, {c.b:0.##})"));
        }
        Animator animator = t.GetComponent<Animator>();
        if (animator)
        {
            s.Append(" [animator state " + (animator.state ?? "none"));
            foreach (KeyValuePair<string, object> value in animator.values)
            {
                // A bool parameter ignores the 0.## format and prints as True or False; a float
                // 0.456 prints as 0.46.
                s.Append(string.Format(CultureInfo.InvariantCulture, ", {0}={1:0.##}", value.Key, value.Value));
            }
            s.Append("]");
        }
        s.AppendLine();
        // Each level down is indented two more spaces.
        for (int i = 0; i < t.childCount; i++)
        {
            if (t.GetChild(i).gameObject.activeSelf)
            {
                Show(s, t.GetChild(i), indent + "  ");
            }
        }
    }
}
