// Stand-in for the Unity engine: input, time, saved settings, and the plain screen and speaker
// (sounds, animations, effects and display settings print a console line or keep a value).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, Return, Escape, Space, A, C, D, E, I, S, W, LeftShift }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyUp(KeyCode k) => released.Contains(k);
    }

    public static class Time
    {
        public const float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        /// <summary>
        /// Every frame lasts 0.02 s times timeScale in this stub, unlike Unity, where deltaTime is
        /// the measured frame time.
        /// </summary>
        public static float deltaTime => fixedDeltaTime * timeScale;
        public static float time { get; internal set; }
    }

    /// Saved ints, written through to a small file: $PLAYERPREFS, or playerprefs.txt here.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

        internal static void Forget() => values = null;

        static Dictionary<string, int> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, int>();
            if (File.Exists(Path))
                foreach (string line in File.ReadAllLines(Path))
                {
                    int i = line.LastIndexOf('=');
                    if (i > 0) values[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
                }
            return values;
        }

        public static int GetInt(string key) => Values().TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            File.WriteAllLines(Path, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class AudioClip : Object { }
    public class Material : Object { public Color color; }
    public class MeshRenderer : Component { public Material material; }
    public class ParticleSystem : Component { public float emissionRate; }

    public class AudioSource : Behaviour
    {
        public float pitch = 1, volume = 1;
        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"[sound] {name}: {clip?.name}");
        public void Stop() { }
    }

    public static class AudioListener { public static float volume = 1; }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Always true here, with no clip needed, unlike Unity, which gives false when the clip
        /// can't be played.
        /// </summary>
        public bool Play(string clip) { Console.WriteLine($"[animation] {name}: {clip}"); return true; }
    }

    public static class RenderSettings { public static Material skybox; }

    public struct Resolution { public int width, height; }

    public static class Screen
    {
        public static Resolution[] resolutions => new[] { Mode(800, 600), Mode(1280, 720), Mode(1920, 1080) };
        public static Resolution currentResolution { get; private set; } = Mode(1280, 720);
        public static bool fullScreen = true;
        static Resolution Mode(int w, int h) => new Resolution { width = w, height = h };

        public static void SetResolution(int width, int height, bool full)
        {
            currentResolution = Mode(width, height);
            fullScreen = full;
            Console.WriteLine($"[screen] {width} x {height}{(full ? ", full screen" : "")}");
        }
    }

    public static class QualitySettings
    {
        public static void SetQualityLevel(int level) => Console.WriteLine($"[screen] quality {level}");
    }

    public static class Application
    {
        public static void Quit() { Console.WriteLine("[quit]"); Host.quit = true; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = float.IsNaN(value) ? value : Math.Clamp(value, 0f, 1f); }
    }
    public class Button : Behaviour { public bool interactable = true; }
    public class Toggle : Behaviour { public bool isOn, interactable = true; }

    public class Scrollbar : Behaviour
    {
        float val;
        int steps;
        public bool interactable = true;
        // With two or more steps the value snaps to the nearest step.
        public float value { get => val; set { val = Math.Clamp(value, 0f, 1f); if (steps > 1) val = (float)Math.Round(val * (steps - 1)) / (steps - 1); } }
        public int numberOfSteps { get => steps; set { steps = value; this.value = val; } }
    }

    public class Dropdown : Behaviour
    {
        public List<string> options = new List<string>();
        public int value;
        public void ClearOptions() => options.Clear();
        public void AddOptions(List<string> o) => options.AddRange(o);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        public static void LoadScene(string name) => Host.pendingScene = name;
        public static Scene GetActiveScene() => new Scene { name = Host.sceneName };
    }
}
