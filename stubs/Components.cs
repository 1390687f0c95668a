// A plain stand-in for the game engine's components and services (UnityEngine), written from the
// scripts' calls only: not the engine. Sounds and logs are lines on standard output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time => (float)Host.now;
        public static float timeSinceLevelLoad => (float)(Host.now - Host.levelStart);
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static KeyCode? key;
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode code) => key == code;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here; Unity reports the real screen or window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    /// <summary>Orthographic, five world units from its centre to the top of the screen.</summary>
    public class Camera : Component
    {
        const float halfHeight = 5;
        static float halfWidth => halfHeight * Screen.width / Screen.height;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position +
            new Vector3((p.x / Screen.width * 2 - 1) * halfWidth, (p.y / Screen.height * 2 - 1) * halfHeight, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var d = p - transform.position;
            return new Vector3((d.x / halfWidth + 1) / 2 * Screen.width, (d.y / halfHeight + 1) / 2 * Screen.height, d.z);
        }
    }

    public static class Application
    {
        public static void LoadLevel(int index) => Host.pendingLevel = index;
        public static AsyncOperation LoadLevelAsync(int index)
        {
            Host.streamingLevel = index;
            return new AsyncOperation();
        }
        public static bool CanStreamedLevelBeLoaded(int index) => Host.HasLevel(index);
        public static float GetStreamProgressForLevel(int index) => Host.HasLevel(index) ? 1 : 0;
        /// <summary>
        /// Only sets a flag here; Unity's Quit closes the running player.
        /// </summary>
        public static void Quit() => Host.QuitCalled = true;
    }

    /// <summary>
    /// Empty here; Unity's AsyncOperation reports progress and isDone.
    /// </summary>
    public class AsyncOperation { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory for one run here; Unity saves PlayerPrefs to disk between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class GUISkin : Object { }

    public class AudioSource : Component
    {
        public float pitch = 1;
        public void PlayOneShot(AudioClip clip, float volume)
        {
            if (!AudioListener.pause) Console.WriteLine("sound: " + clip.name);
        }
        public void Stop() { }
    }

    /// <summary>An axis-aligned box of the given size, centred on its object.</summary>
    public abstract class ColliderBox : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        /// <summary>
        /// Boxes ignore rotation and scale here; Unity's box colliders turn and scale with their
        /// transform.
        /// </summary>
        internal bool Overlaps(ColliderBox other)
        {
            var d = transform.position - other.transform.position;
            return Math.Abs(d.x) < (size.x + other.size.x) / 2 && Math.Abs(d.y) < (size.y + other.size.y) / 2;
        }

        internal bool Contains(Vector2 point)
        {
            var d = (Vector3)point - transform.position;
            return Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.y) <= size.y / 2;
        }
    }

    public class Collider2D : ColliderBox { }
    public class Collider : ColliderBox { }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point) => Host.Objects.Select(g => g.GetComponent<Collider2D>())
            .Where(c => c != null && c.Contains(point)).OrderBy(c => c.transform.position.z).FirstOrDefault();
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class GUIText : Component
    {
        public string text;
    }

    public class Animator : Component
    {
        internal Dictionary<string, bool> flags = new Dictionary<string, bool>();
        /// <summary>
        /// Any name is stored here; Unity's Animator sets only parameters its controller defines
        /// and warns about others.
        /// </summary>
        public void SetBool(string name, bool value) => flags[name] = value;
        public bool GetBool(string name) => flags.TryGetValue(name, out var value) && value;
    }

    public class ParticleSystem : Component
    {
        public float startSize, emissionRate;
        public Color startColor = Color.white;
    }
}
