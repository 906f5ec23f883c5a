// Stand-in specific: the host that runs frames (Unity's player loop), resets the scene and feeds input; not part of Unity's API.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using SA.Android.GMS.Common;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Frames stepped since the last Reset.</summary>
        public static int frameCount { get; private set; }

        /// <summary>The one scene's name.</summary>
        public static string sceneName = "Main";

        /// <summary>Exceptions thrown by game code the engine called (messages, coroutines, animation events); Unity logs them and goes on.</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();

        /// <summary>Runs one frame: Start, Update, trigger checks, coroutines, animators, LateUpdate.</summary>
        public static void Step(float seconds)
        {
            frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.unscaledTime += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            RunStarts();
            foreach (var b in Live<MonoBehaviour>())
                if (b.started && b.live) b.SendMessage("Update");
            CheckTriggers();
            foreach (var c in coroutines.ToArray())
                if (c.Ready && c.owner.gameObject.activeInHierarchy) c.Advance();
            foreach (var a in Live<Animator>())
                if (a.live) a.Advance(Time.deltaTime);
            foreach (var b in Live<MonoBehaviour>())
                if (b.started && b.live) b.SendMessage("LateUpdate");

            Input.keysDown.Clear();
            Input.mouseDown = Input.mouseUp = false;
        }

        /// <summary>Destroys every object (without messages) and restores time, input, resources, preferences and platform.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray())
            {
                foreach (var c in go.components) c.destroyed = true;
                go.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            touching.Clear();
            exceptions.Clear();
            frameCount = 0;
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = 0f;
            Time.timeScale = 1f;
            Input.keysDown.Clear();
            Input.mouseDown = Input.mouseUp = Input.mouseHeld = false;
            Input.mousePosition = Vector3.zero;
            Resources.assets.Clear();
            PlayerPrefs.path = null;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.openedUrls.Clear();
            Screen.width = 1080;
            Screen.height = 1920;
            AndroidJavaClass.staticCalls.Clear();
            AN_GoogleApiAvailability.status = ConnectionResult.SUCCESS;
            SA.Android.Vending.Billing.AN_Billing.products.Clear();
            SA.Android.Vending.Billing.AN_Billing.purchaseRequests.Clear();
            SA.Android.GMS.Auth.AN_GoogleSignIn.reportedProgress.Clear();
            LocalNotifications.NotificationCenter.scheduled.Clear();
            ElmeMex.Newsfeed.NewsfeedServer.messages.Clear();
        }

        /// <summary>Tells the scene's listeners that the scene has loaded, as Unity does after its objects woke.</summary>
        public static void SceneLoaded() => SceneManagement.SceneManager.Loaded();

        /// <summary>The app leaves: live behaviours get OnApplicationPause(true), then OnApplicationQuit, as Unity sends them.</summary>
        public static void Quit()
        {
            foreach (var b in Live<MonoBehaviour>())
                if (b.live) b.SendMessage("OnApplicationPause", true);
            foreach (var b in Live<MonoBehaviour>())
                if (b.live) b.SendMessage("OnApplicationQuit");
        }

        public static void PressKey(KeyCode key) => Input.keysDown.Add(key);

        public static void MouseDown(Vector3 position)
        {
            Input.mousePosition = position;
            Input.mouseDown = Input.mouseHeld = true;
        }

        public static void MouseMove(Vector3 position) => Input.mousePosition = position;

        public static void MouseUp(Vector3 position)
        {
            Input.mousePosition = position;
            Input.mouseHeld = false;
            Input.mouseUp = true;
        }

        /// <summary>A tap on a UI object: pending Starts run first (as before a frame's input), then its EventTrigger PointerDown entries, PointerUp entries, then Button.onClick. Inactive objects get nothing.</summary>
        public static void Click(GameObject button)
        {
            if (!button.activeInHierarchy) { Debug.Log("Click ignored: '" + button.name + "' is inactive"); return; }
            RunStarts();
            var data = new PointerEventData();
            var trigger = button.GetComponent<EventTrigger>();
            foreach (var type in new[] { EventTriggerType.PointerDown, EventTriggerType.PointerUp })
                if (trigger != null)
                    foreach (var entry in trigger.triggers.ToArray())
                        if (entry.eventID == type) entry.callback?.Invoke(data);
            var b = button.GetComponent<Button>();
            if (b != null && b.enabled) b.onClick.Invoke();
        }

        /// <summary>Sends Start to the live behaviours that have not had it yet.</summary>
        static void RunStarts()
        {
            foreach (var b in Live<MonoBehaviour>())
                if (!b.started && b.live) { b.started = true; b.SendMessage("Start"); }
        }

        /// <summary>Live behaviours of a type on active objects, in object creation order (a snapshot).</summary>
        static List<T> Live<T>() where T : Behaviour
        {
            var list = new List<T>();
            foreach (var go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is T b && b.live) list.Add(b);
            return list;
        }

        static void CheckTriggers()
        {
            var colliders = new List<Collider>();
            foreach (var go in objects.ToArray())
                if (go.activeInHierarchy) colliders.AddRange(go.components.OfType<Collider>());
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && a.bounds.Intersects(b.bounds)) now.Add((a, b));
                }
            foreach (var (a, b) in now)
            {
                if (touching.Contains((a, b))) continue;
                foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToArray()) if (a && b) m.SendMessage("OnTriggerEnter", b);
                foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToArray()) if (a && b) m.SendMessage("OnTriggerEnter", a);
            }
            touching = now;
        }

        /// <summary>Runs game code the way the engine does: an exception is printed and recorded, and the caller goes on.</summary>
        internal static bool Run(Action action, string context)
        {
            try { action(); return true; }
            catch (Exception e)
            {
                if (e is TargetInvocationException { InnerException: not null } wrapped) e = wrapped.InnerException;
                exceptions.Add(e);
                Console.WriteLine(context + ": " + e);
                return false;
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float smoothDeltaTime => deltaTime;
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { Space = 32, Escape = 27 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool mouseDown, mouseHeld, mouseUp;

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public enum RuntimePlatform { Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        /// <summary>Addresses passed to OpenURL, in order.</summary>
        public static readonly List<string> openedUrls = new List<string>();

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string version { get; set; } = "1.0";

        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }
    }
}
