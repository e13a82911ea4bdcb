// Stand-in for the Unity engine's player loop. Not a Unity API: the host program calls it to
// register and load scenes, step frames, draw the GUI and press keys. Messages are sent by
// reflection, private methods too, as Unity sends them; a script's exception is printed,
// counted in exceptionCount, and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        static List<Routine> routines = new List<Routine>();
        static List<Object> toDestroy = new List<Object>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static AsyncOperation pendingLoad;
        internal static string activeScene = "";
        internal static double clock;
        internal static string tappedGUIButton;
        internal static List<string> gui = new List<string>();
        static int building;

        public static int frameCount;
        public static int exceptionCount;
        public static List<string> log = new List<string>();

        public static IEnumerable<GameObject> Objects => objects.FindAll(go => !go.destroyed);
        public static IReadOnlyList<string> GUIItems => gui;

        public static void Print(string line)
        {
            log.Add(line);
            Console.WriteLine(line);
        }

        public static void Report(Exception exception)
        {
            exceptionCount++;
            Print(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace);
        }

        // Runs host code that calls into scripts (a button's onClick) as Unity's event system does.
        public static void Run(Action action)
        {
            try { action(); }
            catch (Exception exception) { Report(exception); }
        }

        public static void AddScene(string name, Action build) => scenes[name] = build;

        public static void PressKey(KeyCode key) => keysPressed.Add(key);

        public static void TapGUIButton(string text) => tappedGUIButton = text;

        // Takes an object built for a scene out of it, as a prefab asset: it gets no messages and
        // is not found, and Instantiate makes live copies of it.
        public static GameObject MakePrefab(GameObject prefab)
        {
            prefab.isAsset = true;
            Forget(prefab);
            return prefab;
        }

        static void Forget(GameObject go)
        {
            objects.Remove(go);
            components.RemoveAll(c => c.gameObject == go);
            foreach (Transform child in go.transform.children)
                Forget(child.gameObject);
        }

        // Replaces every object that DontDestroyOnLoad does not keep with the scene's objects;
        // Awake and OnEnable wait until the whole scene exists, then run in creation order.
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad)
                    DestroyNow(go);
            Purge();
            activeScene = name;
            int first = components.Count;
            building++;
            try { build(); }
            finally { building--; }
            foreach (Component c in components.GetRange(first, components.Count - first))
                Refresh(c);
        }

        public static void Step(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            keysDown = keysPressed;
            keysPressed = new HashSet<KeyCode>();
            foreach (Component c in components.ToArray())
                if (c.live && !c.started && c is MonoBehaviour)
                {
                    c.started = true;
                    Send(c, "Start");
                }
            SendToStarted("Update");
            foreach (Routine routine in routines.ToArray())
                if (!routine.finished && routine.Ready())
                    Advance(routine);
            SendToStarted("LateUpdate");
            Contacts();
            foreach (Object obj in toDestroy.ToArray())
                DestroyNow(obj);
            toDestroy.Clear();
            Purge();
            if (pendingLoad != null && pendingLoad.allowSceneActivation)
            {
                AsyncOperation operation = pendingLoad;
                pendingLoad = null;
                LoadScene(operation.sceneName);
                operation.isDone = true;
            }
            keysDown.Clear();
        }

        public static void DrawGUI()
        {
            gui.Clear();
            // OnGUI goes to each live script once per DrawGUI call, while Unity calls OnGUI
            // several times a frame, once for each GUI event such as layout and repaint.
            foreach (Component c in components.ToArray())
                if (c.live && c is MonoBehaviour)
                    Send(c, "OnGUI");
            tappedGUIButton = null;
        }

        static void SendToStarted(string message)
        {
            foreach (Component c in components.ToArray())
                if (c.live && c.started)
                    Send(c, message);
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            MethodInfo method = Method(c.GetType(), message, args.Length);
            if (method == null || c.destroyed)
                return;
            try
            {
                if (method.Invoke(c, args) is IEnumerator routine && c is MonoBehaviour owner)
                    StartCoroutine(owner, routine);
            }
            catch (TargetInvocationException exception)
            {
                Report(exception.InnerException);
            }
        }

        static MethodInfo Method(Type type, string name, int parameterCount)
        {
            if (methods.TryGetValue((type, name, parameterCount), out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameterCount)
                        found = m;
            return methods[(type, name, parameterCount)] = found;
        }

        internal static Component NewComponent(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = go;
            go.components.Add(c);
            components.Add(c);
            return c;
        }

        internal static void Refresh(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                Refresh(c);
            foreach (Transform child in go.transform.children.ToArray())
                Refresh(child.gameObject);
        }

        // Sends Awake once when the object is first active, then OnEnable or OnDisable when the
        // component's activity changes; an object going inactive stops its coroutines.
        internal static void Refresh(Component c)
        {
            if (building > 0 || c.destroyed || c.gameObject.isAsset)
                return;
            bool active = c.gameObject.activeInHierarchy;
            if (active && !c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
                active = c.gameObject.activeInHierarchy;
            }
            if (!active)
                StopRoutines(c);
            bool live = active && !c.destroyed && (!(c is Behaviour b) || b.enabled);
            if (live == c.live)
                return;
            c.live = live;
            Send(c, live ? "OnEnable" : "OnDisable");
        }

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            building++;
            try
            {
                copy = CopyTree(source, null, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component c && !(c is Transform))
                        CopyFields(c, (Component)pair.Value, map);
                if (position.HasValue)
                {
                    copy.transform.position = position.Value;
                    copy.transform.rotation = rotation.Value;
                }
            }
            finally { building--; }
            Refresh(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(parent == null ? source.name + "(Clone)" : source.name, source.transform.GetType()) { tag = source.tag };
            go.SetActive(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform rect)
                ((RectTransform)go.transform).anchoredPosition = rect.anchoredPosition;
            if (parent != null)
                go.transform.SetParent(parent, false);
            foreach (Component c in source.components)
                if (!(c is Transform))
                    map[c] = NewComponent(go, c.GetType());
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        // Copies every field the component's own classes declare; references into the copied
        // tree point at the copies, and arrays are copied.
        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field is copied here, private and unserialized ones too,
                    // while Unity's Instantiate copies only serialized fields and leaves other
                    // private fields at their initial values.
                    object value = field.GetValue(source);
                    if (value is Array array)
                    {
                        array = (Array)array.Clone();
                        for (int i = 0; i < array.Length; i++)
                            if (array.GetValue(i) is Object element && map.TryGetValue(element, out Object mapped))
                                array.SetValue(mapped, i);
                        value = array;
                    }
                    else if (value is Object obj && map.TryGetValue(obj, out Object mapped))
                        value = mapped;
                    field.SetValue(target, value);
                }
        }

        internal static void Destroy(Object obj)
        {
            if (obj && !toDestroy.Contains(obj))
                toDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                    DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray())
                    DestroyComponent(c);
                go.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
            }
            else
            {
                DestroyComponent((Component)obj);
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c.live)
            {
                c.live = false;
                Send(c, "OnDisable");
            }
            // The component is only marked destroyed after OnDisable; OnDestroy is never sent
            // here, while Unity sends OnDestroy to a script when it or its object is destroyed.
            c.destroyed = true;
            StopRoutines(c);
        }

        static void Purge()
        {
            objects.RemoveAll(go => go.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        internal static void RequestLoad(AsyncOperation operation) => pendingLoad = operation;

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator enumerator)
        {
            var routine = new Routine { owner = owner };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                routine.handle.done = true;
                return routine.handle;
            }
            routine.stack.Push(enumerator);
            routines.Add(routine);
            Advance(routine);
            return routine.handle;
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds game time scaled
        // by Time.timeScale, a yielded IEnumerator runs nested, and a Coroutine is waited for.
        static void Advance(Routine routine)
        {
            while (true)
            {
                IEnumerator top = routine.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception exception)
                {
                    Report(exception);
                    Finish(routine);
                    return;
                }
                if (routine.finished)
                    return;
                if (!more)
                {
                    routine.stack.Pop();
                    if (routine.stack.Count == 0)
                    {
                        Finish(routine);
                        return;
                    }
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    routine.stack.Push(nested);
                    continue;
                }
                routine.readyFrame = frameCount + 1;
                // Any other yielded value, WaitForEndOfFrame or WaitForFixedUpdate included, waits
                // until the next frame here. In Unity, WaitForEndOfFrame resumes later in the same
                // frame, after rendering.
                routine.readyTime = yielded is WaitForSeconds wait ? clock + wait.seconds : 0;
                routine.waitFor = yielded as Coroutine;
                return;
            }
        }

        static void StopRoutines(Component owner) => routines.FindAll(r => r.owner == owner).ForEach(Finish);

        static void Finish(Routine routine)
        {
            routine.finished = true;
            routine.handle.done = true;
            routines.Remove(routine);
        }

        sealed class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public readonly Coroutine handle = new Coroutine();
            public bool finished;
            public int readyFrame;
            public double readyTime;
            public Coroutine waitFor;

            public bool Ready() => frameCount >= readyFrame && clock + 1e-5 >= readyTime && (waitFor == null || waitFor.done);
        }

        // Colliders of active objects that begin to overlap: OnTriggerEnter when either is a
        // trigger, else OnCollisionEnter, to every script on both objects, once per contact.
        static void Contacts()
        {
            // Any two overlapping enabled boxes on different objects make contact here, with no
            // Rigidbody needed, while Unity sends collision and trigger messages only when at
            // least one of the two has a Rigidbody.
            List<BoxCollider> boxes = ActiveBoxes();
            var now = new HashSet<(Collider, Collider)>();
            var began = new List<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || !a.Overlaps(b))
                        continue;
                    (Collider, Collider) pair = a.id < b.id ? (a, b) : (b, a);
                    now.Add(pair);
                    if (!contacts.Contains(pair))
                        began.Add(pair);
                }
            contacts = now;
            // Only the Enter messages are sent here; Unity also sends OnCollisionStay,
            // OnCollisionExit, OnTriggerStay and OnTriggerExit.
            foreach ((Collider a, Collider b) in began)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                SendContact(a, b, trigger);
                SendContact(b, a, trigger);
            }
        }

        static void SendContact(Collider self, Collider other, bool trigger)
        {
            foreach (Component c in self.gameObject.components.ToArray())
                if (c is MonoBehaviour && self.gameObject.activeInHierarchy)
                    Send(c, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? other : (object)new Collision(other));
        }

        internal static List<BoxCollider> ActiveBoxes()
        {
            var boxes = new List<BoxCollider>();
            foreach (Component c in components)
                if (c is BoxCollider box && box.enabled && !box.destroyed && box.gameObject.activeInHierarchy)
                    boxes.Add(box);
            return boxes;
        }
    }
}
