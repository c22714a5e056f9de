// Stand-in for Unity's engine services and devices (UnityEngine): time, input, screen,
// application, resources, camera, 2D physics components, audio, animator, particles, renderers.
// What a device would show or sound is reported as one line on standard output.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time => (float)EngineHost.scaledTime;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => EngineHost.keysDown.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height are fixed at 1080 by 1920 here, whereas Unity reports the actual window
        /// or screen size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; }
        public static string dataPath => AppContext.BaseDirectory;
        public static RuntimePlatform platform => OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer
            : OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;

        public static void OpenURL(string url) => EngineHost.Say("open url: " + url);

        /// <summary>
        /// This Quit only reports the line and sets QuitRequested, whereas Unity's Quit itself
        /// shuts the player down.
        /// </summary>
        public static void Quit()
        {
            EngineHost.Say("quit");
            EngineHost.QuitRequested = true;
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier =>
            File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Say(message == null ? "Null" : message.ToString());
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        public static Object Load(string path) => EngineHost.LoadResource(path);
        public static T Load<T>(string path) where T : Object => EngineHost.LoadResource(path) as T;
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);
        public float aspect => (float)Screen.width / Screen.height;
        float HalfWidth => orthographicSize * aspect;

        /// <summary>
        /// Both mappings below treat the camera as orthographic and unrotated whatever orthographic
        /// says, whereas Unity's also handle perspective and the camera's rotation.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2 * HalfWidth) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * HalfWidth, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal virtual Vector2 Size => Vector2.zero;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position + Vector3.Scale(offset, s), Vector3.Scale(Size, s));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Size => size;
    }

    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        public Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        bool paused;

        string Label => (clip != null ? clip.name : name);

        void Report(string what)
        {
            if (AudioListener.volume > 0) EngineHost.Say("sound " + what + ": " + Label);
        }

        /// <summary>
        /// A clip that does not loop reports isPlaying false right after Play here, whereas in
        /// Unity isPlaying stays true until the clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = loop;
            paused = false;
            Report("started");
        }

        public void Stop()
        {
            if (isPlaying || paused) Report("stopped");
            isPlaying = paused = false;
        }

        public void Pause()
        {
            if (!isPlaying) return;
            isPlaying = false;
            paused = true;
            Report("paused");
        }

        public void UnPause()
        {
            if (!paused) return;
            isPlaying = true;
            paused = false;
            Report("resumed");
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public string currentState { get; private set; }
        readonly System.Collections.Generic.Dictionary<string, float> floats = new System.Collections.Generic.Dictionary<string, float>();

        public void Play(string stateName) => currentState = stateName;
        /// <summary>
        /// Layer and normalizedTime are ignored and only the state name is kept, whereas Unity
        /// starts the state on that layer at that time.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => currentState = stateName;
        public void SetFloat(string parameter, float value) => floats[parameter] = value;
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
        public bool loop;
        bool playing;
        float startedAt;

        public bool isPlaying => playing && (loop || Time.time < startedAt + duration);

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
        }

        public void Stop() => playing = false;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => EngineHost.RequestScene(sceneName);
    }
}
