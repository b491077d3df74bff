// A stand-in for the Unity engine: only what the scripts of src/ call, and the frame loop that the example drives them with.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { Space, A, D, C, L, R, Escape }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new(), down = new();
        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
    }

    public static class Time
    {
        internal static double clock;
        public static float time => (float)clock;
        public static float deltaTime;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new(0, 1, 0);
        public static Vector3 forward => new(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
        public static Vector3 operator *(float f, Vector3 a) => a * f;
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;
        public static float Sin(float f) => MathF.Sin(f);
    }

    public class SerializeField : Attribute
    {
    }

    public class GameObject
    {
        /// <summary>
        /// Any string is taken here, unlike Unity, which throws on a tag not defined in the
        /// project.
        /// </summary>
        public string tag;
        public Transform transform = new();
        internal List<Component> parts = new();

        public GameObject()
        {
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            parts.Add(c);
            return c;
        }

        public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public bool enabled = true;
        internal bool started;

        public void Invoke(string name, float seconds)
        {
            Engine.invokes.Add((this, name, Time.clock + seconds));
        }
    }

    public class Transform
    {
        public Vector3 position, eulerAngles;
        /// <summary>
        /// Angles add up unwrapped here, so -10 stays -10; Unity reports eulerAngles within 0 to
        /// 360.
        /// </summary>
        public void Rotate(Vector3 angles) => eulerAngles += angles;
    }

    public class Rigidbody : Component
    {
        public Vector3 relativeForce;
        public void AddRelativeForce(Vector3 f) => relativeForce += f;
    }

    public class AudioClip
    {
        public string name;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying => clip != null;
        /// <summary>
        /// This stub sets clip, while Unity's PlayOneShot leaves clip unchanged.
        /// </summary>
        public void PlayOneShot(AudioClip c) => clip = c;
        public void Stop() => clip = null;
    }

    public class ParticleSystem : Component
    {
        public string name;
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool quit;
        public static void Quit() => quit = true;
    }

    public static class Engine
    {
        public static Action<int> build;
        internal static List<GameObject> objects = new();
        internal static List<(MonoBehaviour b, string name, double at)> invokes = new();

        public static void Frame(float seconds, params KeyCode[] keys)
        {
            Input.down = keys.Except(Input.held).ToHashSet();
            Input.held = keys.ToHashSet();
            Time.deltaTime = seconds;
            Time.clock += seconds;
            foreach (var o in objects.ToList())
            {
                foreach (var b in o.parts.OfType<MonoBehaviour>().Where(b => b.enabled))
                {
                    if (!b.started)
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
                    Send(b, "Update");
                }
            }
            foreach (var v in invokes.Where(v => v.at <= Time.clock).ToList())
            {
                if (invokes.Remove(v))
                {
                    Send(v.b, v.name);
                }
            }
        }

        public static void Contact(GameObject o, GameObject other)
        {
            foreach (var b in o.parts.OfType<MonoBehaviour>())
            {
                Send(b, "OnCollisionEnter", new Collision { gameObject = other });
            }
        }

        static void Send(MonoBehaviour b, string name, params object[] args)
        {
            b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(b, args);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static int active;

        public static Scene GetActiveScene() => new() { buildIndex = active };

        /// <summary>
        /// This stub loads at once; Unity finishes loading in the next frame.
        /// </summary>
        public static void LoadScene(int index)
        {
            active = index;
            Engine.objects.Clear();
            Engine.invokes.Clear();
            Engine.build(index);
        }
    }
}
