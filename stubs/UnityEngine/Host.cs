// Stand-in for the Unity engine's player loop (the Unity engine is not rebuilt). Host is not Unity's own
// surface: it is the small API with which the example and the tests drive the stand-in: reset the world,
// run frames or seconds, send application pause/focus/quit, and register objects under Resources paths
// (in place of prefabs, which are engine content).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> allObjects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static float fixedTimeAccumulator;

        const float initialFrameStep = 1f / 30f;

        /// <summary>Unscaled seconds that one frame lasts.</summary>
        public static float frameStep = initialFrameStep;

        /// <summary>Destroys every object without messages and resets time (and the frame step), Resources, input, the host's physics world, PlayerPrefs' cache and the engine's settings.</summary>
        public static void Reset()
        {
            foreach (GameObject go in allObjects.ToArray())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            allObjects.Clear();
            destroyQueue.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            Resources.Clear();
            Time.Reset();
            frameStep = initialFrameStep;
            Input.Reset();
            Physics2D.hostHit = null;
            PlayerPrefs.Reload();
            Application.quitRequested = false;
            AudioListener.pause = false;
            QualitySettings.SetQualityLevel(2);
            Shader.globalColors.Clear();
            Camera.main = null;
            Physics.HostWorld.Clear();
            fixedTimeAccumulator = 0f;
        }

        /// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, Invoke, LateUpdate, end of frame, Destroy.</summary>
        public static void Frame()
        {
            Time.Advance(frameStep);
            foreach (MonoBehaviour mb in LiveBehaviours())
                if (!mb.started && IsRunning(mb))
                {
                    mb.started = true;
                    if (Messages.Invoke(mb, "Start", null) is IEnumerator routine) Coroutines.Start(mb, routine, "Start");
                }
            fixedTimeAccumulator += Time.deltaTime;
            while (Time.fixedDeltaTime > 0f && fixedTimeAccumulator >= Time.fixedDeltaTime)
            {
                fixedTimeAccumulator -= Time.fixedDeltaTime;
                CallOnRunning("FixedUpdate");
            }
            CallOnRunning("Update");
            Coroutines.ResumeFrame();
            Invokes.Run();
            CallOnRunning("LateUpdate");
            Coroutines.ResumeEndOfFrame();
            foreach (var entry in destroyQueue.ToArray())
                if (entry.Value <= Time.time)
                {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.Key);
                }
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        /// <summary>Runs frames until the given unscaled seconds have passed.</summary>
        public static void RunSeconds(float seconds)
        {
            float end = Time.unscaledTime + seconds - frameStep * 0.5f;
            while (Time.unscaledTime < end) Frame();
        }

        /// <summary>
        /// Loads a scene as Unity does: every object the builder makes is in the scene before any of them
        /// gets Awake and OnEnable, which then run in the order the objects were made.
        /// </summary>
        public static void LoadScene(Action buildScene)
        {
            var before = new HashSet<GameObject>(allObjects);
            sceneLoading = true;
            try { buildScene(); }
            finally { sceneLoading = false; }
            var loaded = allObjects.Where(g => !before.Contains(g) && g.isAsset).ToList();
            foreach (GameObject go in loaded)
            {
                go.isAsset = false;
                foreach (Component c in go.components) Cloner.FillSerializedDefaults(c);
            }
            foreach (GameObject root in loaded)
                if (root.transform.parent == null && root.inScene && root.activeInHierarchy) HierarchyActivationChanged(root, true);
        }

        static bool sceneLoading;

        public static void Pause(bool paused) { SendToAll("OnApplicationPause", paused); }

        public static void Focus(bool focused) { SendToAll("OnApplicationFocus", focused); }

        public static void Quit() { SendToAll("OnApplicationQuit", null); }

        /// <summary>A GameObject that stands for a prefab: not in the scene, so its components get no messages.</summary>
        public static GameObject NewPrefab(string resourcePath)
        {
            var go = new GameObject(resourcePath.Substring(resourcePath.LastIndexOf('/') + 1));
            AddResource(resourcePath, go);
            return go;
        }

        /// <summary>Registers an object (a GameObject or a component's GameObject becomes an asset) under a Resources path.</summary>
        public static void AddResource(string resourcePath, Object asset)
        {
            if (asset is Component c) asset = c.gameObject;
            if (asset is GameObject go) go.transform.root.gameObject.isAsset = true;
            Resources.Add(resourcePath, asset);
        }

        static void SendToAll(string message, object value)
        {
            foreach (GameObject go in SceneObjects().ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour && !c.destroyed) Messages.Send(c, message, value);
        }

        static bool IsRunning(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.inScene && mb.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in allObjects)
                if (go.inScene && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static void CallOnRunning(string message)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
                if (mb.started && IsRunning(mb)) Messages.Call(mb, message);
        }

        internal static IEnumerable<GameObject> SceneObjects() { return allObjects.Where(g => g.inScene); }

        internal static void Register(GameObject go)
        {
            allObjects.Add(go);
            if (sceneLoading) go.isAsset = true;
        }

        internal static void Unregister(GameObject go) { allObjects.Remove(go); }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            obj.OnEngineDestroy();
        }

        /// <summary>Awake, then OnEnable, for a component whose GameObject is live.</summary>
        internal static void Awaken(Component component)
        {
            if (!component.awoken)
            {
                component.awoken = true;
                if (component is MonoBehaviour) Messages.Call(component, "Awake");
            }
            if (component is Behaviour b && b.enabled && !component.destroyed && component.gameObject.activeInHierarchy)
                component.SendEnabled(true);
        }

        /// <summary>Runs Awake/OnEnable or OnDisable down the subtree of an object that became live or stopped being live.</summary>
        internal static void HierarchyActivationChanged(GameObject go, bool live)
        {
            // The children as they stand before the components wake: one moved away by an Awake still wakes.
            Transform[] children = go.transform.children.ToArray();
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed) continue;
                if (live)
                {
                    if (c.gameObject.activeInHierarchy) Awaken(c);
                }
                else
                {
                    c.SendEnabled(false);
                    if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in children)
                if (!child.destroyed && child.gameObject.activeSelf) HierarchyActivationChanged(child.gameObject, live);
        }
    }
}
