// Stand-in for the Unity engine: objects, components, the frame loop and coroutines.
// Engine is the host's side of it: the scene builder, the scene's objects and the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.keep = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf = true;
        public List<Component> components = new List<Component>();
        internal bool keep;
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// While a scene is being built, the new behaviour gets Awake and OnEnable only at the end
        /// of Engine.Load. Unity runs Awake inside AddComponent on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            if (activeSelf && !Engine.building)
                Engine.Wake(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T)
                    return (T)(object)c;
            return default(T);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour m = c as MonoBehaviour;
                if (m == null || Engine.building)
                    continue;
                if (m.awake)
                    m.Send(value ? "OnEnable" : "OnDisable");
                else if (value)
                    Engine.Wake(m);
            }
            if (!value)
                Engine.StopRoutines(this);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        /// <summary>
        /// A behaviour without the method is skipped silently, even when none has it. Unity's
        /// default SendMessage logs an error when no receiver is found.
        /// </summary>
        public void SendMessage(string method, object value = null)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour)
                    ((MonoBehaviour)c).Send(method, value);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject g in Engine.objects)
                if (g.activeSelf && g.name == name)
                    return g;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string method, object value = null)
        {
            gameObject.SendMessage(method, value);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
    }

    public class HideInInspector : Attribute
    {
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, routine, null);
        }

        public void StartCoroutine(string method)
        {
            Engine.Run(this, (IEnumerator)Method(method).Invoke(this, null), method);
        }

        public void StopCoroutine(string method)
        {
            foreach (Engine.Routine r in Engine.routines)
                if (r.owner == this && r.name == method)
                    r.stopped = true;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        MethodInfo Method(string name)
        {
            return GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        internal void Send(string method, object value = null)
        {
            MethodInfo m = Method(method);
            if (m == null)
                return;
            object result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            if (result is IEnumerator)
                StartCoroutine((IEnumerator)result);
        }
    }

    public static class Time
    {
        /// <summary>
        /// This is a constant here, whereas Unity lets Time.fixedDeltaTime be assigned.
        /// </summary>
        public const float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        public static float deltaTime;
        public static float time;
        /// <summary>
        /// Advances only by the seconds passed to Engine.Frame, not by the wall clock as in Unity.
        /// </summary>
        public static float realtimeSinceStartup;
    }

    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string name;
            public double until;
            public int frame;
            public bool stopped;
        }

        public static Action<string> sceneBuilder;
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static bool building;
        static int frame;
        static float gathered;
        static double clock;

        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            gathered = 0;
            Time.timeScale = 1;
        }

        public static void Frame(float seconds)
        {
            frame++;
            Time.realtimeSinceStartup += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            Time.time = (float)clock;
            SendAll("Start");
            for (gathered += Time.deltaTime; gathered >= Time.fixedDeltaTime; gathered -= Time.fixedDeltaTime)
            {
                SendAll("FixedUpdate");
                foreach (GameObject g in objects.ToArray())
                {
                    Rigidbody body = g.GetComponent<Rigidbody>();
                    if (body != null && g.activeSelf && !g.destroyed)
                        body.Step();
                }
            }
            SendAll("Update");
            foreach (Routine r in routines.ToArray())
                if (!r.stopped && r.frame != frame && clock >= r.until)
                    Step(r);
            routines.RemoveAll(r => r.stopped);
        }

        static void SendAll(string method)
        {
            bool starting = method == "Start";
            foreach (GameObject g in objects.ToArray())
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour m = c as MonoBehaviour;
                    if (m == null || !m.awake || !m.enabled || !g.activeSelf || g.destroyed || m.started == starting)
                        continue;
                    m.started = true;
                    m.Send(method);
                }
        }

        internal static void Load(string level)
        {
            foreach (GameObject g in objects)
                if (!g.keep)
                {
                    g.destroyed = true;
                    StopRoutines(g);
                }
            objects.RemoveAll(g => g.destroyed);
            Application.loadedLevelName = level;
            building = true;
            sceneBuilder(level);
            building = false;
            foreach (GameObject g in objects.ToArray())
                if (g.activeSelf)
                    foreach (Component c in g.components.ToArray())
                        Wake(c);
        }

        internal static void Wake(Component c)
        {
            MonoBehaviour m = c as MonoBehaviour;
            if (m == null || m.awake)
                return;
            m.awake = true;
            m.Send("Awake");
            m.Send("OnEnable");
        }

        internal static void Run(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Routine r = new Routine { owner = owner, routine = routine, name = name };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.routine.MoveNext())
            {
                r.stopped = true;
                return;
            }
            WaitForSeconds wait = r.routine.Current as WaitForSeconds;
            r.until = wait == null ? 0 : clock + wait.seconds;
            r.frame = frame;
        }

        internal static void StopRoutines(GameObject g)
        {
            foreach (Routine r in routines)
                if (r.owner.gameObject == g)
                    r.stopped = true;
        }
    }
}
