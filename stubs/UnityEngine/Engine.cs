// Stand-in for the rest of UnityEngine that the scripts touch: Time, Input, Screen, an
// orthographic Camera, Debug, Resources with blank placeholder clips, and plain holders for audio,
// animators, particles and sprites. Nothing is drawn or heard; the host reads what was asked.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Time
    {
        internal static double ms_time;
        public static float deltaTime { get; private set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float time { get { return (float)ms_time; } }
        internal static void Advance(float dt) { deltaTime = dt; ms_time += dt; }
        internal static void Reset() { ms_time = 0; deltaTime = 0; }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
        public static int sleepTimeout;
    }

    /// <summary>Mouse button 0 and its position, set by the host once a frame before it steps.</summary>
    public static class Input
    {
        static bool ms_held, ms_wasHeld;
        public static bool multiTouchEnabled = true;
        public static Vector3 mousePosition;
        public static void SetMouse(bool held, Vector3 screenPosition) { ms_wasHeld = ms_held; ms_held = held; mousePosition = screenPosition; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && ms_held && !ms_wasHeld; }
        public static bool GetMouseButton(int button) { return button == 0 && ms_held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !ms_held && ms_wasHeld; }
        internal static void Reset() { ms_held = ms_wasHeld = false; mousePosition = Vector3.zero; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The first live camera on an object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.ms_all)
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && go.tag == "MainCamera" && go.activeInHierarchy) return c;
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize / (Screen.height * 0.5f);
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width * 0.5f) * unit, c.y + (p.y - Screen.height * 0.5f) * unit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float unit = orthographicSize / (Screen.height * 0.5f);
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / unit + Screen.width * 0.5f, (p.y - c.y) / unit + Screen.height * 0.5f, p.z - c.z);
        }
    }

    public static class Debug
    {
        /// <summary>Every line logged, for the host to print or a test to read.</summary>
        public static readonly List<string> ms_log = new List<string>();
        public static event Action<string> Logged;
        public static void Log(object message) { Write("" + message); }
        public static void LogError(object message) { Write("error: " + message); }
        static void Write(string line) { ms_log.Add(line); if (Logged != null) Logged(line); }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public static class Resources
    {
        /// <summary>A blank placeholder named after the last part of the path.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            T asset = new T();
            asset.name = path.Substring(path.LastIndexOf('/') + 1);
            return asset;
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Raised on every Play, so that the host can print the sound that starts.</summary>
        public static event Action<AudioSource> Played;
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool m_playing;
        double m_startedAt;

        public bool isPlaying
        {
            get { return m_playing && (loop || clip == null || Time.ms_time - m_startedAt < clip.length); }
        }

        public void Play()
        {
            // A source made with new and attached to no object has no engine side, as in Unity.
            if (IsDetached()) throw new NullReferenceException();
            m_playing = true;
            m_startedAt = Time.ms_time;
            if (Played != null) Played(this);
        }

        public void Stop() { m_playing = false; }
    }

    /// <summary>
    /// Keeps the triggers, bools and the state played; there are no clips. A host stands in for a
    /// clip's animation event by naming, in m_events, the message that a trigger or state sends.
    /// </summary>
    public class Animator : Behaviour
    {
        /// <summary>Raised on every trigger set, so that the host can print it.</summary>
        public static event Action<Animator, string> Changed;
        public Dictionary<string, string> m_events = new Dictionary<string, string>();
        public List<string> m_triggers = new List<string>();
        public Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
        public string m_state;
        public bool m_playing;

        public void Play(string stateName) { m_state = stateName; m_playing = true; Raise(stateName); }
        public void SetTrigger(string name) { m_triggers.Add(name); if (Changed != null) Changed(this, name); Raise(name); }
        public void SetBool(string name, bool value) { m_bools[name] = value; Raise(name + "=" + value); }
        public bool GetBool(string name) { bool v; return m_bools.TryGetValue(name, out v) && v; }
        public void StopPlayback() { m_playing = false; }
        public void Rebind() { m_bools.Clear(); m_triggers.Clear(); m_state = null; }

        void Raise(string what)
        {
            string message;
            if (m_events.TryGetValue(what, out message)) gameObject.SendMessage(message);
        }

        internal override Component CloneComponent()
        {
            Animator a = (Animator)base.CloneComponent();
            a.m_triggers = new List<string>();
            a.m_bools = new Dictionary<string, bool>();
            a.m_events = new Dictionary<string, string>(m_events);
            return a;
        }
    }

    public class ParticleSystem : Component
    {
        public static event Action<ParticleSystem> Played;
        public bool isPlaying { get; private set; }
        public int m_playCount;
        public void Play() { isPlaying = true; m_playCount++; if (Played != null) Played(this); }
        public void Stop() { isPlaying = false; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Present so that the scripts' using directive resolves; nothing in it is called.</summary>
    public class EventSystem : Behaviour { }
}
