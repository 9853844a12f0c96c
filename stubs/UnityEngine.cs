// Stand-in for Unity's engine (UnityEngine), which can't be had here: the scene objects,
// components, coroutines and assets that the game's scripts call, and Frames.Play, the
// host's side that plays fixed-step frames as Unity's player would. Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
    public static class Frames
    {
        internal static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static event Action Update;

        /// <summary>Plays frames of 1/60 s of game time for the span given, calling onFrame after each.</summary>
        public static void Play(float seconds, Action onFrame = null)
        {
            // Behaviours' Update methods are never called here, unlike Unity, which calls each
            // enabled behaviour's Update every frame; only Start, coroutines and subscribers of
            // Frames.Update are driven.
            for (int n = (int)Math.Round(seconds * 60); n > 0; n--)
            {
                foreach (var behaviour in pending.ToArray())
                {
                    if (behaviour.gameObject.activeInHierarchy)
                    {
                        pending.Remove(behaviour);
                        Call(behaviour, "Start");
                    }
                }
                Time.frameCount++;
                foreach (var routine in routines.ToArray())
                {
                    if (routines.Contains(routine) && !routine.Step())
                    {
                        routines.Remove(routine);
                    }
                }
                Update?.Invoke();
                foreach (var gameObject in destroyed.ToArray())
                {
                    destroyed.Remove(gameObject);
                    gameObject.Kill();
                }
                onFrame?.Invoke();
            }
        }

        internal static object Call(object target, string method)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            return target.GetType().GetMethod(method, flags, Type.EmptyTypes)?.Invoke(target, null);
        }
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }
        public static float time => frameCount / 60f;
    }

    public class Object
    {
        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed here: a component throws on the cast, while Unity
            // removes just that component. A destroyed object also still compares unequal to null,
            // unlike in Unity.
            Frames.destroyed.Add((GameObject)obj);
        }

        /// <summary>
        /// The position becomes the copy's local position and the rotation is ignored, and Awake is
        /// not called on the copies, while Unity sets the world pose and calls Awake on active
        /// copies during Instantiate.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            var root = original as GameObject ?? ((Component)original).gameObject;
            Copy(root, map);
            foreach (var copy in map.Values)
            {
                for (var type = copy.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(copy);
                        if (value != null && map.TryGetValue(value, out var mapped)) field.SetValue(copy, mapped);
                        else if (value is Delegate) field.SetValue(copy, null);
                        else if (value is Material material) field.SetValue(copy, material.Copy());
                        else if (value is List<Transform> children) field.SetValue(copy, children.ConvertAll(c => (Transform)map[c]));
                    }
                }
            }
            var top = ((GameObject)map[root]).transform;
            top.parentField = null;
            top.localPosition = position;
            Frames.pending.AddRange(map.Values.OfType<MonoBehaviour>());
            return (Object)map[original];
        }

        private static void Copy(GameObject gameObject, Dictionary<object, object> map)
        {
            var copy = (GameObject)gameObject.MemberwiseClone();
            map[gameObject] = copy;
            copy.components = gameObject.components.ConvertAll(c => (Component)(map[c] = c.MemberwiseClone()));
            foreach (var child in gameObject.transform.children)
            {
                Copy(child.gameObject, map);
            }
        }
    }

    public class GameObject : Object
    {
        public string name;
        internal List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; private set; }
        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable is called and running coroutines keep
        /// stepping, while Unity calls those and stops an object's coroutines when it is
        /// deactivated.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour) Frames.pending.Add(behaviour);
            // Awake runs at once even on an inactive object, while Unity waits until the object is
            // first activated.
            Frames.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal void Kill()
        {
            foreach (var child in transform.children.ToArray())
            {
                child.gameObject.Kill();
            }
            foreach (var behaviour in components.OfType<MonoBehaviour>())
            {
                Frames.Call(behaviour, "OnDestroy");
                Frames.pending.Remove(behaviour);
                Frames.routines.RemoveAll(r => r.owner == behaviour);
            }
            transform.parent = null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        internal Transform parentField;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get => parentField;
            // Only the parent changes and localPosition keeps its value, while Unity's parent
            // setter keeps the world position.
            set
            {
                parentField?.children.Remove(this);
                parentField = value;
                value?.children.Add(this);
            }
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null);

        public Coroutine StartCoroutine(string methodName) => Run((IEnumerator)Frames.Call(this, methodName), methodName);

        public void StopCoroutine(string methodName) => Frames.routines.RemoveAll(r => r.owner == this && r.name == methodName);

        private Coroutine Run(IEnumerator routine, string name)
        {
            var coroutine = new Coroutine(this, name, routine);
            if (coroutine.Step()) Frames.routines.Add(coroutine);
            return coroutine;
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly string name;
        private readonly IEnumerator routine;
        private int frame = -1;
        private float until;

        internal Coroutine(MonoBehaviour owner, string name, IEnumerator routine)
        {
            this.owner = owner;
            this.name = name;
            this.routine = routine;
        }

        /// <summary>Resumes the routine when what it waits on is over; false once it has ended.</summary>
        internal bool Step()
        {
            if (Time.frameCount <= frame || Time.time + 1e-4f < until) return true;
            if (!routine.MoveNext()) return false;
            frame = Time.frameCount;
            until = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f);
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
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
    }

    public struct Vector3
    {
        public static readonly Vector3 zero = new Vector3(0f, 0f, 0f);
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public static readonly Color white = new Color(1f, 1f, 1f, 1f);
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Material : Object
    {
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        public Texture2D mainTexture;

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0f;
        internal Material Copy() => new Material { floats = new Dictionary<string, float>(floats), mainTexture = mainTexture };
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Mesh : Object
    {
        public Vector2[] uv;
    }

    public class Texture2D : Object
    {
        internal readonly byte[] data;

        internal Texture2D(byte[] data)
        {
            this.data = data;
        }
    }

    public class AudioClip : Object
    {
        internal AudioClip(float length)
        {
            this.length = length;
        }

        public float length { get; }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class Resources
    {
        /// <summary>Reads Resources/path.wav beside the program into an AudioClip; null when there is none.</summary>
        public static Object Load(string path)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav");
            if (!File.Exists(file)) return null;
            var wav = File.ReadAllBytes(file);
            // The byte rate stands at 28 in a WAV's header; the samples' size follows the "data" tag.
            int data = wav.AsSpan().IndexOf("data"u8);
            return new AudioClip(BitConverter.ToInt32(wav, data + 4) / (float)BitConverter.ToInt32(wav, 28));
        }
    }

    public class WWW : IDisposable
    {
        private static readonly HttpClient http = new HttpClient();

        /// <summary>Loads a file:// or http(s) URL at once; when the load fails, error tells why and the texture stays null.</summary>
        public WWW(string url)
        {
            // Unity's WWW loads in the background and is read once done; here the bytes are
            // fetched before the constructor returns.
            try
            {
                var uri = new Uri(url);
                texture = new Texture2D(uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : http.GetByteArrayAsync(uri).GetAwaiter().GetResult());
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public Texture2D texture { get; }
        public string error { get; }

        public void Dispose()
        {
        }
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random(0);

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Application
    {
        public static string persistentDataPath => Path.Combine(AppContext.BaseDirectory, "persistent");
    }
}
