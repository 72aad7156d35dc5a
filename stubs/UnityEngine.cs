// Stand-in for the Unity engine's API (namespace UnityEngine), not the engine: only the types and
// members that the scripts of src/ call, behaving as Unity does where the scripts rely on it.
// The engine's own duties (frames, contacts, input) are in Engine.cs.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        // The object goes at the end of the frame in which t seconds of game time have passed.
        public static void Destroy(Object obj, float t)
        {
            if (obj != null) Engine.Schedule(obj, t);
        }

        /// <summary>
        /// Only a GameObject is accepted here, since the cast throws for a component. Unity also
        /// accepts a component and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        // The objects of the loaded scenes, in order of creation.
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        /// <summary>
        /// Only the flag changes here. Unity also sends OnEnable or OnDisable to the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found) return found;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Send(component, "Awake");
            return component;
        }

        public static GameObject Find(string name)
        {
            return all.Find(go => go.activeSelf && go.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        // This object's component, or else the nearest parent's.
        public T GetComponentInParent<T>() where T : Component
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Unlike in Unity, a child's position does not follow its parent here. parent only links
        /// the chain that GetComponentInParent walks.
        /// </summary>
        public Transform parent { get; set; }
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Vector3 eulerAngles { get; private set; }

        /// <summary>
        /// Angles are summed here without wrapping. In Unity, eulerAngles read back within 0 to
        /// 360, and Rotate turns in local space by default.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            eulerAngles = new Vector3(eulerAngles.x + eulers.x, eulerAngles.y + eulers.y, eulerAngles.z + eulers.z);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public Vector2 position { get { return new Vector2(transform.position.x, transform.position.y); } }

        // A force over one physics step on a body of mass 1.
        public void AddForce(Vector2 force)
        {
            velocity += force * Time.fixedDeltaTime;
        }
    }

    public class Collider2D : Component
    {
    }

    public class SpriteRenderer : Component
    {
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore)
        {
            if (ignore)
            {
                ignored.Add((collider1, collider2));
                ignored.Add((collider2, collider1));
            }
            else
            {
                ignored.Remove((collider1, collider2));
                ignored.Remove((collider2, collider1));
            }
        }

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            return ignored.Contains((collider1, collider2));
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        // Reads a bool or a trigger; a trigger stays set until it is reset.
        public bool GetBool(string name)
        {
            return bools.GetValueOrDefault(name);
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            return floats.GetValueOrDefault(name);
        }

        public void SetTrigger(string name)
        {
            bools[name] = true;
        }

        public void ResetTrigger(string name)
        {
            bools[name] = false;
        }
    }

    public struct AnimatorStateInfo
    {
    }

    public abstract class StateMachineBehaviour
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class AudioClip : Object
    {
        public float length { get; }

        // Unity loads clips as assets; here the host makes them.
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        // The playback position; nothing is mixed here, so it moves only when set or restarted.
        public float time { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            time = 0;
        }

        // As in Unity: a temporary "One shot audio" object at the point plays the clip and goes
        // when it ends.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Destroy(go, clip.length);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped here. Unity's attribute keeps it in its tooltip field.
        /// </summary>
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public enum KeyCode
    {
        V = 118
    }

    // Reads what the host set through Engine; a Down reads true in one frame only.
    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> held = new HashSet<string>();
        internal static readonly HashSet<string> down = new HashSet<string>();

        /// <summary>
        /// The set value comes back unchanged. Unity smooths keyboard axes toward their target over
        /// several frames.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return axes.GetValueOrDefault(axisName);
        }

        public static bool GetButton(string buttonName)
        {
            return held.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return down.Contains(buttonName);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key.ToString());
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02, Unity's default. In Unity this value can also be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // As in Unity, the integer Range never returns max.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up { get { return new Vector2(0, 1); } }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }
}
