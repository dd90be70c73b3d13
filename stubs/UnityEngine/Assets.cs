// Stand-in for the Unity engine, not Unity's own code: saved prefs, JSON, assets, animation and
// audio components that only keep what is set, and the attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Int keys kept in a file (Host.PrefsFile), read when first used; each change is appended as a
    /// line, so a save outlives the run.
    /// </summary>
    public static class PlayerPrefs
    {
        private static string file = "PlayerPrefs.txt";
        private static Dictionary<string, int> values;

        internal static void Use(string path)
        {
            file = path;
            values = null;
        }

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    foreach (string[] kv in (File.Exists(file) ? File.ReadAllLines(file) : new string[0]).Select(l => l.Split('\t')))
                    {
                        values[kv[0]] = int.Parse(kv[1]);
                    }
                    File.WriteAllLines(file, values.Select(kv => kv.Key + "\t" + kv.Value));
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            if (Values.TryGetValue(key, out int old) && old == value)
            {
                return;
            }
            values[key] = value;
            // Each change is written to the file at once, whereas Unity writes PlayerPrefs to disk
            // on quit or on PlayerPrefs.Save.
            File.AppendAllText(file, key + "\t" + value + "\n");
        }

        public static void DeleteAll()
        {
            Values.Clear();
            File.WriteAllText(file, "");
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    /// <summary>
    /// Load never returns null here, unlike Unity, which gives null for a path with no asset.
    /// </summary>
    public static class Resources
    {
        /// <summary>The art is missing: a blank placeholder named by its path.</summary>
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Camera : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1;
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    /// <summary>Keeps the parameters set and the state last played, for a reader to check.</summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public string state;
        private double playedAt;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0)
        {
            state = stateName;
            playedAt = Time.time;
        }

        public void SetBool(string name, bool value) => values[name] = value;

        public void SetFloat(string name, float value) => values[name] = value;

        public void SetTrigger(string name) => values[name] = true;

        /// <summary>
        /// normalizedTime here is seconds of scaled time since Play, whereas Unity gives the
        /// fraction of the state's length played.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { normalizedTime = (float)(Time.time - playedAt) };
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, whereas in Unity it turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }
}
