// Stand-in for the Unity engine, not the engine: objects, components and the host part that plays a
// scene (frames, triggers, clicks). No rendering, physics simulation or audio output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool dead;

        public static implicit operator bool(Object o) { return o != null && !o.dead; }

        /// <summary>A destroyed GameObject takes its children and components along.</summary>
        public static void Destroy(Object obj)
        {
            // Destruction is immediate here, unlike Unity, which finishes it after the current
            // frame's updates. A destroyed component is only marked dead and stays in its object's
            // list, so GetComponent still returns it, while Unity removes it.
            GameObject go = obj as GameObject;
            if (go)
                foreach (GameObject g in go.Family())
                {
                    g.dead = true;
                    g.components.ForEach(c => c.dead = true);
                    GameObject.all.Remove(g);
                }
            else if (obj)
                obj.dead = true;
        }

        public static void Destroy(Object obj, float t)
        {
            Host.later.Add((obj, Time.time + t));
        }

        /// <summary>Copies the object with its children and components; references inside the copy
        /// point at the copy.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject root = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            foreach (GameObject g in root.Family())
            {
                GameObject copy = (GameObject)g.MemberwiseClone();
                copy.asset = false;
                copy.components = g.components.Select(c => (Component)c.MemberwiseClone()).ToList();
                GameObject.all.Add(copy);
                map[g] = copy;
                for (int i = 0; i < g.components.Count; i++)
                    map[g.components[i]] = copy.components[i];
            }
            foreach (Object o in map.Values)
                for (Type t = o.GetType(); t != null; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object v = f.GetValue(o) as Object;
                        if (v != null && map.ContainsKey(v))
                            f.SetValue(o, map[v]);
                    }
            Transform top = ((GameObject)map[root]).transform;
            top.parent = null;
            top.position = position;
            top.rotation = rotation;
            return (T)map[original];
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool asset;
        public string tag;
        public int layer;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        internal static List<GameObject> Scene() { return all.Where(g => !g.asset).ToList(); }

        /// <summary>Itself, then its children and theirs.</summary>
        internal List<GameObject> Family()
        {
            List<GameObject> family = new List<GameObject> { this };
            for (int i = 0; i < family.Count; i++)
                family.AddRange(all.Where(g => g.transform.parent == family[i].transform));
            return family;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // The new component gets no Awake until the next Host.Frame, unlike Unity, which calls
            // Awake inside AddComponent.
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>() { return Family().SelectMany(g => g.components).OfType<T>().FirstOrDefault(); }

        public void SendMessage(string methodName, object value = null)
        {
            // A method that no component has is skipped silently, whereas Unity's SendMessage by
            // default logs an error when there is no receiver.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                b.Call(methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag) { return Scene().FirstOrDefault(g => g.tag == tag); }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return Scene().Where(g => g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Console.WriteLine(message); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add((this, methodName, Time.time + time, repeatRate));
        }

        internal void Call(string methodName, object value)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    /// <summary>No world/local matrix maths: a transform holds its own position and rotation.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        public Transform parent;

        public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion turn = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
            rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = position + (relativeTo == Space.Self ? rotation * translation : translation);
        }
    }

    /// <summary>The host's part: plays a scene built in code.</summary>
    public static class Host
    {
        internal static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        internal static List<(MonoBehaviour b, string method, float next, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
        internal static List<(Object obj, float time)> later = new List<(Object, float)>();
        static List<KeyCode> clicked = new List<KeyCode>();

        static List<MonoBehaviour> Behaviours()
        {
            return GameObject.Scene().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        }

        /// <summary>Plays one frame; the keys given are down in it.</summary>
        public static void Frame(float deltaTime, params KeyCode[] keys)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.down = new HashSet<KeyCode>(keys.Concat(clicked));
            clicked.Clear();
            List<MonoBehaviour> fresh = Behaviours().Where(b => started.Add(b)).ToList();
            fresh.ForEach(b => b.Call("Awake", null));
            fresh.ForEach(b => { if (b) b.Call("Start", null); });
            // FixedUpdate runs once per frame here, with Time.deltaTime set to the frame length,
            // unlike Unity, which runs it on a fixed timestep zero or more times per frame.
            foreach (string step in new[] { "Update", "FixedUpdate" })
                foreach (MonoBehaviour b in Behaviours())
                    if (b && b.enabled)
                        b.Call(step, null);
            for (int i = 0; i < invokes.Count; i++)
                while (invokes[i].b && invokes[i].next <= Time.time)
                {
                    var r = invokes[i];
                    invokes[i] = (r.b, r.method, r.next + r.rate, r.rate);
                    r.b.Call(r.method, null);
                }
            foreach (var d in later.Where(d => d.time <= Time.time).ToList())
            {
                later.Remove(d);
                Object.Destroy(d.obj);
            }
        }

        /// <summary>A trigger contact: OnTriggerEnter(other) on each side, while both colliders are on.</summary>
        public static void Trigger(Collider a, Collider b)
        {
            if (!a || !b || !a.enabled || !b.enabled)
                return;
            a.gameObject.SendMessage("OnTriggerEnter", b);
            b.gameObject.SendMessage("OnTriggerEnter", a);
        }

        /// <summary>A mouse click: OnMouseDown where it meets an enabled collider, and Mouse0 down in
        /// the next frame.</summary>
        public static void Click(GameObject go)
        {
            clicked.Add(KeyCode.Mouse0);
            if (go.Family().SelectMany(g => g.components).Any(c => (c is Collider || c is BoxCollider2D) && ((Behaviour)c).enabled))
                go.SendMessage("OnMouseDown");
        }

        /// <summary>Keeps a prefab out of the scene, as an asset that Instantiate copies.</summary>
        public static void Prefab(GameObject go)
        {
            go.Family().ForEach(g => g.asset = true);
        }

        public static void Clear()
        {
            GameObject.all.Clear();
            started.Clear();
            invokes.Clear();
            later.Clear();
            clicked.Clear();
            Input.down.Clear();
            Time.time = 0;
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.axes.Clear();
            SceneManagement.SceneManager.active = new SceneManagement.Scene();
        }
    }
}
