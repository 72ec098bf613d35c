// A plain stand-in for the Unity engine, not the engine: only the types and members that the game's
// scripts call, enough for them to run, plus the few that the example needs to drive them (names,
// screen size, deltaTime, a click or typed text handed in). It decides no rule of the game.
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public GameObject(string name) { this.name = name; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return null;
        }

        public GUIText guiText => GetComponent<GUIText>();

        /// <summary>Calls the named method, private ones included, on every script on this object.</summary>
        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component component in components)
            {
                if (!(component is MonoBehaviour))
                    continue;
                MethodInfo method = component.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes);
                if (method == null)
                    continue;
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
                received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                System.Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class MonoBehaviour : Component
    {
        public Renderer renderer => gameObject.GetComponent<Renderer>();
        public AudioSource audio => gameObject.GetComponent<AudioSource>();
        public Animation animation => gameObject.GetComponent<Animation>();
    }

    public struct Color
    {
        public float r, g, b;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class Material : Object
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public Material[] materials;
    }

    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1.0f;

        /// <summary>Stands in for the speaker: a sound played is written out. No clip, no sound.</summary>
        public void Play()
        {
            if (clip != null)
                System.Console.WriteLine("sound " + clip.name + " pitch " + pitch.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public void Stop()
        {
        }
    }

    public class AnimationState
    {
        public float speed = 1.0f;
        public float time;
        public float length;
        public bool playing;
    }

    public class Animation : Component
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState state))
                    states[name] = state = new AnimationState();
                return state;
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState state in states.Values)
                    if (state.playing)
                        return true;
                return false;
            }
        }

        public void Play(string name) { this[name].playing = true; }

        public void Stop(string name) { this[name].playing = false; }

        public void Rewind(string name) { this[name].time = 0.0f; }

        /// <summary>One frame: a playing clip runs on by deltaTime x speed and stops past either end.</summary>
        public void Advance(float deltaTime)
        {
            foreach (AnimationState state in states.Values)
            {
                if (!state.playing)
                    continue;
                state.time += deltaTime * state.speed;
                if (state.time >= state.length || state.time <= 0.0f)
                    state.playing = false;
            }
        }
    }

    public class GUIText : Component
    {
        public string text;
    }

    public class GUIStyle
    {
        public bool stretchWidth, stretchHeight;
    }

    public class GUISkin
    {
        public GUIStyle[] customStyles = new GUIStyle[0];
    }

    /// <summary>
    /// Draws nothing: each control drawn is listed in <see cref="drawn"/>. The example hands in the
    /// user's input for one frame: <see cref="clicked"/>, the name of the texture on the button clicked,
    /// and <see cref="typed"/>, the text typed into the text field.
    /// </summary>
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static readonly List<string> drawn = new List<string>();
        public static string clicked;
        public static string typed;

        public static bool Button(Rect position, Texture2D image)
        {
            drawn.Add("button " + image.name);
            return image.name == clicked;
        }

        public static void Box(Rect position, Texture2D image)
        {
            drawn.Add("box " + image.name);
        }

        public static void Label(Rect position, string text)
        {
            drawn.Add("label \"" + text + "\"");
        }

        public static string TextField(Rect position, string text, int maxLength)
        {
            if (typed != null)
                text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
            drawn.Add("field \"" + text + "\"");
            return text;
        }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 600;
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
    }

    public static class Application
    {
        /// <summary>Stands in for the browser: the page is written out, never fetched.</summary>
        public static void OpenURL(string url)
        {
            System.Console.WriteLine("open " + url);
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    /// <summary>Posts the form at once and waits for the answer; a failed post is written to stderr.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();

        public WWW(string url, WWWForm form)
        {
            try
            {
                client.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult().EnsureSuccessStatusCode();
            }
            catch (System.Exception e)
            {
                System.Console.Error.WriteLine("WWW " + url + ": " + e.Message);
            }
        }
    }

    /// <summary>Kept in memory for as long as the program runs.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return ints.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteKey(string key)
        {
            ints.Remove(key);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>From min to max, max excluded.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}
