// Stand-in for the Unity engine's player loop and services (Time, Input, Debug, PlayerPrefs,
// Resources, Application): not the engine, only what the game's scripts call. The host (the
// example or a test) runs frames with PlayerLoop and presses keys.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Runs frames: in each, Start once and then Update on every active, enabled behaviour, then
    /// the Invokes that are due, and time moves on by one frame.
    /// </summary>
    public static class PlayerLoop
    {
        public const float frameTime = 0.02f;
        internal static int frameCount;
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>The key is down during the next frame.</summary>
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / frameTime)); i++)
            {
                RunFrame();
            }
        }

        public static void RunFrame()
        {
            down.UnionWith(pressed);
            pressed.Clear();
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                if (IsRunning(b))
                {
                    b.started = true;
                    b.Call("Start");
                }
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.started))
            {
                if (IsRunning(b))
                {
                    b.Call("Update");
                }
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                b.RunDueInvokes();
            }
            down.Clear();
            frameCount++;
        }

        /// <summary>Destroys every object, so that a new scene can be built.</summary>
        public static void Clear()
        {
            foreach (GameObject g in GameObject.all.ToArray())
            {
                g.DestroyTree();
            }
            pressed.Clear();
        }

        internal static bool IsDown(KeyCode key)
        {
            return down.Contains(key);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        }

        static bool IsRunning(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }
    }

    public static class Time
    {
        public static float time => PlayerLoop.frameCount * PlayerLoop.frameTime;
        public static float deltaTime => PlayerLoop.frameTime;
    }

    public enum KeyCode
    {
        Alpha1 = 49,
        Alpha2 = 50,
        O = 111,
        R = 114,
        T = 116,
        Y = 121,
        Z = 122,
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return PlayerLoop.IsDown(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    /// <summary>
    /// Integers kept in a JSON file across runs, written on every change:
    /// ~/.local/share/TilePuzzle/PlayerPrefs.json unless FilePath is set.
    /// </summary>
    public static class PlayerPrefs
    {
        static string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TilePuzzle", "PlayerPrefs.json");
        static Dictionary<string, int> values;

        public static string FilePath
        {
            get => filePath;
            set { filePath = value; values = null; }
        }

        static Dictionary<string, int> Values => values ??= File.Exists(filePath)
            ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(filePath))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            File.WriteAllText(filePath, JsonSerializer.Serialize(values));
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, int>();
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }
    }

    /// <summary>
    /// Assets from the Resources folder beside the build: a file named after the asset, of any
    /// extension. A ScriptableObject is read from its JSON; a Sprite or AudioClip only carries its name.
    /// </summary>
    public static class Resources
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static Object Load(string path, Type systemTypeInstance)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                return null;
            }
            Object asset = typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance)
                ? (Object)JsonSerializer.Deserialize(File.ReadAllText(file), systemTypeInstance, options)
                : (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = Path.GetFileName(full);
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static void UnloadUnusedAssets()
        {
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        LinuxPlayer,
    }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
    }
}
