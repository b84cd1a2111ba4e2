// Stand-in for Unity's player loop and its static services (UnityEngine): scenes, frames, time,
// screen, input, application, debug log, random numbers and system info. Engine is what the
// player program drives; the rest are the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour target; public string method; public float due, repeat; }
        internal class Coroutine { public MonoBehaviour owner; public IEnumerator routine; public float resumeAt; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Action>> later = new List<KeyValuePair<float, Action>>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static bool building;
        // The behaviours on active objects, found anew after anything is activated.
        static List<MonoBehaviour> running;
        static int pendingScene = -1;

        public static int Scene { get; private set; } = -1;
        public static bool HasQuit { get; private set; }
        /// <summary>Where Debug messages go; nowhere unless the player sets it.</summary>
        public static TextWriter Log = TextWriter.Null;
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>Addresses opened and clips started since the player last took them.</summary>
        public static readonly List<string> OpenedUrls = new List<string>(), SoundsStarted = new List<string>();

        public static void RegisterScene(int index, Action build) { scenes[index] = build; }

        /// <summary>Destroys every object that is not kept on load, builds the scene whole, then wakes it.</summary>
        public static void LoadScene(int index)
        {
            foreach (GameObject go in objects.ToArray())
                if (!Root(go).keptOnLoad)
                    Destroy(go);
            building = true;
            try { scenes[index](); }
            finally { building = false; }
            Scene = index;
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    AwakeTree(go);
        }

        /// <summary>Ends the game in progress: every object is destroyed and the clock starts again.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                Destroy(go);
            invokes.Clear();
            coroutines.Clear();
            later.Clear();
            running = null;
            pendingScene = -1;
            Scene = -1;
            HasQuit = false;
            Time.timeScale = 1;
            Time.time = 0;
            Input.keyUp = Input.pendingKeyUp = null;
            GUI.Reset();
            OpenedUrls.Clear();
            SoundsStarted.Clear();
        }

        public static void Frame(float dt)
        {
            Time.realtimeSinceStartup += dt;
            // deltaTime is not capped, unlike Unity, which limits it by Time.maximumDeltaTime
            // after a long frame.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.keyUp = Input.pendingKeyUp;
            Input.pendingKeyUp = null;
            foreach (KeyValuePair<float, Action> a in later.ToArray())
                if (a.Key <= Time.realtimeSinceStartup && later.Remove(a))
                    a.Value();

            foreach (MonoBehaviour b in Running())
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    IEnumerator routine = b.Send("Start") as IEnumerator;
                    if (routine != null)
                        b.StartCoroutine(routine);
                }
            Call("Update");
            foreach (Invocation i in invokes.ToArray())
                if (i.due <= Time.time && invokes.Contains(i))
                {
                    if (i.repeat < 0) invokes.Remove(i);
                    else i.due += i.repeat;
                    if (i.target) i.target.Send(i.method);
                }
            // A coroutine whose object is inactive is kept and resumes once the object is active
            // again, unlike Unity, which ends an object's coroutines when it is deactivated.
            foreach (Coroutine c in coroutines.ToArray())
                if (c.resumeAt <= Time.time && coroutines.Contains(c) && c.owner.gameObject.activeInHierarchy)
                    Resume(c);
            Call("LateUpdate");
            GUI.BeginFrame();
            Call("OnGUI");
            GUI.EndFrame();
            Input.keyUp = null;

            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadScene(index);
            }
        }

        /// <summary>Sends OnApplicationPause, OnApplicationFocus or OnApplicationQuit to every component that has it.</summary>
        public static void SendToAll(string message, params object[] args)
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && go.activeInHierarchy)
                        b.Send(message, args);
        }

        internal static void Quit()
        {
            SendToAll("OnApplicationQuit");
            HasQuit = true;
        }

        internal static void LoadSceneAsync(int index) { pendingScene = index; }

        /// <summary>Runs the action in the first frame that begins the given seconds of game time from now.</summary>
        internal static void Later(float seconds, Action a) { later.Add(new KeyValuePair<float, Action>(Time.realtimeSinceStartup + seconds, a)); }

        internal static void AwakeTree(GameObject go)
        {
            running = null;
            if (building)
                return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.awoken && go.activeInHierarchy)
                {
                    b.awoken = true;
                    // Awake is followed by OnApplicationPause(false) but no OnEnable, unlike
                    // Unity, which calls OnEnable right after Awake on each enabled behaviour.
                    b.Send("Awake");
                    b.Send("OnApplicationPause", false);
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy)
                    AwakeTree(child.gameObject);
        }

        internal static List<Component> ActiveComponents(Type type)
        {
            List<Component> found = new List<Component>();
            foreach (GameObject go in objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c))
                            found.Add(c);
            return found;
        }

        internal static void Resume(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            // yield return null resumes on the next frame, whatever the time scale.
            c.resumeAt = wait == null ? float.MinValue : Time.time + wait.seconds;
        }

        static void Destroy(GameObject go)
        {
            // OnDisable is not sent before OnDestroy, unlike Unity, which calls it on each enabled
            // behaviour that is destroyed.
            foreach (Component c in go.components)
                if (c is MonoBehaviour b && b.awoken)
                    b.Send("OnDestroy");
            foreach (Component c in go.components)
                c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
            invokes.RemoveAll(i => i.target.gameObject == go);
            coroutines.RemoveAll(c => c.owner.gameObject == go);
        }

        static GameObject Root(GameObject go)
        {
            return go.transform.parent == null ? go : Root(go.transform.parent.gameObject);
        }

        static bool Runs(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Running()
        {
            if (running == null)
                running = ActiveComponents(typeof(MonoBehaviour)).ConvertAll(c => (MonoBehaviour)c);
            return running;
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour b in Running())
                if (Runs(b) && b.started)
                    b.Send(message);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
        /// <summary>Game time that has passed since the process began, whatever the time scale.</summary>
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum ScreenOrientation { LandscapeLeft, LandscapeRight, AutoRotation }
    public enum DeviceOrientation { Unknown, LandscapeLeft, LandscapeRight }
    public enum KeyCode { Escape }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes that the player may change, unlike Unity, where width and height report the
        /// real screen.
        /// </summary>
        public static int width = 1136, height = 640;
        public static ScreenOrientation orientation;
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
    }

    public static class Input
    {
        internal static KeyCode? keyUp, pendingKeyUp;

        /// <summary>
        /// Always Unknown, unlike Unity, which reports how the device is physically held.
        /// </summary>
        public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.Unknown; } }

        public static bool GetKeyUp(KeyCode key) { return keyUp == key; }

        /// <summary>The player tells of a key released; GetKeyUp sees it in the next frame.</summary>
        public static void ReleaseKey(KeyCode key) { pendingKeyUp = key; }
    }

    public static class Application
    {
        public static bool isEditor { get { return false; } }

        /// <summary>A setting of the player's: reachable unless set otherwise.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// No browser opens; the address is only recorded.
        /// </summary>
        public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); }

        public static void Quit() { Engine.Quit(); }

        /// <summary>Writes a blank PNG of the screen's size.</summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(filename, Png.Blank(Screen.width, Screen.height));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log.WriteLine(message); }
        public static void LogWarning(object message) { Engine.Log.WriteLine(message); }
        public static void LogError(object message) { Engine.Log.WriteLine("Error: " + message); }
    }

    public static class SystemInfo
    {
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// System.Random throws when min is greater than max, which Unity's Random.Range does not
        /// do.
        /// </summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// LoadSceneAsync here returns nothing, unlike Unity's, which returns an AsyncOperation to
    /// follow the load.
    /// </summary>
    public static class SceneManager
    {
        /// <summary>Builds the scene registered under the index once the current frame ends.</summary>
        public static void LoadSceneAsync(int sceneBuildIndex) { Engine.LoadSceneAsync(sceneBuildIndex); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform { }
}
