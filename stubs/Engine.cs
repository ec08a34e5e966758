// A plain stand-in for the Unity engine's player loop, time, input and log. The host builds the
// scene, feeds input and runs frames through Engine; a frame runs the scripts' messages in Unity's
// order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wakeTime;
            public int wakeFrame;
        }

        const float FixedStep = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        internal static bool playing;
        static double now, fixedTime;

        public static bool QuitRequested { get; internal set; }

        /// <summary>Finds an object by name, inactive ones too.</summary>
        public static GameObject Find(string name) { return objects.FirstOrDefault(o => o.name == name); }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            playing = true;
            // A fixed frame time of 1/targetFrameRate, or 1/60 when none is set, unlike Unity,
            // which measures real elapsed time.
            float realDelta = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            // smoothDeltaTime simply equals deltaTime here, unlike Unity, which smooths it over
            // frames.
            Time.deltaTime = Time.smoothDeltaTime = realDelta * Time.timeScale;
            now += Time.deltaTime;
            Time.time = (float)now;
            Time.frameCount++;

            // Awake is sent at the next frame here, unlike Unity, which sends it during
            // AddComponent on an active object.
            foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList())
                Awake(o);
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            for (fixedTime += Time.deltaTime; fixedTime >= FixedStep; fixedTime -= FixedStep)
            {
                foreach (MonoBehaviour b in Live<MonoBehaviour>())
                    Send(b, "FixedUpdate");
                // Any two overlapping boxes get OnCollisionEnter here, unlike Unity, which needs a
                // Rigidbody.
                Collide();
            }
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                Send(b, "Update");
            foreach (Routine r in routines.ToList())
            {
                if (!routines.Contains(r))
                    continue;
                if (!r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (Time.frameCount >= r.wakeFrame && now >= r.wakeTime - 1e-6)
                    Resume(r);
            }
            foreach (Animation a in Live<Animation>())
                a.Step(Time.deltaTime);
            foreach (AudioSource s in Live<AudioSource>())
                s.Step(realDelta);
            Input.touches = new Touch[0];
            Input.acceleration = Input.rest;
        }

        /// <summary>Forgets every object and puts time, input and the log back as they are at launch.</summary>
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            touching.Clear();
            playing = false;
            now = fixedTime = 0;
            Time.time = Time.deltaTime = Time.smoothDeltaTime = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            Application.targetFrameRate = -1;
            Screen.sleepTimeout = -2;
            Input.touches = new Touch[0];
            Input.acceleration = Input.rest;
            Debug.lastMessage = null;
            QuitRequested = false;
        }

        static IEnumerable<T> Live<T>() where T : Behaviour
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).Where(c => c.enabled).ToList();
        }

        internal static void Awake(GameObject o)
        {
            if (!o.activeInHierarchy)
                return;
            foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>().Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (Transform child in o.transform.children.ToList())
                Awake(child.gameObject);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Resume(new Routine { owner = owner, body = body });
        }

        static void Resume(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.wakeTime = wait != null ? now + wait.seconds : 0;
            r.wakeFrame = Time.frameCount + 1;
            if (!routines.Contains(r))
                routines.Add(r);
        }

        static void Collide()
        {
            List<BoxCollider> boxes = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<BoxCollider>()).ToList();
            HashSet<(BoxCollider, BoxCollider)> overlapping = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].Overlaps(boxes[j]))
                        overlapping.Add((boxes[i], boxes[j]));
            foreach ((BoxCollider a, BoxCollider b) in overlapping.Where(p => !touching.Contains(p)))
            {
                Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
            }
            touching.Clear();
            touching.UnionWith(overlapping);
        }

        static void Send(GameObject o, string message, object argument)
        {
            foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>())
                Send(b, message, argument);
        }

        static void Send(MonoBehaviour b, string message, params object[] arguments)
        {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || method.GetParameters().Length != arguments.Length)
                return;
            try
            {
                method.Invoke(b, arguments);
            }
            catch (TargetInvocationException e)
            {
                // A script's exception escapes Frame and ends the host, unlike Unity, which logs
                // it and carries on.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public static class Time
    {
        public static float deltaTime, smoothDeltaTime, time;
        public static float timeScale = 1;
        public static int frameCount;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>
        /// Only sets a flag that the host checks, unlike Unity's player, which quits.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Screen
    {
        public static int sleepTimeout = -2;
    }

    public static class Debug
    {
        internal static string lastMessage;

        // Like the console's Collapse, a message equal to the one just before is not printed again.
        public static void Log(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            if (line != lastMessage)
                Console.WriteLine(line);
            lastMessage = line;
        }

        // Draws nothing: there is no renderer.
        public static void DrawRay(Vector3 start, Vector3 direction) { }
    }

    public enum TouchPhase { Began }

    public enum KeyCode { B }

    public struct Touch
    {
        public TouchPhase phase;
    }

    /// <summary>Input for the next frame, set by the host; touches and jolts last one frame.</summary>
    public static class Input
    {
        internal static readonly Vector3 rest = new Vector3(0, -1, 0);
        public static Touch[] touches = new Touch[0];
        public static Vector3 acceleration = rest;

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        // The headset has no buttons or keys, so none is ever down.
        public static bool GetButtonDown(string buttonName) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
