// Stand-in for the game engine's player loop (UnityEngine): the host steps frames, behaviours wake,
// start and update, coroutines resume, and Time and Input hold what the host fed in. Not the
// engine itself: no rendering, and 2D bodies do not move by themselves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        public static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject root in roots.ToArray())
            {
                foreach (GameObject go in Tree(root))
                {
                    yield return go;
                }
            }
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
            {
                foreach (GameObject inner in Tree(child.gameObject))
                {
                    yield return inner;
                }
            }
        }

        // One frame: time, pending Starts, FixedUpdate (while time runs), Update, coroutines,
        // OnGUI, then the frame's presses are cleared.
        public static void Step(float seconds)
        {
            frame++;
            Time.Advance(seconds);
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.live && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start", null);
                }
            }
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate", null, true);
            }
            Broadcast("Update", null, true);
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (coroutines.Contains(co) && co.yieldFrame < frame && Time.time >= co.resumeAt)
                {
                    Advance(co);
                }
            }
            Broadcast("OnGUI", null, true);
            Input.EndFrame();
        }

        // Sends a message to every live behaviour, as the engine does with OnApplicationPause.
        public static void Broadcast(string message, object value, bool startedOnly = false)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.live && behaviour.enabled && (behaviour.started || !startedOnly))
                {
                    Call(behaviour, message, value);
                }
            }
        }

        // Ends every object, as closing the game does; time starts again and what was saved stays.
        public static void Unload()
        {
            foreach (GameObject root in roots.ToArray())
            {
                Object.Destroy(root);
            }
            coroutines.Clear();
            Resources.registry.Clear();
            Time.Reset();
            Input.EndFrame();
        }

        // Wakes the behaviours of a tree that has become active in the hierarchy and tells those of
        // one that has stopped being so.
        internal static void Refresh(GameObject go)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (go.activeInHierarchy && !behaviour.live && !behaviour.destroyed)
                {
                    if (!behaviour.awoken)
                    {
                        behaviour.awoken = true;
                        Call(behaviour, "Awake", null);
                        if (!go.activeInHierarchy)
                        {
                            continue;
                        }
                    }
                    behaviour.live = true;
                    Call(behaviour, "OnEnable", null);
                }
                else if (!go.activeInHierarchy && behaviour.live)
                {
                    behaviour.live = false;
                    Call(behaviour, "OnDisable", null);
                    coroutines.RemoveAll(co => co.owner == behaviour);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        // Calls a message by name, private too; the value goes to a method that takes one, and a
        // method returning IEnumerator runs as a coroutine of its behaviour.
        internal static object Call(MonoBehaviour behaviour, string name, object value)
        {
            MethodInfo method = Find(behaviour.GetType(), name);
            if (method == null)
            {
                return null;
            }
            try
            {
                object result = method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
                if (result is IEnumerator)
                {
                    return StartCoroutine(behaviour, (IEnumerator)result);
                }
                return result;
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        static MethodInfo Find(Type type, string name)
        {
            var key = (type, name);
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[key] = method;
            }
            return method;
        }

        // Runs at once up to the first yield; refused while the object is inactive.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { routine = routine, owner = owner };
            if (owner.gameObject.activeInHierarchy)
            {
                coroutines.Add(co);
                Advance(co);
            }
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(co);
                return;
            }
            var wait = co.routine.Current as WaitForSeconds;
            co.yieldFrame = frame;
            co.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
        }

        // A script's error is printed and the game goes on, as in the engine.
        static void Report(Exception e)
        {
            Console.WriteLine("Error: " + e.GetType().Name + ": " + e.Message);
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale = 1;
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedDeltaTime = 0.02f;

        internal static void Advance(float seconds)
        {
            realtimeSinceStartup += seconds;
            deltaTime = seconds * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = 0;
            deltaTime = 0;
            timeScale = 1;
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        static bool mouseDown;
        static bool mouseUp;
        static readonly HashSet<string> keysDown = new HashSet<string>();
        static readonly HashSet<string> keysUp = new HashSet<string>();

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKeyDown(string name) { return keysDown.Contains(name.ToLowerInvariant()); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }
        public static bool GetKeyUp(string name) { return keysUp.Contains(name.ToLowerInvariant()); }

        // The host's side: each press or release holds for the next frame only.
        public static void PressMouse(Vector3 position) { mousePosition = position; mouseDown = true; }
        public static void ReleaseMouse() { mouseUp = true; }
        public static void PressKey(string name) { keysDown.Add(name.ToLowerInvariant()); }
        public static void ReleaseKey(string name) { keysUp.Add(name.ToLowerInvariant()); }

        internal static void EndFrame()
        {
            mouseDown = false;
            mouseUp = false;
            keysDown.Clear();
            keysUp.Clear();
        }
    }
}
