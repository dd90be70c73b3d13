// The host's part: loads TitleScreen and runs frames from typed input, one line at a time.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Example
{
    public static void Main()
    {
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
        string first = words.FirstOrDefault();
        string rest = string.Join(' ', words.Skip(1));
        if (first == "show")
        {
            Console.Write(Show());
        }
        else if (first == "click")
        {
            Button button = Find(rest)?.GetComponent<Button>();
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
            foreach (IPointerEnterHandler handler in Find(rest)?.GetComponents<IPointerEnterHandler>() ?? new IPointerEnterHandler[0])
            {
                handler.OnPointerEnter(new PointerEventData());
            }
        }
        else
        {
            bool counted = int.TryParse(first, out int frames);
            words = words.Skip(counted ? 1 : 0).ToArray();
            frames = counted ? frames : 1;
            Host.SetInput(words.Where(w => !w.Contains('=')),
                words.Where(w => w.Contains('=')).ToDictionary(w => w.Split('=')[0], w => float.Parse(w.Split('=')[1], CultureInfo.InvariantCulture)));
            for (int i = 0; i < frames && !Host.Quit; i++)
            {
                Host.Frame();
            }
        }
    }

    /// <summary>The first active object with this name, or at this path ("Canvas/TitleMenu/Begin").</summary>
    public static GameObject Find(string nameOrPath)
    {
        string[] parts = nameOrPath.Split('/', 2);
        foreach (GameObject root in Host.Roots)
        {
            foreach (Transform t in Tree(root.transform).Where(t => t.name == parts[0]))
            {
                Transform found = parts.Length > 1 ? t.Find(parts[1]) : t;
                if (found != null && found.gameObject.activeInHierarchy)
                {
                    return found.gameObject;
                }
            }
        }
        return null;
    }

    private static System.Collections.Generic.IEnumerable<Transform> Tree(Transform t)
    {
        return new[] { t }.Concat(Enumerable.Range(0, t.childCount).SelectMany(i => Tree(t.GetChild(i))));
    }

    /// <summary>What the screen would show: scene, screen mode, playing sources, then the active objects.</summary>
    public static string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ", " + (Screen.fullScreen ? "fullscreen" : "windowed"));
        s.AppendLine("playing: " + string.Join(", ", Host.Roots.SelectMany(r => Tree(r.transform))
            .Where(t => t.GetComponent<AudioSource>() is AudioSource a && a.isPlaying).Select(t => t.name)));
        foreach (GameObject root in Host.Roots.Where(r => r.activeSelf))
        {
            Show(s, root.transform, "");
        }
        return s.ToString();
    }

    private static void Show(StringBuilder s, Transform t, string indent)
    {
        s.Append(indent + t.name + " " + t.localPosition);
        Image image = t.GetComponent<Image>();
        if (image && image.enabled)
        {
            s.Append(FormattableString.Invariant($" [{image.sprite?.name ?? "image"} alpha {image.color.a:0.##} scale {t.localScale.x:0.##}]"));
        }
        TextMeshProUGUI text = t.GetComponent<TextMeshProUGUI>();
        if (text)
        {
            s.Append(" \"" + text.text?.Replace("\n", " / ") + "\"");
        }
        s.AppendLine();
        for (int i = 0; i < t.childCount; i++)
        {
            if (t.GetChild(i).gameObject.activeSelf)
            {
                Show(s, t.GetChild(i), indent + "  ");
            }
        }
    }
}
