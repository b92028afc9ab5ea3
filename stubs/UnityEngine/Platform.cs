// Stand-in for the Unity engine (not Unity's code): camera, input, preferences, and what prints a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public class Camera : Component
    {
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(camera => camera.CompareTag("MainCamera"));

        // a 60 degree view from the camera's position through the screen point
        public Ray ScreenPointToRay(Vector2 position)
        {
            float scale = (float)Math.Tan(Math.PI / 6) * 2f / Screen.height;
            N.Vector3 local = new N.Vector3((position.x - Screen.width * 0.5f) * scale, (position.y - Screen.height * 0.5f) * scale, 1f);
            // Unity starts the ray on the near clip plane, uses the camera's field of view and
            // normalizes the direction; here the direction is left unnormalized.
            return new Ray(transform.position, N.Vector3.Transform(local, transform.rotation));
        }
    }

    public static class Screen
    {
        public static int width;
        public static int height;
    }

    public enum TouchPhase
    {
        Began,
        Stationary,
        Ended
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        E
    }

    public static class Input
    {
        public static List<Touch> touches = new List<Touch>();
        public static List<KeyCode> keysDown = new List<KeyCode>();

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public enum RuntimePlatform
    {
        WindowsEditor
    }

    public static class Application
    {
        /// <summary>
        /// Fixed; Unity reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.WindowsEditor;

        /// <summary>
        /// Only prints the URL; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
    }

    // kept in a file, so that they last from one start to the next
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs");

        static Dictionary<string, string> Load()
        {
            Dictionary<string, string> prefs = new Dictionary<string, string>();
            foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                prefs[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
            }
            return prefs;
        }

        static void Save(string key, string value)
        {
            Dictionary<string, string> prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(pref => pref.Key + "\t" + pref.Value));
        }

        public static int GetInt(string key, int defaultValue) => Load().TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;

        public static void SetInt(string key, int value) => Save(key, value.ToString());

        public static string GetString(string key, string defaultValue) => Load().TryGetValue(key, out string value) ? value : defaultValue;

        public static void SetString(string key, string value) => Save(key, value);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Animator : Component
    {
    }

    public class AudioSource : Component
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("[sound] " + clip.name);
    }

    public class ParticleSystem : Component
    {
        public void Emit(int count) => Console.WriteLine("[particles] " + count);
    }

    public class Terrain : Component
    {
        public float detailObjectDensity;

        public static Terrain activeTerrain => Engine.Live<Terrain>().FirstOrDefault();
    }
}

namespace UnityEngine.UI
{
    public class Toggle : Component
    {
        public bool isOn;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}
