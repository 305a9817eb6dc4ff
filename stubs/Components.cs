// Stand-in for the Unity engine (UnityEngine): built-in components, value types and static services, with only
// the members that src/ and example/ call. Nothing moves or sounds by itself: values are kept as they are set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
    }

    public class Canvas : Component
    {
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public bool mute;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play only raises isPlaying, which nothing lowers again; Unity plays the clip and clears
        /// isPlaying when it stops.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        // the speaker's stand-in
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("Sound: " + clip.name);
        }
    }

    public class Animator : Component
    {
        internal string state = "";

        public void Play(string stateName)
        {
            state = stateName;
        }

        /// <summary>
        /// layerIndex is ignored, and IsName matches only the exact name last passed to Play.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state);
        }
    }

    public struct AnimatorStateInfo
    {
        string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name)
        {
            return state == name;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        bool isSimulated = true;

        // turned off, the body leaves the physics world: the contacts of the colliders on it or under it end
        public bool simulated
        {
            get { return isSimulated; }
            set
            {
                bool leaving = isSimulated && !value;
                isSimulated = value;
                if (leaving)
                {
                    Engine.Leave(gameObject);
                }
            }
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up
        {
            get { return new Vector2(0, 1); }
        }

        public static Vector2 left
        {
            get { return new Vector2(-1, 0); }
        }

        public static Vector2 right
        {
            get { return new Vector2(1, 0); }
        }

        public static Vector2 operator *(Vector2 v, float d)
        {
            return new Vector2(v.x * d, v.y * d);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public override string ToString()
        {
            return string.Format("({0:0.##}, {1:0.##})", x, y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
            float distance = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
            if (distance <= maxDistanceDelta || distance == 0)
            {
                return target;
            }
            float k = maxDistanceDelta / distance;
            return new Vector3(current.x + dx * k, current.y + dy * k, current.z + dz * k);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        // equal when closer than Unity's tolerance
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return dx * dx + dy * dy + dz * dz < 9.99999944E-11f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return string.Format("({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        // max excluded
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        // max included
        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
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

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    /// <summary>
    /// Only four keys exist here, while Unity's KeyCode has many more.
    /// </summary>
    public enum KeyCode
    {
        UpArrow,
        LeftArrow,
        RightArrow,
        Escape
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        internal static void Press(KeyCode key)
        {
            held.Add(key);
            pressed.Add(key);
        }

        internal static void Release(KeyCode key)
        {
            held.Remove(key);
            released.Add(key);
        }

        // what was pressed or released since the last frame is down or up in this one only
        internal static void NextFrame()
        {
            down = pressed;
            up = released;
            pressed = new HashSet<KeyCode>();
            released = new HashSet<KeyCode>();
        }

        internal static void Clear()
        {
            held.Clear();
            pressed.Clear();
            released.Clear();
            NextFrame();
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;
        static bool loaded;

        public static int GetInt(string key, int defaultValue)
        {
            Load();
            // Values are stored as text, so GetInt parses them, and int.Parse throws on a key set
            // by SetString with non-numeric text; Unity keeps types apart and returns
            // defaultValue.
            return values.TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static string GetString(string key, string defaultValue)
        {
            Load();
            return values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Load();
            values[key] = value;
            if (file != null)
            {
                // The whole set is rewritten to the file on every Set, while Unity writes on
                // PlayerPrefs.Save or on quit.
                File.WriteAllLines(file, values.Select(pair => pair.Key + "\t" + pair.Value));
            }
        }

        // a file to read at first use and write on each Set; null keeps the prefs in memory only
        internal static void Open(string path)
        {
            file = path;
            values.Clear();
            loaded = false;
        }

        static void Load()
        {
            if (loaded)
            {
                return;
            }
            loaded = true;
            if (file != null && File.Exists(file))
            {
                foreach (string[] pair in File.ReadAllLines(file).Select(line => line.Split('\t')).Where(pair => pair.Length == 2))
                {
                    values[pair[0]] = pair[1];
                }
            }
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            // The platform is whatever Engine holds, not the machine the code runs on.
            get { return Engine.platform; }
        }

        public static void Quit()
        {
            // Quit only sets Engine.quit, while Unity ends the player.
            Engine.quit = true;
        }
    }
}
