// Stand-in for the Unity engine (built-in parts): Time, Physics, Rigidbody, Collider, Renderer, audio, Camera, Input,
// Screen, Application, PlayerPrefs, Debug. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            time += deltaTime;
            frameCount++;
        }
        internal static void Reset() { timeScale = 1; fixedDeltaTime = 0.02f; deltaTime = 0; time = 0; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1;
        public bool useGravity = true;
        /// <summary>A force over one fixed step: velocity changes by force ÷ mass × fixedDeltaTime.</summary>
        public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
    }

    public class Collider : Behaviour
    {
        public Vector3 center, size = Vector3.one;
        /// <summary>World box around the object, scaled by its scale.</summary>
        public Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
        public ContactPoint(Vector3 point, Vector3 normal) { this.point = point; this.normal = normal; }
    }

    public class Collision
    {
        public GameObject gameObject { get; private set; }
        public ContactPoint[] contacts { get; private set; }
        public Collision(GameObject other, params ContactPoint[] contacts) { gameObject = other; this.contacts = contacts; }
    }

    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; floats = new Dictionary<string, float>(source.floats); }
        public void SetFloat(string property, float value) { floats[property] = value; }
        public float GetFloat(string property) { return floats.TryGetValue(property, out float v) ? v : 0; }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        [NonSerialized] bool instanced;
        /// <summary>Reading gives this renderer's own copy, as in Unity.</summary>
        public Material material
        {
            get
            {
                // The copy keeps the source's name, unlike Unity, which adds " (Instance)" to the
                // name of a material it copies this way.
                if (!instanced) { sharedMaterial = sharedMaterial == null ? new Material("Default") : new Material(sharedMaterial); instanced = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; instanced = true; }
        }
    }

    public class Sprite : Object { public Sprite(string name) { this.name = name; } }
    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
    public class Mesh : Object { }

    /// <summary>A source counts as playing from Play until Stop.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Canvas : Behaviour { }

    /// <summary>Looks at the z = 0 plane: 50 pixels a unit, the screen's centre at world (0, 13.2).</summary>
    public class Camera : Behaviour
    {
        const float PixelsPerUnit = 50, CentreY = 13.2f;
        public float fieldOfView = 50;
        public static Camera main
        {
            get
            {
                GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
                return g ? g.GetComponent<Camera>() : null;
            }
        }
        /// <summary>
        /// Ignores the camera's own position, rotation and fieldOfView, and treats the z it is
        /// given as nothing, unlike Unity, whose result depends on all of them. Output z is always
        /// 0; for example, the screen centre (640, 360) gives world (0, 13.2, 0).
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3((p.x - Screen.width / 2) / PixelsPerUnit, (p.y - Screen.height / 2) / PixelsPerUnit + CentreY, 0); }
        public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x * PixelsPerUnit + Screen.width / 2, (p.y - CentreY) * PixelsPerUnit + Screen.height / 2, 0); }
    }

    public struct Touch { public Vector2 position; }

    /// <summary>The mouse as the example or a test sets it; there are no touches here.</summary>
    public static class Input
    {
        static bool held, wasHeld;
        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
        /// <summary>
        /// Only button 0 can be held here; any other button gives false, whereas Unity also reports
        /// the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
        internal static void Set(Vector2 position, bool down) { mousePosition = position; held = down; }
        internal static void EndFrame() { wasHeld = held; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 × 720, unlike Unity, which gives the real size of the window or display.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Write(message, false); }
        public static void LogError(object message) { Write(message, true); }
        static void Write(object message, bool error)
        {
            string line = message == null ? "Null" : message.ToString();
            Engine.Log.Add(line);
            if (error) Engine.Errors.Add(line);
            Console.WriteLine(line);
        }
    }
}
