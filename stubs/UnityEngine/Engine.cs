// Stand-in for the game engine's runtime (UnityEngine): the frame loop, messages found by name,
// coroutines on scaled time, deferred destruction, copies, scene loads and the delivery of clicks,
// drags and drops. A host (the player, or a test) builds scenes, runs frames and hands on input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every object, behaviour and coroutine in shared lists that a host drives through
    /// Frame, Click, Drag and HoldKey. Script messages are found by name through reflection and
    /// cached per type and message. Every script call passes through Guard, which counts and prints
    /// exceptions.
    /// </summary>
    public static class Engine
    {
        public static TextWriter Out = Console.Out;
        public static int Errors;
        public static bool QuitRequested;
        public static int FrameCount;
        public static int ScenesLoaded;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>();
        internal static bool building;
        internal static double time;
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int pendingScene = -1;

        public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform.parent == null).ToList();

        public static void RegisterScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        internal static void RequestScene(int buildIndex) => pendingScene = buildIndex;

        /// <summary>Builds objects with their messages held back until all of them exist, as a scene load does.</summary>
        public static void Build(Action build)
        {
            int first = objects.Count;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (var go in objects.Skip(first).Where(o => o.transform.parent == null && o.active).ToList())
                HierarchyChanged(go, true);
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad and builds scene n anew.</summary>
        public static void LoadScene(int buildIndex)
        {
            foreach (var go in Roots.Where(o => !o.keepOnLoad)) DestroyNow(go);
            ScenesLoaded++;
            Out.WriteLine("scene " + buildIndex + " loaded");
            Build(scenes[buildIndex]);
        }

        /// <summary>One frame: Start for what is new, input, Update, coroutines, tweens, destroys, a requested scene load.</summary>
        public static void Frame(float seconds, Action input = null)
        {
            FrameCount++;
            time += seconds * Time.timeScale;
            foreach (var b in behaviours.ToArray())
                if (!b.started && b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            if (input != null) Guard(input);
            // Only Start and Update run each frame; FixedUpdate and LateUpdate are never sent,
            // unlike in Unity.
            foreach (var b in behaviours.ToArray())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (var c in coroutines.ToArray())
                if (!c.stopped && FrameCount >= c.resumeFrame && time >= c.resumeAt - 1e-6) Step(c);
            coroutines.RemoveAll(c => c.stopped);
            LeanTween.Update(seconds * Time.timeScale);
            while (pendingDestroy.Count > 0)
            {
                var batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
            heldKeys.Clear();
            pressedKeys.Clear();
            if (pendingScene >= 0)
            {
                int n = pendingScene;
                pendingScene = -1;
                LoadScene(n);
            }
        }

        /// <summary>Lets that much game time pass in frames of a thirtieth of a second.</summary>
        public static void Run(float seconds)
        {
            const float step = 1f / 30f;
            for (float left = seconds; left > 1e-4f && !QuitRequested; left -= step) Frame(Math.Min(step, left));
        }

        /// <summary>The newest active object of that name, or null.</summary>
        public static GameObject Find(string name) => objects.LastOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>A pointer click: to each enabled click handler and enabled Button of an active object whose Image takes rays.</summary>
        public static bool Click(GameObject target)
        {
            var image = target.GetComponent<UI.Image>();
            if (!target.activeInHierarchy || (image != null && !image.raycastTarget)) return false;
            var data = new EventSystems.PointerEventData { position = target.transform.position };
            Frame(0, () =>
            {
                // Only the clicked object's own components get the click, unlike Unity, which
                // hands it to the nearest object up the hierarchy that has a click handler.
                foreach (var c in target.components.ToArray())
                {
                    if (c is Behaviour b && b.enabled && c is EventSystems.IPointerClickHandler h) Guard(() => h.OnPointerClick(data));
                    if (c is UI.Button button && button.enabled) Guard(button.onClick.Invoke);
                }
            });
            return true;
        }

        /// <summary>Drags an object onto another and lets go there; enabled colliders on both make a trigger
        /// when the drag moved the dragged object there.</summary>
        public static void Drag(GameObject dragged, GameObject onto)
        {
            var data = new EventSystems.PointerEventData { position = onto.transform.position };
            Frame(0, () =>
            {
                var from = dragged.transform.position;
                // No OnBeginDrag is sent before OnDrag, unlike Unity's event system.
                foreach (var c in dragged.components.ToArray())
                    if (c is Behaviour b && b.enabled && c is EventSystems.IDragHandler h) Guard(() => h.OnDrag(data));
                var own = dragged.GetComponent<Collider2D>();
                var other = onto.GetComponent<Collider2D>();
                if (!dragged.transform.position.Equals(from) && own != null && own.enabled && other != null && other.enabled && onto.activeInHierarchy)
                    foreach (var c in onto.components.ToArray())
                        if (c is Behaviour b) Send(b, "OnTriggerEnter2D", own);
                foreach (var c in dragged.components.ToArray())
                    if (c is Behaviour b && b.enabled && c is EventSystems.IEndDragHandler h) Guard(() => h.OnEndDrag(data));
            });
        }

        /// <summary>Holds a key for the given frames; it is pressed on the first.</summary>
        public static void HoldKey(KeyCode key, int frames = 1)
        {
            Frame(0, () => { heldKeys.Add(key); pressedKeys.Add(key); });
            for (int i = 1; i < frames; i++) Frame(0, () => heldKeys.Add(key));
        }

        /// <summary>Forgets every object, saved value, tween and setting: a fresh start for a test.</summary>
        public static void Reset(int seed = 0)
        {
            foreach (var go in Roots) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            heldKeys.Clear();
            pressedKeys.Clear();
            LeanTween.Reset();
            PlayerPrefs.values.Clear();
            Input.SetTouches();
            ConsoliAds.Reset();
            Random.InitState(seed);
            time = 0;
            Time.timeScale = 1;
            pendingScene = -1;
            Errors = 0;
            FrameCount = 0;
            QuitRequested = false;
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is Behaviour b)
            {
                behaviours.Add(b);
                if (!building && c.gameObject.activeInHierarchy) Wake(b);
            }
        }

        internal static void HierarchyChanged(GameObject go, bool nowActive)
        {
            if (building) return;
            foreach (var c in go.components.ToArray())
                if (nowActive && c is Behaviour b && !b.destroyed) Wake(b);
            // Deactivation stops the object's coroutines but sends no OnDisable, and setting
            // enabled to false sends none either, unlike Unity, which sends OnDisable in both
            // cases.
            if (!nowActive)
                foreach (var c in coroutines)
                    if (c.owner.gameObject == go) c.stopped = true;
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.active) HierarchyChanged(child.gameObject, nowActive);
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void Send(Behaviour b, string message, object argument = null)
        {
            var type = b.GetType();
            if (!messages.TryGetValue((type, message), out var method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == (argument == null ? 0 : 1));
                messages[(type, message)] = method;
            }
            if (method != null) Guard(() => method.Invoke(b, argument == null ? null : new[] { argument }));
        }

        // An exception in a script is logged and the frame goes on, as in the engine.
        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
                Errors++;
                Out.WriteLine("error: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (!more)
            {
                c.stopped = true;
                return;
            }
            // Any yielded value other than WaitForSeconds, a nested IEnumerator included, only
            // waits one frame here; Unity runs a yielded IEnumerator to its end as a nested
            // coroutine.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? time + w.seconds : time;
            c.resumeFrame = FrameCount + 1;
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            var go = obj as GameObject;
            if (go == null)
            {
                var c = (Component)obj;
                c.gameObject.components.Remove(c);
                Forget(c);
                return;
            }
            foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (var c in go.components.ToArray()) Forget(c);
            go.transform.Detach();
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Forget(Component c)
        {
            if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
            c.destroyed = true;
            if (c is Behaviour dead) behaviours.Remove(dead);
            foreach (var co in coroutines)
                if (co.owner == c) co.stopped = true;
        }

        internal static GameObject Instantiate(GameObject original, Vector3 position)
        {
            bool wasBuilding = building;
            building = true;
            GameObject copy;
            try { copy = Copy(original, null); }
            finally { building = wasBuilding; }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            if (copy.active) HierarchyChanged(copy, true);
            return copy;
        }

        static GameObject Copy(GameObject source, Transform parent)
        {
            var go = new GameObject(source.name) { active = source.active };
            go.transform.SetParent(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.eulerAngles = source.transform.eulerAngles;
            foreach (var c in source.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    var copy = c.CloneFor(go);
                    go.components.Add(copy);
                    if (copy is Behaviour b) behaviours.Add(b);
                }
            foreach (var child in source.transform.children) Copy(child.gameObject, go.transform);
            return go;
        }
    }
}
