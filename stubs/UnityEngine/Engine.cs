// Stand-in for Unity's player: the scene, the frame loop and the services the scripts call; Engine is the host part that plays Unity's role.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<(MonoBehaviour owner, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(Object obj, double time)> destroys = new List<(Object, double)>();
        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();
        internal static double now;
        internal static long frameCount;
        internal static bool loading;

        public static void LoadScene(int buildIndex, Action build)
        {
            Application.LoadLevel(buildIndex);
            loading = true;
            try { build(); }
            finally { loading = false; }
            Wake();
        }

        internal static void Wake()
        {
            foreach (GameObject go in scene.ToList())
                foreach (MonoBehaviour s in go.components.OfType<MonoBehaviour>().ToList())
                    if (!s.awoken && go.activeInHierarchy) s.Wake();
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            foreach (GameObject go in scene.ToList())
                foreach (MonoBehaviour s in go.components.OfType<MonoBehaviour>().ToList())
                    if (!s.destroyed && s.awoken && s.isActiveAndEnabled) yield return s;
        }

        public static void Frame()
        {
            frameCount++;
            keysUp = keysNext;
            keysNext = new HashSet<KeyCode>();
            // Each frame lasts a fixed 0.02 s times timeScale and FixedUpdate runs once per frame,
            // while Unity's frame time varies and it runs FixedUpdate as many times as fixed steps
            // fit.
            Time.deltaTime = 0.02f * Time.timeScale;
            now += Time.deltaTime;
            foreach (MonoBehaviour s in Running()) if (!s.started) { s.started = true; s.Call("Start"); }
            if (Time.timeScale > 0) foreach (MonoBehaviour s in Running()) if (s.started) s.Call("FixedUpdate");
            foreach (MonoBehaviour s in Running()) if (s.started) s.Call("Update");
            foreach (var invoke in invokes.ToList())
                if (invoke.time <= now + 1e-6 && invokes.Remove(invoke) && !invoke.owner.destroyed) invoke.owner.Call(invoke.method);
            foreach (Coroutine c in coroutines.ToList())
                if (c.ended || frameCount >= c.frame && now >= c.until - 1e-6) c.Step();
            foreach (GameObject go in scene.ToList())
                if (go.activeInHierarchy) foreach (Component c in go.components.ToList()) c.Tick();
            foreach (var d in destroys.ToList())
                if (d.time <= now + 1e-6 && destroys.Remove(d)) DestroyNow(d.obj);
            keysUp.Clear();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Frame();
        }

        public static void ReleaseKey(KeyCode key) { keysNext.Add(key); }

        public static void AddResource(string path, Object asset)
        {
            resources[path] = asset;
            if (asset is GameObject go) Leave(go);
        }

        public static void Reset()
        {
            foreach (GameObject go in scene.ToList()) if (go.transform.parent == null) DestroyNow(go);
            scene.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            resources.Clear();
            keysNext.Clear();
            Time.timeScale = 1;
            Application.loadedLevel = 0;
            Application.loadedLevelName = null;
        }

        static void Leave(GameObject go)
        {
            scene.Remove(go);
            foreach (Transform child in go.transform) Leave(child.gameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (Component c in go.components.Skip(1).ToList()) DestroyNow(c);
                go.transform.parent = null;
                go.transform.destroyed = true;
                scene.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour s && s.awoken)
                {
                    if (s.isActiveAndEnabled) s.Call("OnDisable");
                    s.Call("OnDestroy");
                }
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        /// <summary>
        /// Fixed at 0.02 here; in Unity it is the real time the last frame took.
        /// </summary>
        public static float unscaledDeltaTime { get { return 0.02f; } }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory for this run only, unlike Unity, which saves PlayerPrefs between
        /// sessions.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int value) ? value : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Application
    {
        public static int loadedLevel;
        public static string loadedLevelName;

        public static void LoadLevel(int index)
        {
            Debug.Log("LoadLevel " + index);
            loadedLevel = index;
            // The old root objects are destroyed at once and no scene is read in, while Unity
            // finishes the load in a later frame.
            Unload();
        }

        public static void LoadLevel(string name)
        {
            Debug.Log("LoadLevel " + name);
            loadedLevelName = name;
            Unload();
        }

        static void Unload()
        {
            foreach (GameObject go in Engine.scene.ToList()) if (go.transform.parent == null && !go.kept) Engine.DestroyNow(go);
        }

        /// <summary>
        /// Only logs here; Unity closes the player, and its OpenURL opens the address.
        /// </summary>
        public static void Quit() { Debug.Log("Quit"); }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Draws nothing here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) { return Engine.keysUp.Contains(key); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.resources.TryGetValue(path, out Object asset) ? asset : null; }
    }

    public static class QualitySettings
    {
        public static int pixelLightCount;
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get { return Application.loadedLevel; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { }
}
