// Stands in for the Unity engine's objects and their life cycle: a plain stand-in, not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;
        public virtual string name { get; set; }

        /// <summary>False for null, and for what is destroyed with its GameObject.</summary>
        public static implicit operator bool (Object o) => o is not null && !(o is Component c && c.gameObject is not null ? c.gameObject : o).destroyed;

        public static T Instantiate<T> (T original) where T : Object {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = new GameObject (source.name + "(Clone)", false);
            Component result = null;
            foreach (Component c in source.components) {
                Component clone = (Component)c.MemberwiseClone ();
                clone.awoken = false;
                if (clone is Behaviour b) b.started = false;
                // The copy gets no children here, unlike Unity, whose Instantiate copies the whole
                // child hierarchy of the original.
                if (clone is Transform t) t.children = new List<Transform> ();
                copy.Attach (clone);
                if (c == (object)original) result = clone;
            }
            // The copy is always active and woken here, unlike Unity, where a clone of an inactive
            // original stays inactive.
            copy.active = true;
            Engine.Wake (copy);
            return original is GameObject ? (T)(Object)copy : (T)(Object)result;
        }
        public static void DontDestroyOnLoad (Object target) {
            (target as GameObject ?? (target as Component).gameObject).kept = true;
        }
        public static T FindObjectOfType<T> () where T : Object => FindObjectsOfType<T> ().FirstOrDefault ();
        public static T[] FindObjectsOfType<T> () where T : Object =>
            Engine.objects.Where (o => o.active).SelectMany (o => o.components).OfType<T> ().ToArray ();
    }

    public class GameObject : Object {
        internal List<Component> components = new List<Component> ();
        internal bool active = true, kept;
        public Transform transform;

        /// <summary>A Transform type among components becomes the transform (as a UI object's RectTransform).</summary>
        public GameObject (string name, params Type[] components) : this (name, true) {
            Type transformType = components.FirstOrDefault (t => typeof (Transform).IsAssignableFrom (t)) ?? typeof (Transform);
            AddComponent (transformType);
            foreach (Type type in components)
                if (type != transformType) AddComponent (type);
        }
        /// <summary>An object with no components yet, for Instantiate's copy.</summary>
        internal GameObject (string name, bool bare) {
            this.name = name;
            Engine.objects.Add (this);
        }
        public bool activeSelf => active;

        public static GameObject Find (string name) =>
            Engine.objects.FirstOrDefault (o => o.active && o.name == name);

        public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));
        public Component AddComponent (Type type) {
            // A class with no parameterless constructor (GroundController) is made without one.
            Component c = (Component)(type.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance (type, true) : RuntimeHelpers.GetUninitializedObject (type));
            Attach (c);
            if (active && !Engine.loading) Engine.Wake (c);
            return c;
        }
        internal void Attach (Component c) {
            c.gameObject = this;
            components.Add (c);
            if (c is Transform t) transform = t;
        }
        public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
        public T GetComponentInChildren<T> () => GetComponentsInChildren<T> ().FirstOrDefault ();
        /// <summary>The object first, then its children in order.</summary>
        public T[] GetComponentsInChildren<T> () =>
            components.OfType<T> ().Concat (transform.children.SelectMany (c => c.gameObject.GetComponentsInChildren<T> ())).ToArray ();

        /// <summary>
        /// Only this object's own flag changes here: children stay findable and keep updating under
        /// a deactivated parent, and no OnEnable or OnDisable runs, unlike Unity.
        /// </summary>
        public void SetActive (bool value) {
            active = value;
            if (value && !Engine.loading) Engine.Wake (this);
        }
    }

    public class Component : Object {
        internal bool awoken;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T> () => gameObject.GetComponent<T> ();
        public T GetComponentInChildren<T> () => gameObject.GetComponentInChildren<T> ();
        public T[] GetComponentsInChildren<T> () => gameObject.GetComponentsInChildren<T> ();
    }

    public class Behaviour : Component {
        /// <summary>
        /// Setting enabled here only flips the flag; Unity also calls OnEnable or OnDisable.
        /// </summary>
        internal bool started, disabled;
        /// <summary>Kept as its opposite, so that a component made without its constructor is enabled.</summary>
        public bool enabled { get => !disabled; set => disabled = !value; }
    }

    public class MonoBehaviour : Behaviour {
        public Coroutine StartCoroutine (IEnumerator routine) => Engine.Run (routine, this);
    }

    public class ScriptableObject : Object {
        public static T CreateInstance<T> () where T : ScriptableObject {
            T instance = (T)Activator.CreateInstance (typeof (T), true);
            // Only OnEnable runs here; Unity calls Awake first and then OnEnable.
            Engine.Call (instance, "OnEnable");
            return instance;
        }
    }

    public class Coroutine {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal int frame;
        internal Func<bool> wait;

        internal void Step () {
            while (routine.MoveNext ()) {
                frame = Engine.frame;
                object y = routine.Current;
                if (y is WaitForSeconds w) {
                    float until = Engine.time + w.seconds;
                    wait = () => Engine.time >= until;
                } else if (y is IEnumerator || y is Coroutine) {
                    Coroutine inner = y as Coroutine ?? Engine.Run ((IEnumerator)y, owner);
                    if (inner.done) continue;
                    wait = () => inner.done;
                } else wait = null;
                return;
            }
            done = true;
        }
    }

    public class WaitForSeconds {
        internal float seconds;
        public WaitForSeconds (float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// The host's side of the stand-in: Frame runs one frame, Reset empties the world.
    /// </summary>
    public static class Engine {
        /// <summary>The live objects: a destroyed one leaves this list at once.</summary>
        internal static List<GameObject> objects = new List<GameObject> ();
        static List<Coroutine> coroutines = new List<Coroutine> ();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
        internal static int frame;
        internal static float time;
        internal static bool loading, inFrame;
        internal static int pendingScene = -1;

        public static void Reset () {
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear ();
            coroutines.Clear ();
            pendingScene = -1;
            loading = inFrame = false;
        }

        /// <summary>Sets Time.deltaTime and runs one frame: Start, Update, then the coroutines.</summary>
        public static void Frame (float deltaTime) {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            frame++;
            inFrame = true;
            foreach (Behaviour b in Live ().OfType<Behaviour> ().ToList ()) {
                if (!Alive (b) || !b.enabled) continue;
                if (!b.started) {
                    b.started = true;
                    Call (b, "Start");
                }
                Call (b, "Update");
            }
            foreach (Coroutine c in coroutines.ToList ())
                if (!c.done && Alive (c.owner) && c.frame < frame && (c.wait == null || c.wait ()))
                    c.Step ();
            coroutines.RemoveAll (c => c.done || !Alive (c.owner));
            inFrame = false;
            if (pendingScene >= 0) {
                int scene = pendingScene;
                pendingScene = -1;
                SceneManagement.SceneManager.Load (scene);
            }
        }

        static bool Alive (Component c) => c && c.gameObject.active;
        static IEnumerable<Component> Live () => objects.Where (o => o.active).SelectMany (o => o.components).Where (c => c.awoken);

        internal static Coroutine Run (IEnumerator routine, MonoBehaviour owner) {
            Coroutine c = new Coroutine { routine = routine, owner = owner };
            coroutines.Add (c);
            c.Step ();
            return c;
        }

        internal static void Wake (GameObject o) {
            foreach (Component c in o.components.ToList ()) Wake (c);
        }
        internal static void Wake (Component c) {
            if (c.awoken || !c.gameObject.active) return;
            c.awoken = true;
            Call (c, "Awake");
        }

        internal static void Call (object target, string name) {
            Type type = target.GetType ();
            if (!methods.TryGetValue ((type, name), out MethodInfo method)) {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                methods[(type, name)] = method;
            }
            method?.Invoke (target, null);
        }

        /// <summary>Destroys what DontDestroyOnLoad does not keep, has the host build the scene, then wakes it.</summary>
        internal static void Load (Action build) {
            foreach (GameObject o in objects.Where (o => !o.kept)) o.destroyed = true;
            objects.RemoveAll (o => o.destroyed);
            loading = true;
            try { build (); } finally { loading = false; }
            foreach (GameObject o in objects.ToList ()) Wake (o);
        }
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager {
        /// <summary>The host's build order and the hook that puts a scene's objects in place.</summary>
        public static string[] buildOrder = new string[0];
        public static Action<Scene> sceneBuilder;
        static Scene active;

        public static Scene GetActiveScene () => active;
        public static void LoadScene (string name) => LoadScene (Array.IndexOf (buildOrder, name));
        public static void LoadScene (int buildIndex) {
            // Outside a frame the scene loads at once here, whereas Unity's LoadScene always
            // finishes loading in the next frame.
            if (Engine.inFrame) Engine.pendingScene = buildIndex;
            else Load (buildIndex);
        }
        internal static void Load (int buildIndex) {
            active = new Scene { buildIndex = buildIndex, name = buildOrder[buildIndex] };
            Engine.Load (() => sceneBuilder?.Invoke (active));
        }
    }
}
