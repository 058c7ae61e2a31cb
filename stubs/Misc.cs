// Plain stand-in for Unity's time, logging, app data, player prefs, scene loading, and the
// renderers, lights, particles, animation and audio (these keep state only). Not the real engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double t;
        public static float time => (float)t;
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        // PERSISTENT_DATA_PATH, else ./PersistentData; made if missing, as Unity's always exists.
        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                p = Path.GetFullPath(string.IsNullOrEmpty(p) ? "PersistentData" : p);
                Directory.CreateDirectory(p);
                return p;
            }
        }
    }

    // Kept in PlayerPrefs.txt in persistentDataPath, one escaped "key value" a line.
    public static class PlayerPrefs
    {
        static string File_ => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static Dictionary<string, string> Load() => !File.Exists(File_) ? new() : File.ReadAllLines(File_)
            .Select(l => l.Split(' ')).Where(p => p.Length == 2)
            .ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p[1]));
        static void Save(Dictionary<string, string> d) =>
            File.WriteAllLines(File_, d.Select(kv => Uri.EscapeDataString(kv.Key) + " " + Uri.EscapeDataString(kv.Value)));
        static void Set(string key, string value) { var d = Load(); d[key] = value; Save(d); }
        static string Get(string key) => Load().TryGetValue(key, out var v) ? v : null;

        public static string GetString(string key, string defaultValue = "") => Get(key) ?? defaultValue;
        public static void SetString(string key, string value) => Set(key, value);
        public static void Save() { }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
    }
    public class MeshRenderer : Renderer { }
    public class Material : Object { public Color color { get; set; } = Color.white; }

    public class Light : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new();
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip clip) => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the end of the current frame (or of the next one, when called between frames).
        public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;
        // Stand-in only: the host registers each scene's builder and may load one at once.
        public static void RegisterScene(string name, Action build) => Engine.scenes[name] = build;
        public static void LoadSceneNow(string name) => Engine.Load(name);
    }
}
