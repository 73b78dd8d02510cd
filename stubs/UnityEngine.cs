// Stand-in for the Unity engine, not a rebuild of it: objects, components, messages,
// frames and plain box physics, only as far as the game's scripts and its start need them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public string name;

        public static void Destroy(GameObject obj)
        {
            // Only the object itself leaves Engine.objects at the frame's end and its children
            // stay, while Unity destroys the whole hierarchy.
            Engine.destroyed.Add(obj);
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.kept = true;
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original.transform.position, Quaternion.identity);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.localPosition = position;
            // Only the object's own components are copied, not its children, whereas Unity's
            // Instantiate clones the whole hierarchy.
            foreach (var component in original.components)
            {
                component.CopyTo(copy);
            }
            Engine.Awaken();
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An unknown or unused tag gives null in this stub, unlike Unity, which throws for a
            // tag that is not defined.
            return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Awaken();
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Awaken();
            return component;
        }

        // Calls the named method, private ones included, on every script of this object.
        public void SendMessage(string methodName, object value = null)
        {
            // When no script has the method, nothing happens; Unity's SendMessage by default logs
            // an error when nothing receives it.
            foreach (var script in GetComponents<MonoBehaviour>())
            {
                Engine.Send(script, methodName, value == null ? null : new[] { value });
            }
        }
    }

    // A child's localPosition is relative to its parent, so it moves with it.
    public class Transform
    {
        public GameObject gameObject;
        /// <summary>
        /// Assigning parent keeps localPosition, so the world position shifts; Unity's
        /// transform.parent keeps the world position instead.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        internal void CopyTo(GameObject target)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = target;
            target.components.Add(copy);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
    }

    // Holds the loaded objects and runs frames: physics, then Start and Update,
    // then the destroys and the scene load asked for during the frame.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static bool loading;

        // A new start of play: no objects, and the scripts' static fields cleared.
        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            touching.Clear();
            SceneManager.pending = null;
            Time.timeScale = 1;
            Application.quit = false;
            Input.Hold(new KeyCode[0]);
            foreach (var type in typeof(Engine).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour))))
            {
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    field.SetValue(null, null);
                }
            }
        }

        public static void Frame(float seconds, IEnumerable<KeyCode> keys)
        {
            Input.Hold(keys);
            Time.deltaTime = seconds * Time.timeScale;
            var scripts = Active<MonoBehaviour>();
            Simulate();
            foreach (var script in scripts.Where(s => !s.started && s.gameObject.activeInHierarchy))
            {
                script.started = true;
                Send(script, "Start");
            }
            foreach (var script in scripts.Where(s => s.gameObject.activeInHierarchy))
            {
                Send(script, "Update");
            }
            EndFrame();
        }

        public static void EndFrame()
        {
            while (destroyed.Count > 0 || SceneManager.pending != null)
            {
                objects.RemoveAll(destroyed.Contains);
                destroyed.Clear();
                if (SceneManager.pending != null)
                {
                    SceneManager.active = SceneManager.pending;
                    SceneManager.pending = null;
                    objects.RemoveAll(o => !o.kept);
                    loading = true;
                    SceneManager.sceneBuilders[SceneManager.active]();
                    loading = false;
                    Awaken();
                }
            }
        }

        // Awake, once, for every script that is active and has not had it; held back while a scene is laid out.
        internal static void Awaken()
        {
            if (loading)
            {
                return;
            }
            foreach (var script in Active<MonoBehaviour>().Where(s => !s.awoken))
            {
                script.awoken = true;
                Send(script, "Awake");
            }
        }

        internal static void Send(MonoBehaviour script, string name, object[] args = null)
        {
            var method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"{e.GetType().Name} in {script.GetType().Name}.{name}: {e.Message}");
            }
        }

        static List<T> Active<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToList();
        }

        // Gravity and velocity move each body; its solid box is pushed out of the other solid boxes
        // and loses its velocity into them; trigger boxes report when they start and stop overlapping.
        static void Simulate()
        {
            var boxes = Active<Collider2D>();
            foreach (var body in Active<Rigidbody2D>())
            {
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
                var own = body.GetComponent<Collider2D>();
                if (own == null || own.isTrigger)
                {
                    continue;
                }
                foreach (var other in boxes.Where(b => !b.isTrigger && b.gameObject != body.gameObject))
                {
                    Vector3 gap = own.transform.position - other.transform.position;
                    Vector2 depth = own.Overlap(other);
                    if (depth.x <= 0 || depth.y <= 0)
                    {
                        continue;
                    }
                    if (depth.x < depth.y)
                    {
                        body.transform.position += new Vector3(Math.Sign(gap.x) * depth.x, 0);
                        body.velocity.x = Math.Sign(gap.x) * body.velocity.x < 0 ? 0 : body.velocity.x;
                    }
                    else
                    {
                        body.transform.position += new Vector3(0, Math.Sign(gap.y) * depth.y);
                        body.velocity.y = Math.Sign(gap.y) * body.velocity.y < 0 ? 0 : body.velocity.y;
                    }
                }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Vector2 depth = boxes[i].Overlap(boxes[j]);
                    // Trigger messages need no Rigidbody2D here; in Unity a pair is only reported
                    // when at least one of the two has one.
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].gameObject != boxes[j].gameObject && depth.x > 0 && depth.y > 0)
                    {
                        now.Add((boxes[i], boxes[j]));
                    }
                }
            }
            foreach (var (a, b) in now.Except(touching))
            {
                a.gameObject.SendMessage("OnTriggerEnter2D", b);
                b.gameObject.SendMessage("OnTriggerEnter2D", a);
            }
            foreach (var (a, b) in touching.Except(now))
            {
                a.gameObject.SendMessage("OnTriggerExit2D", b);
                b.gameObject.SendMessage("OnTriggerExit2D", a);
            }
            touching = now;
        }
    }
}
