// Stand-in for the Unity engine, not a rebuild of it: the values, input, physics, audio, UI
// and scene types that the game's scripts call, each with only the members they use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 left => new Vector3(-1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        Space, W, UpArrow, Escape, R, Mouse0
    }

    // Down: held in this frame and not in the one before; up: the reverse.
    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        internal static void Hold(IEnumerable<KeyCode> keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// Never returns max, since NextDouble stays below 1; Unity's float Range can also return
        /// max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Application
    {
        public static bool quit;

        public static void Quit()
        {
            // Only raises a flag that the command loop checks; Unity's Quit closes the player
            // instead.
            quit = true;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        // How deep the two boxes reach into each other along x and y; both above zero when they overlap.
        internal Vector2 Overlap(Collider2D other)
        {
            Vector3 gap = transform.position - other.transform.position;
            return new Vector2((size.x + other.size.x) / 2 - Math.Abs(gap.x), (size.y + other.size.y) / 2 - Math.Abs(gap.y));
        }
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        public bool isPlaying;
        public int playCount;

        public void Play()
        {
            // isPlaying stays true until Stop, since no clip ever ends here, unlike Unity, where
            // it turns false once a non-looping clip finishes.
            isPlaying = true;
            playCount++;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animator : Component
    {
        public readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public readonly SliderEvent onValueChanged = new SliderEvent();
        float current;

        public float value
        {
            get => current;
            set
            {
                // The value is not clamped; Unity's Slider keeps it within minValue and maxValue,
                // 0 to 1 by default.
                if (value != current)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public class SliderEvent
        {
            event Action<float> listeners;

            public void AddListener(Action<float> listener)
            {
                listeners += listener;
            }

            public void Invoke(float value)
            {
                listeners?.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    // A load asked for during a frame is done at its end, by the builder registered under the scene's name.
    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        internal static string active, pending;

        public static Scene GetActiveScene() => new Scene { name = active };

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        public static void LoadSceneAsync(string sceneName)
        {
            pending = sceneName;
        }
    }
}

namespace Unity.VisualScripting
{
    public class DoNotSerialize : Attribute
    {
    }
}
