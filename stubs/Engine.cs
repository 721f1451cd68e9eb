// Plain stand-in for the Unity engine: the host's side (scenes by build index, the frame loop, clicks,
// pointer presses, keys, quit) and the run-time behaviour behind the other stand-in types: lifecycle
// messages, coroutines, SendMessage, Instantiate and Destroy, plain box triggers and visibility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30;

        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> destroyNow = new List<Object>();
        static readonly List<(Object target, float time)> destroyLater = new List<(Object, float)>();
        static HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static int? loadRequest;
        static int frameCount;

        public static bool QuitCalled { get; internal set; }

        public static int LoadedScene { get; private set; } = -1;

        // The loaded scene's objects, in the order they were made.
        public static IReadOnlyList<GameObject> SceneObjects => Objects;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait, waitFor;
            public bool timed;
            public int frame;
        }

        // The scene builders stand in for Unity's build settings.
        public static void RegisterScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        // A fresh start of the program: no scene; time, input and what lives only in memory back to their start.
        public static void Restart()
        {
            Unload();
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            QuitCalled = false;
            Social.Forget();
            loadRequest = null;
            keysNext.Clear();
        }

        public static void LoadScene(int buildIndex)
        {
            Unload();
            building = true;
            try
            {
                scenes[buildIndex]();
            }
            finally
            {
                building = false;
            }
            LoadedScene = buildIndex;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                Awake(script);
        }

        public static void Step(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
                Frame();
        }

        public static void Frame()
        {
            frameCount++;
            KeysDown.UnionWith(keysNext);
            keysNext.Clear();
            // Each frame moves time on by the fixed FrameTime times timeScale, unlike Unity, where
            // deltaTime is the real time the last frame took.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> scripts = components.OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts)
                if (!script.started && script.isActiveAndEnabled)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            // Trigger checks run once a frame, just before Update; this stub never calls
            // FixedUpdate, which Unity runs on its own fixed physics step.
            Physics();
            foreach (MonoBehaviour script in scripts)
                if (script.started && script.isActiveAndEnabled)
                    Call(script, "Update");
            RunRoutines();
            foreach (MonoBehaviour script in scripts)
                if (script.started && script.isActiveAndEnabled)
                    Call(script, "LateUpdate");
            Visibility();
            DestroyPending();
            KeysDown.Clear();
            if (loadRequest is int index)
            {
                loadRequest = null;
                LoadScene(index);
            }
        }

        // Clicks a Button or Toggle the way a tap would; false when it does not take the click.
        public static bool Click(GameObject target)
        {
            if (target == null || !target.activeInHierarchy)
                return false;
            Button button = target.GetComponent<Button>();
            if (button != null)
            {
                if (!button.enabled || !button.interactable)
                    return false;
                if (EventSystem.current != null)
                    EventSystem.current.currentSelectedGameObject = target;
                Guard(button.onClick.Invoke);
                return true;
            }
            Toggle toggle = target.GetComponent<Toggle>();
            if (toggle == null || !toggle.enabled || !toggle.interactable)
                return false;
            Guard(() => toggle.isOn = !toggle.isOn);
            return true;
        }

        public static void Press(GameObject target) => Pointer(target, trigger => trigger.pointerDown);

        public static void Release(GameObject target) => Pointer(target, trigger => trigger.pointerUp);

        static void Pointer(GameObject target, Func<EventTrigger, UnityEvent> pick)
        {
            EventTrigger trigger = target != null && target.activeInHierarchy ? target.GetComponent<EventTrigger>() : null;
            if (trigger != null)
                Guard(pick(trigger).Invoke);
        }

        // The key reads as pressed (Input.GetKeyDown) during the next frame.
        public static void PressKey(KeyCode key) => keysNext.Add(key);

        internal static void RequestLoad(int buildIndex) => loadRequest = buildIndex;

        internal static Camera MainCamera =>
            components.OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.tag == "MainCamera");

        internal static void Register(GameObject gameObject) => Objects.Add(gameObject);

        internal static Component AddComponent(GameObject gameObject, Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            Attach(gameObject, component);
            if (component is MonoBehaviour script)
                Awake(script);
            return component;
        }

        static void Attach(GameObject gameObject, Component component)
        {
            component.owner = gameObject;
            gameObject.components.Add(component);
            components.Add(component);
        }

        // Awake comes once, when the script's object is active, and after the whole scene is built.
        static void Awake(MonoBehaviour script)
        {
            if (building || script.awoken || script.destroyed || !script.owner.activeInHierarchy)
                return;
            script.awoken = true;
            // Only Awake is sent; this stub never sends OnEnable, which Unity sends right after
            // Awake and whenever a script or its object is turned on.
            Call(script, "Awake");
        }

        static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.SelectMany(child => Tree(child.gameObject)));

        static List<MonoBehaviour> Scripts(GameObject root) => Tree(root).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        // Runs a change of activity, enabling or parenting, then sends OnDisable to the scripts that it
        // turned off, stops their object's coroutines and wakes the scripts it turned on.
        internal static void Change(GameObject root, Action change)
        {
            List<MonoBehaviour> tree = Scripts(root);
            List<MonoBehaviour> wasOn = tree.Where(s => s.awoken && s.isActiveAndEnabled).ToList();
            change();
            foreach (MonoBehaviour script in wasOn)
                if (!script.isActiveAndEnabled)
                    Call(script, "OnDisable");
            routines.RemoveAll(r => r.owner.destroyed || !r.owner.owner.activeInHierarchy);
            foreach (MonoBehaviour script in tree)
                Awake(script);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var routine = new Routine { owner = owner, body = body };
            if (Advance(routine))
                routines.Add(routine);
            return new Coroutine();
        }

        static bool Advance(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                LogException(e);
                return false;
            }
            // Only WaitForSeconds makes a routine wait; any other yielded value, a nested
            // IEnumerator or Coroutine included, resumes it next frame, whereas Unity waits for a
            // nested routine to finish.
            var wait = routine.body.Current as WaitForSeconds;
            routine.timed = wait != null;
            routine.wait = routine.waitFor = wait?.seconds ?? 0;
            routine.frame = frameCount;
            return true;
        }

        // A wait counts down by each frame's scaled time from the frame after it began.
        static void RunRoutines()
        {
            foreach (Routine routine in routines.ToList())
            {
                if (!routines.Contains(routine) || routine.frame == frameCount)
                    continue;
                if (routine.timed)
                {
                    routine.wait -= Time.deltaTime;
                    if (routine.wait > routine.waitFor * 1e-4f)
                        continue;
                }
                if (!Advance(routine))
                    routines.Remove(routine);
            }
        }

        internal static void SendMessage(GameObject target, string methodName, object[] args)
        {
            if (Send(target, methodName, args) == 0)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        static int Send(GameObject target, string methodName, params object[] args)
        {
            int receivers = 0;
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
                if (Call(script, methodName, args))
                    receivers++;
            return receivers;
        }

        // Calls the named method of the script, public or not, if it has one; an exception is logged.
        static bool Call(MonoBehaviour script, string methodName, params object[] args)
        {
            MethodInfo method = Method(script.GetType(), methodName);
            if (method == null)
                return false;
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = parameters.Select((p, i) => args != null && i < args.Length ? args[i] :
                p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
            Guard(() => method.Invoke(script, values));
            return true;
        }

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            return methods[(type, name)] = found;
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        static void LogException(Exception e) =>
            Debug.LogError(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);

        // A moving Rigidbody2D, then a trigger message to both sides of each new overlap of two boxes.
        static void Physics()
        {
            foreach (Rigidbody2D body in components.OfType<Rigidbody2D>().Where(b => b.owner.activeInHierarchy).ToList())
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            List<Collider2D> colliders = components.OfType<Collider2D>().Where(c => c.isActiveAndEnabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D a, Collider2D b)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Unlike Unity, a trigger message here needs no Rigidbody2D on either side,
                    // and only OnTriggerEnter2D is ever sent, never the Exit or Stay messages.
                    if ((a.isTrigger || b.isTrigger) && Overlap(a, b) && now.Add((a, b)) && !overlaps.Contains((a, b)))
                        entered.Add((a, b));
                }
            overlaps = now;
            foreach ((Collider2D a, Collider2D b) in entered)
                if (a.isActiveAndEnabled && b.isActiveAndEnabled)
                {
                    Send(a.gameObject, "OnTriggerEnter2D", b);
                    Send(b.gameObject, "OnTriggerEnter2D", a);
                }
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            // Boxes are axis-aligned and centred on the transform's position; unlike a Unity box
            // collider, the object's rotation and scale play no part.
            return Math.Abs(pa.x - pb.x) < (a.size.x + b.size.x) / 2 && Math.Abs(pa.y - pb.y) < (a.size.y + b.size.y) / 2;
        }

        // A renderer that was in the main camera's view and has left it tells its object's scripts.
        static void Visibility()
        {
            Camera camera = MainCamera;
            if (camera == null)
                return;
            Vector3 eye = camera.transform.position;
            foreach (Renderer renderer in components.OfType<Renderer>().ToList())
            {
                Vector3 p = renderer.transform.position;
                // Visibility is the renderer's position against the main camera's orthographic
                // extent alone, where Unity goes by the renderer's bounds and every camera, the
                // editor's scene view included.
                bool visible = renderer.isActiveAndEnabled && Math.Abs(p.x - eye.x) <= camera.halfWidth && Math.Abs(p.y - eye.y) <= camera.orthographicSize;
                if (renderer.wasVisible && !visible && renderer.isActiveAndEnabled)
                    Send(renderer.gameObject, "OnBecameInvisible");
                renderer.wasVisible = visible;
            }
        }

        // Copies the object with its children and components; references inside the copied tree point to
        // the copies, arrays are copied, and Button and Toggle listeners are kept.
        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, copies);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies)
                if (pair.Key is Component component)
                    CopyFields(component, (Component)pair.Value, copies);
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;
            foreach (MonoBehaviour script in Scripts(copy))
                Awake(script);
            return (T)copies[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType());
                Attach(copy, clone);
                copies[component] = clone;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, copy.transform, copies);
            return copy;
        }

        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> copies)
        {
            // Every instance field not marked NonSerialized is copied, private ones too, while
            // Unity's Instantiate copies only serialized fields.
            for (Type t = source.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsDefined(typeof(NonSerializedAttribute), false))
                        field.SetValue(copy, Remap(field.GetValue(source), copies));
        }

        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            switch (value)
            {
                case Object original:
                    return copies.TryGetValue(original, out Object copy) ? copy : original;
                case Array array:
                    var arrayCopy = (Array)array.Clone();
                    for (int i = 0; i < arrayCopy.Length; i++)
                        arrayCopy.SetValue(Remap(arrayCopy.GetValue(i), copies), i);
                    return arrayCopy;
                case ICopied listeners:
                    return listeners.Copy();
                default:
                    // A List or any other reference that is not an Object, an array or listeners
                    // is shared by original and copy, whereas Unity gives a clone its own
                    // serialized lists.
                    return value;
            }
        }

        internal static void Destroy(Object target, float time)
        {
            if (time > 0)
                destroyLater.Add((target, time));
            else
                destroyNow.Add(target);
        }

        static void DestroyPending()
        {
            for (int i = destroyLater.Count - 1; i >= 0; i--)
            {
                Object target = destroyLater[i].target;
                float left = destroyLater[i].time - Time.deltaTime;
                destroyLater[i] = (target, left);
                if (left <= 0)
                {
                    destroyNow.Add(target);
                    destroyLater.RemoveAt(i);
                }
            }
            List<Object> targets = destroyNow.ToList();
            destroyNow.Clear();
            foreach (Object target in targets)
                if (target is GameObject gameObject && !gameObject.destroyed)
                {
                    List<GameObject> tree = Tree(gameObject).ToList();
                    // Scripts get OnDisable here but never OnDestroy, which Unity sends when an
                    // object, a component or a whole scene goes away.
                    Change(gameObject, () => tree.ForEach(o => o.destroyed = true));
                    gameObject.transform.parent?.children.Remove(gameObject.transform);
                    foreach (GameObject o in tree)
                        Drop(o);
                }
                else if (target is Component component && !component.destroyed)
                {
                    Change(component.owner, () => component.destroyed = true);
                    component.owner.components.Remove(component);
                    components.Remove(component);
                }
        }

        static void Drop(GameObject gameObject)
        {
            Objects.Remove(gameObject);
            foreach (Component component in gameObject.components)
            {
                component.destroyed = true;
                components.Remove(component);
            }
        }

        // The old scene's scripts are turned off and its objects dropped; static fields keep their values.
        static void Unload()
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().Where(s => s.awoken && s.isActiveAndEnabled).ToList())
                Call(script, "OnDisable");
            foreach (GameObject gameObject in Objects)
                gameObject.destroyed = true;
            foreach (Component component in components)
                component.destroyed = true;
            Objects.Clear();
            components.Clear();
            routines.Clear();
            destroyNow.Clear();
            destroyLater.Clear();
            overlaps.Clear();
            EventSystem.current = null;
        }
    }
}
