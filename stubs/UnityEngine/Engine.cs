// Stand-in for the Unity engine's services and plain components: time, logging, the app, resources,
// JSON, physics rays and spheres, animator, audio (no sound output), renderers (no rendering) and the
// UI text, image and button. Only the members that the game's scripts, the example and the other
// stand-ins call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>The frame's length times timeScale.</summary>
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        /// <summary>GAME_DATA_PATH moves it, for tests.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "brawler");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static int loadedLevel { get { return Host.loadedLevel; } }

        /// <summary>The scene is loaded at the end of the frame.</summary>
        public static void LoadLevel(string name) { Host.pending = name; }
    }

    /// <summary>Loads the files under Resources/ beside the program: a TextAsset gets the text, any
    /// other type a blank object named after the file.</summary>
    public static class Resources
    {
        /// <summary>The type follows the file's extension.</summary>
        public static Object Load(string path)
        {
            return Load(path, null);
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            string file = Find(path);
            if (file == null) return null;
            string ext = Path.GetExtension(file);
            type = type ?? (ext == ".mat" ? typeof(Material) : ext == ".prefab" ? typeof(GameObject) : ext == ".png" ? typeof(Sprite) : typeof(TextAsset));
            string name = Path.GetFileNameWithoutExtension(file);
            if (type == typeof(TextAsset)) return new TextAsset { name = name, text = File.ReadAllText(file) };
            if (type == typeof(GameObject)) return Host.Asset(name);
            Object asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }

        static string Find(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
        }
    }

    /// <summary>JSON of an object's public fields.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>Every enabled collider the ray crosses within the distance, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            Vector3 d = direction * (1f / direction.magnitude);
            var hits = new List<RaycastHit>();
            foreach (SphereCollider s in Host.Spheres())
            {
                float along = Math.Clamp(Vector3.Dot(s.Centre() - origin, d), 0f, maxDistance);
                if (s.enabled && (s.Centre() - (origin + d * along)).magnitude <= s.WorldRadius())
                    hits.Add(new RaycastHit { collider = s, distance = along });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal Vector3 Centre() { return transform.TransformPoint(center); }
        internal float WorldRadius()
        {
            Vector3 s = transform.lossyScale;
            return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }
    }

    /// <summary>Keeps the parameters that the scripts set, to be read back.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0f; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public void Play() { }
    }

    public class AudioClip : Object { }
    public class Material : Object { }
    public class Sprite : Object { }
    public class Camera : Behaviour { }
    public struct LayerMask { }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        public struct Particle { }
    }

    public abstract class PropertyAttribute : Attribute { }
    public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { calls.ForEach(c => c()); }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Scenes are loaded through Application.LoadLevel; this only gives the namespace.</summary>
    public static class SceneManager { }
}
