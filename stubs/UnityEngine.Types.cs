// Stand-in for UnityEngine.dll: maths, input, camera and 2D physics, sprites, sound, the application,
// PlayerPrefs kept in a file and WWW as a real HTTP GET, as far as the game and the start call them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 down => new Vector3(0, -1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
        public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        internal static Vector3 Unscale(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public static class Mathf
    {
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static bool mouseDown, mouseUp;
        internal static KeyCode key;
        public static Vector3 mousePosition;
        /// <summary>
        /// The button argument is ignored here, so every button reads as the one pressed; Unity
        /// tells the buttons apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => mouseDown;
        public static bool GetMouseButtonUp(int button) => mouseUp;
        public static bool GetKeyDown(KeyCode k) => key == k;
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    /// <summary>An orthographic camera on a 720 x 1280 screen that shows 100 pixels a world unit;
    /// its rays go straight into the screen.</summary>
    public class Camera : Behaviour
    {
        public const float Width = 720, Height = 1280, PixelsPerUnit = 100;
        /// <summary>
        /// Any Camera found is returned here and the tag is ignored; Unity's Camera.main gives the
        /// first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectOfType(typeof(Camera)) as Camera;

        public Ray ScreenPointToRay(Vector3 p) => new Ray
        {
            origin = transform.position + new Vector3((p.x - Width / 2) / PixelsPerUnit, (p.y - Height / 2) / PixelsPerUnit, 0),
        };
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        public Vector2 center;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>The enabled circle collider nearest the camera whose circle holds the ray's point.</summary>
        public static RaycastHit2D GetRayIntersection(Ray ray)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            // Only circle colliders are tested here and the ray's direction is ignored; Unity's
            // GetRayIntersection tests every 2D collider along the ray.
            foreach (CircleCollider2D c in Engine.Live(false).SelectMany(g => g.GetComponents<CircleCollider2D>()).Where(c => c.enabled))
            {
                Vector3 s = c.transform.lossyScale;
                Vector3 at = c.transform.position + new Vector3(c.center.x * s.x, c.center.y * s.y, 0);
                float r = c.radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
                float dx = ray.origin.x - at.x, dy = ray.origin.y - at.y;
                if (dx * dx + dy * dy <= r * r && at.z < nearest)
                {
                    nearest = at.z;
                    hit.collider = c;
                }
            }
            return hit;
        }
    }

    /// <summary>A blank sprite of 1 x 1 world unit.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
        /// <summary>
        /// Fixed size here; in Unity a sprite's bounds follow its texture rect and pixels per unit.
        /// </summary>
        public Bounds bounds => new Bounds { size = new Vector3(1, 1, 0) };
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound: " + (clip ? clip.name : "none"));
    }

    public static class Resources
    {
        /// <summary>A sound under Resources/ beside the program, by its path without ".wav".</summary>
        public static Object Load(string path) =>
            File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav")) ? new AudioClip { name = Path.GetFileName(path) } : null;
    }

    public enum RuntimePlatform { IPhonePlayer, Android, WP8Player }

    public enum TextAnchor { LowerCenter }

    public static class Application
    {
        /// <summary>
        /// Fixed at Android here; Unity reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
        public static void LoadLevel(int level) => Engine.RequestLevel(level);

        public static void Quit()
        {
            Console.WriteLine("Quit");
            Environment.Exit(0);
        }
    }

    /// <summary>Kept in the file PLAYERPREFS_FILE names (PlayerPrefs.txt by default), a key and its
    /// value a line; written on Save and when the program ends.</summary>
    public static class PlayerPrefs
    {
        static string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
        static Dictionary<string, string> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        static PlayerPrefs() => AppDomain.CurrentDomain.ProcessExit += (s, e) => Save();

        public static int GetInt(string key, int value) => values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : value;
        public static float GetFloat(string key, float value) => values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : value;
        public static string GetString(string key, string value) => values.TryGetValue(key, out string v) ? v : value;
        public static void SetInt(string key, int value) => values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => values[key] = value.ToString("R", CultureInfo.InvariantCulture);
        public static void SetString(string key, string value) => values[key] = value;

        public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
    }

    /// <summary>A real HTTP GET, started at once. UNITY_WWW_HOST, when set, sends it to that host with
    /// the URL's path. A coroutine that yields it goes on the next frame; reading the result waits.</summary>
    public class WWW
    {
        static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        Task<(string text, string error)> request;

        public WWW(string url)
        {
            string host = Environment.GetEnvironmentVariable("UNITY_WWW_HOST");
            if (!string.IsNullOrEmpty(host))
                url = host.TrimEnd('/') + new Uri(url).PathAndQuery;
            request = Get(url);
        }

        public string text => request.Result.text;
        public string error => request.Result.error;

        static async Task<(string, string)> Get(string url)
        {
            try
            {
                HttpResponseMessage r = await client.GetAsync(url);
                string body = await r.Content.ReadAsStringAsync();
                return (body, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
            }
            catch (Exception e)
            {
                return (string.Empty, e.GetBaseException().Message);
            }
        }
    }
}
