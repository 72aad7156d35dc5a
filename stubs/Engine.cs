// Stand-in for the Unity engine's own duties, which the host (example/, the tests) calls: setting
// input, trigger contacts between objects and the frame step. They are not part of Unity's API.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static double now;
        static readonly List<(Object obj, double due)> destroys = new List<(Object obj, double due)>();
        static readonly HashSet<string> heldBefore = new HashSet<string>();

        public static void SetAxis(string axisName, float value)
        {
            Input.axes[axisName] = value;
        }

        public static void SetButton(string buttonName, bool held)
        {
            if (held) Input.held.Add(buttonName); else Input.held.Remove(buttonName);
        }

        public static void SetKey(KeyCode key, bool held)
        {
            SetButton(key.ToString(), held);
        }

        // A trigger contact starting: each object's scripts get the other's collider.
        public static void Touch(GameObject a, GameObject b)
        {
            Contact(a, b, "OnTriggerEnter2D");
        }

        public static void Leave(GameObject a, GameObject b)
        {
            Contact(a, b, "OnTriggerExit2D");
        }

        static void Contact(GameObject a, GameObject b, string message)
        {
            Collider2D colliderA = a.GetComponent<Collider2D>();
            Collider2D colliderB = b.GetComponent<Collider2D>();
            // Unity sends trigger messages only when a collider is marked as a trigger and one
            // side has a Rigidbody2D. Here any two colliders qualify.
            if (colliderA == null || colliderB == null || !a.activeSelf || !b.activeSelf
                || Physics2D.GetIgnoreCollision(colliderA, colliderB))
            {
                return;
            }
            SendToScripts(a, message, colliderB);
            SendToScripts(b, message, colliderA);
        }

        // One frame: physics, Start once before a script's first Update, Update, then due destroys.
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            Input.down.Clear();
            Input.down.UnionWith(Input.held);
            Input.down.ExceptWith(heldBefore);
            heldBefore.Clear();
            heldBefore.UnionWith(Input.held);

            foreach (GameObject go in GameObject.all)
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (go.activeSelf && body != null) Move(body, deltaTime);
            }

            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.all)
            {
                foreach (Component component in go.components)
                {
                    if (component is MonoBehaviour script) scripts.Add(script);
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (Live(script) && !script.started)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (Live(script) && script.started) Send(script, "Update");
            }

            List<(Object obj, double due)> due = destroys.FindAll(d => d.due <= now);
            destroys.RemoveAll(d => d.due <= now);
            foreach ((Object obj, double _) in due) Remove(obj);
        }

        // Moves by the velocity, under gravity while above the floor at y = 0, and lands on it.
        static void Move(Rigidbody2D body, float deltaTime)
        {
            Vector3 position = body.transform.position;
            Vector2 velocity = body.velocity;
            // Unity has no floor at y = 0 and runs 2D physics in fixed steps apart from Update.
            // Here each frame moves a body once by the frame's deltaTime, and landing is only this
            // y = 0 check.
            if (position.y > 0) velocity.y += Physics2D.gravity.y * deltaTime;
            position.x += velocity.x * deltaTime;
            position.y += velocity.y * deltaTime;
            if (position.y <= 0 && velocity.y <= 0)
            {
                position.y = 0;
                velocity.y = 0;
            }
            body.velocity = velocity;
            body.transform.position = position;
        }

        static bool Live(MonoBehaviour script)
        {
            return script != null && script.gameObject.activeSelf;
        }

        static void SendToScripts(GameObject go, string message, object argument)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (component != null) Send(component, message, argument);
            }
        }

        // Calls a script's message method, public or not, as Unity does.
        internal static void Send(Component component, string message, params object[] arguments)
        {
            if (!(component is MonoBehaviour)) return;
            MethodInfo method = component.GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) method.Invoke(component, arguments);
        }

        internal static void Schedule(Object obj, float t)
        {
            destroys.Add((obj, now + t));
        }

        internal static void Remove(Object obj)
        {
            if (obj is GameObject go)
            {
                GameObject.all.Remove(go);
                foreach (Component component in go.components) component.destroyed = true;
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }
    }
}
