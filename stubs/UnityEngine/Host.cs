// The engine's part of the stand-in: the scene registry, the frame call the host makes, the
// life-cycle and application messages, the contacts a physics engine would report, a request to
// close the app, and a way to clear the whole scene. Not a Unity type: only the host program and the
// tests call it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        static int loading;

        public static int frameCount { get; private set; }

        /// <summary>The scripts asked to close the app (Application.Quit): the host then closes it.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Every exception a message, coroutine, tween or callback threw, as Unity logs them.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Builds a scene: objects made in build get Awake/OnEnable only once all is built.</summary>
        public static void Load(Action build)
        {
            loading++;
            try { build(); }
            finally { loading--; }
            if (loading > 0) return;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && go.inScene) Sync(go);
            }
        }

        /// <summary>A root object outside the scene (a prefab or asset): cloned, never run.</summary>
        public static GameObject CreateAsset(string name) => new GameObject(name) { isAsset = true };

        /// <summary>The scene's root objects, in the order they were made.</summary>
        public static GameObject[] Roots() => objects.Where(go => go.transform.parent == null && go.inScene).ToArray();

        /// <summary>Holds a key for the next frame (Input.GetKeyDown on the first frame of a hold).</summary>
        public static void HoldKey(KeyCode key) => heldKeys.Add(key);

        /// <summary>One frame of that many seconds: Start, Update, coroutines, then tweens.</summary>
        public static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b is MonoBehaviour mb && mb.live && !mb.started)
                {
                    mb.started = true;
                    mb.Send("Start");
                }
            }
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.live && (b.started || !(b is MonoBehaviour))) b.EngineUpdate();
            }
            CoroutineRunner.Step();
            DG.Tweening.DOTween.Step(Time.deltaTime);
            lastKeys.Clear();
            lastKeys.UnionWith(heldKeys);
            heldKeys.Clear();
        }

        /// <summary>Sends a message to every live behaviour, as the engine does (OnApplicationQuit when the app closes).</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b is MonoBehaviour mb && mb.live) mb.Send(message, args);
            }
        }

        /// <summary>
        /// Object a touches object b, as the physics engine reports a contact: both get
        /// OnTriggerEnter with the other's collider. An inactive object, or one with no collider,
        /// takes no contact (false), nor does any while time stands still (Time.timeScale 0).
        /// </summary>
        public static bool Touch(GameObject a, GameObject b)
        {
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            if (ca == null || cb == null || !a.activeInHierarchy || !b.activeInHierarchy || Time.timeScale == 0) return false;
            foreach (MonoBehaviour mb in a.GetComponents<MonoBehaviour>()) mb.Send("OnTriggerEnter", cb);
            foreach (MonoBehaviour mb in b.GetComponents<MonoBehaviour>()) mb.Send("OnTriggerEnter", ca);
            return true;
        }

        /// <summary>Drops the whole scene, coroutines, tweens and engine settings: a fresh start.</summary>
        public static void ClearScene()
        {
            foreach (GameObject go in objects.ToArray())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            heldKeys.Clear();
            lastKeys.Clear();
            Exceptions.Clear();
            CoroutineRunner.Clear();
            DG.Tweening.DOTween.KillAll();
            Time.timeScale = 1;
            frameCount = 0;
            QuitRequested = false;
            RenderSettings.Reset();
            Application.systemLanguage = Application.deviceLanguage;
            SystemInfo.deviceModel = Environment.MachineName;
            Screen.width = 1080;
            Screen.height = 1920;
        }

        /// <summary>Runs engine-called code; an exception is logged and kept, not thrown.</summary>
        internal static object Call(Func<object> f)
        {
            try { return f(); }
            catch (Exception e)
            {
                Report(e);
                return null;
            }
        }

        /// <summary>Runs engine-called code, such as an input handler; an exception is logged and kept.</summary>
        public static void Call(Action a) => Call(() => { a(); return null; });

        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        /// <summary>Delivers Awake/OnEnable/OnDisable to every behaviour of the object and its children as their state asks.</summary>
        internal static void Sync(GameObject go)
        {
            if (loading > 0) return;
            foreach (Component c in go.components.ToArray()) Sync(c as Behaviour);
            foreach (Transform child in go.transform.children.ToArray()) Sync(child.gameObject);
        }

        internal static void Sync(Behaviour b)
        {
            if (b == null || loading > 0 || b.destroyed) return;
            GameObject go = b.gameObject;
            bool active = go.activeInHierarchy && go.inScene;
            if (active && !b.awoken)
            {
                b.awoken = true;
                b.OnAwake();
                if (b.destroyed) return;
                active = go.activeInHierarchy && go.inScene;
            }
            bool shouldLive = active && b.enabled;
            if (shouldLive && !b.live)
            {
                b.live = true;
                b.OnLive(true);
            }
            else if (!shouldLive && b.live)
            {
                b.live = false;
                b.OnLive(false);
            }
            if (!active && b is MonoBehaviour mb) CoroutineRunner.StopAll(mb);
        }

        /// <summary>A destroyed behaviour: OnDisable, OnDestroy, its coroutines end.</summary>
        internal static void Unload(Behaviour b)
        {
            if (b.live)
            {
                b.live = false;
                b.OnLive(false);
            }
            if (b is MonoBehaviour mb) CoroutineRunner.StopAll(mb);
            if (b.awoken) b.OnDestroyed();
            behaviours.Remove(b);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        /// <summary>The key is held this frame and was not the frame before.</summary>
        public static bool GetKeyDown(KeyCode key) => Host.heldKeys.Contains(key) && !Host.lastKeys.Contains(key);

        /// <summary>Button 0 is a tap on the screen: KeyCode.Mouse0 held this frame.</summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Host.heldKeys.Contains(KeyCode.Mouse0);
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Mouse0 = 323,
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }
}
