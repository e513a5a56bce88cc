// Stand-in for the host engine's services (not the engine): time, screen, camera, sprites, sound,
// animators, the application, the cursor and scene loading, as far as the game's scripts use them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second, the host's frame length, while Unity measures how
        /// long the last frame took.
        /// </summary>
        public static float deltaTime => 1f / Host.FramesPerSecond;
        internal static float time => (float)Host.frame / Host.FramesPerSecond;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[log] " + message);
    }

    public static class Application
    {
        /// <summary>
        /// This property can be set, and it stays null until something assigns it; in Unity it is
        /// read-only and the engine supplies the folder.
        /// </summary>
        public static string persistentDataPath { get; set; }
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static void OpenURL(string url) => Console.WriteLine("[open] " + url);
        public static void Quit() { Console.WriteLine("[quit]"); Host.quit = true; }
    }

    public enum FullScreenMode { ExclusiveFullScreen, Windowed }

    public struct Resolution { public int width, height; }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static FullScreenMode fullScreenMode { get; set; }
        /// <summary>The desktop's resolution.</summary>
        public static Resolution currentResolution => Host.desktop;
        public static bool fullScreen => fullScreenMode != FullScreenMode.Windowed;

        /// <summary>
        /// The refresh rate is ignored, and only the sizes and mode that Screen reports change.
        /// </summary>
        public static void SetResolution(int width, int height, FullScreenMode mode, int refreshRate)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreenMode = mode;
        }
    }

    public enum CursorMode { Auto }

    public static class Cursor
    {
        public static Texture2D texture { get; internal set; }
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) => Cursor.texture = texture;
    }

    /// <summary>Named placeholder art.</summary>
    public class Texture2D : Object { public Texture2D(string name) { this.name = name; } }

    public class Sprite : Object
    {
        public readonly Vector2 size;
        public Sprite(string name, float width, float height) { this.name = name; size = new Vector2(width, height); }
    }

    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class Material
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Material(Material source) { if (source != null) floats = new Dictionary<string, float>(source.floats); }
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
    }

    /// <summary>An orthographic camera filling the window.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public float aspect => (float)Screen.width / Screen.height;
        public int pixelHeight => Screen.height;
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipY;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.localScale;
                for (Transform t = transform.parent; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale);
                Vector2 size = sprite == null ? new Vector2(0, 0) : sprite.size;
                return new Bounds(transform.position, new Vector3(size.x * s.x, size.y * s.y, 0));
            }
        }
    }

    public class Animator : Component
    {
        public string lastTrigger { get; private set; }
        /// <summary>
        /// Only the last trigger is remembered and no state machine runs, unlike Unity's Animator.
        /// </summary>
        public void SetTrigger(string name) => lastTrigger = name;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        float startedAt = -1;
        bool paused;

        /// <summary>Plays from the start; a clip that does not loop stops after its length.</summary>
        public void Play() { startedAt = Time.time; paused = false; }
        public void Pause() => paused = true;
        /// <summary>
        /// Playback ends by game time and clip length alone, ignoring pitch, and a source with no
        /// clip counts as playing; in Unity, pitch changes the duration and a source with no clip
        /// does not play.
        /// </summary>
        public bool isPlaying => startedAt >= 0 && !paused && (loop || clip == null || Time.time - startedAt < clip.length);
    }
}

namespace UnityEngine.Rendering
{
    public enum CompareFunction { Disabled, Never, Less, Equal, LessEqual, Greater, NotEqual, GreaterEqual, Always }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        /// <summary>Carried out at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.LoadScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}
