// Host side of the Unity engine stand-in (not Unity's): it does what the Unity player does around
// the game's scripts - finishes loading a scene, runs frames (posted callbacks, Start, Update,
// coroutines, LateUpdate, end-of-frame destroys) and delivers a player's input. Only what the
// host example and its tests call is here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace UnityHost
{
    /// <summary>
    /// A value held in a component's field that Instantiate must copy rather than share, such as an
    /// event's listener list. CopyFor gets the copy's remap: it maps an object inside the copied
    /// hierarchy to its copy, rebinds a delegate whose target was copied, copies a List, and returns
    /// any other value unchanged.
    /// </summary>
    public interface ICopyable
    {
        object CopyFor(Func<object, object> remap);
    }

    /// <summary>A component that Host.Click can click; true when the click was taken.</summary>
    public interface IClickable
    {
        bool TryClick();
    }

    public static class Host
    {
        public const float FRAME_SECONDS = 1f / 30;

        /// <summary>Set by Application.Quit; Wait stops early.</summary>
        public static bool QuitRequested;
        /// <summary>Every URL that Application.OpenURL opened, oldest first.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        /// <summary>What android.os.Build answers: a plain, non-Amazon phone by default.</summary>
        public static string DeviceManufacturer = "Google";
        public static string DeviceModel = "Pixel 3";

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static List<Object> pending_destroys = new List<Object>();
        static List<Action> posts = new List<Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static bool building;
        static int frame_count;
        internal static int requests_in_flight;

        /// <summary>The number of WWW requests that have not answered yet.</summary>
        public static int RequestsInFlight { get { return requests_in_flight; } }

        /// <summary>Destroys every object at once (their OnDisable and OnDestroy run), forgets posts,
        /// coroutines and keys, restarts game time and reads PlayerPrefs from prefs_file.</summary>
        public static void Reset(string prefs_file)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) destroy_now(go);
            objects.Clear();
            components.Clear();
            pending_destroys.Clear();
            posts.Clear();
            coroutines.Clear();
            Input.pressed.Clear();
            Input.down.Clear();
            building = false;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            QuitRequested = false;
            OpenedUrls.Clear();
            PlayerPrefs.load(prefs_file);
        }

        /// <summary>Until FinishLoading, new components get no Awake or OnEnable.</summary>
        public static void BeginScene() { building = true; }

        /// <summary>Calls Awake, then OnEnable, on every component of every active object, in creation order.</summary>
        public static void FinishLoading()
        {
            building = false;
            foreach (Component c in components.ToArray()) activate(c);
        }

        /// <summary>Runs the action at the start of the next frame.</summary>
        public static void Post(Action action) { posts.Add(action); }

        /// <summary>One frame of 1/30 s of game time (times Time.timeScale).</summary>
        public static void Frame()
        {
            if (requests_in_flight > 0) Thread.Sleep(TimeSpan.FromSeconds(FRAME_SECONDS));
            frame_count++;
            Time.deltaTime = FRAME_SECONDS * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.down.UnionWith(Input.pressed);
            Input.pressed.Clear();

            List<Action> now = posts;
            posts = new List<Action>();
            foreach (Action action in now) run(action);

            Component[] snapshot = components.ToArray();
            foreach (Component c in snapshot)
            {
                if (c.destroyed || !c.awoken || c.started || !live(c)) continue;
                c.started = true;
                call(c, "Start");
            }
            foreach (Component c in snapshot)
                if (!c.destroyed && c.started && live(c)) call(c, "Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.last_frame == frame_count) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (co.ready) co.step(frame_count);
            }
            coroutines.RemoveAll(co => co.done);
            foreach (Component c in snapshot)
                if (!c.destroyed && c.started && live(c)) call(c, "LateUpdate");

            while (pending_destroys.Count > 0)
            {
                List<Object> list = pending_destroys;
                pending_destroys = new List<Object>();
                foreach (Object o in list) destroy_now(o);
            }
            Input.down.Clear();
        }

        /// <summary>Runs frames for that many seconds, paced to real time; stops early on quit.</summary>
        public static void Wait(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FRAME_SECONDS - 0.001);
            Stopwatch clock = Stopwatch.StartNew();
            for (int i = 1; i <= frames && !QuitRequested; i++)
            {
                Frame();
                TimeSpan ahead = TimeSpan.FromSeconds(i * FRAME_SECONDS) - clock.Elapsed;
                if (ahead > TimeSpan.Zero) Thread.Sleep(ahead);
            }
        }

        /// <summary>GetKeyDown(key) is true during the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.pressed.Add(key); }

        /// <summary>Clicks the active object at path: its Button when active, enabled and interactable,
        /// else a component that is IClickable.</summary>
        public static bool Click(string path)
        {
            GameObject go = GameObject.Find(path);
            if (go == null)
            {
                Console.WriteLine("CLICK " + path + ": no active object");
                return false;
            }
            Button button = go.GetComponent<Button>();
            if (button != null && button.isActiveAndEnabled && button.interactable)
            {
                run(button.onClick.Invoke);
                return true;
            }
            foreach (Component c in go.components.ToArray())
            {
                bool clicked = false;
                if (c is IClickable) run(() => clicked = ((IClickable)c).TryClick());
                if (clicked) return true;
            }
            Console.WriteLine("CLICK " + path + ": nothing to click");
            return false;
        }

        /// <summary>Sets the value of the Slider on the active object at path.</summary>
        public static bool Slide(string path, float value)
        {
            GameObject go = GameObject.Find(path);
            Slider slider = go == null ? null : go.GetComponent<Slider>();
            if (slider == null)
            {
                Console.WriteLine("SLIDE " + path + ": no active slider");
                return false;
            }
            slider.value = value;
            return true;
        }

        //--------------------------------------LIFECYCLE
        static bool live(Component c) { return c.is_enabled && c.gameObject.activeInHierarchy; }

        /// <summary>Awake (once) when its object is active, then OnEnable when it is enabled too.</summary>
        internal static void activate(Component c)
        {
            if (building || c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken)
            {
                c.awoken = true;
                call(c, "Awake");
            }
            if (!c.on_enabled && !c.destroyed && live(c))
            {
                c.on_enabled = true;
                call(c, "OnEnable");
            }
        }

        internal static void disable(Component c)
        {
            if (!c.on_enabled) return;
            c.on_enabled = false;
            call(c, "OnDisable");
        }

        /// <summary>After an object was activated, deactivated or moved: its subtree's callbacks.</summary>
        internal static void active_changed(GameObject go, bool was_active)
        {
            bool now = go.activeInHierarchy;
            if (now == was_active) return;
            foreach (Component c in subtree(go))
            {
                if (now) activate(c);
                else disable(c);
            }
        }

        static List<Component> subtree(GameObject go)
        {
            List<Component> list = new List<Component>(go.components);
            foreach (Transform child in go.transform.children.ToArray()) list.AddRange(subtree(child.gameObject));
            return list;
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a lifecycle method whatever its access; an exception is logged, as Unity does.</summary>
        static void call(Component c, string method)
        {
            MethodInfo m;
            if (!methods.TryGetValue((c.GetType(), method), out m))
            {
                for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(c.GetType(), method)] = m;
            }
            if (m == null) return;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { log_exception(e.InnerException); }
        }

        static void run(Action action)
        {
            try { action(); }
            catch (Exception e) { log_exception(e); }
        }

        internal static void log_exception(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        internal static Coroutine start_coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            coroutines.Add(co);
            co.step(frame_count);
            return co;
        }

        //--------------------------------------DESTROY
        internal static void destroy_later(Object o) { pending_destroys.Add(o); }

        /// <summary>OnDisable (when enabled on an active object) then OnDestroy on each component; children too.</summary>
        static void destroy_now(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                if (c is Transform) return;
                disable(c);
                if (c.awoken) call(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                components.Remove(c);
                return;
            }
            foreach (Component c in go.components.ToArray())
                if (!(c is Transform)) destroy_now(c);
            foreach (Transform child in go.transform.children.ToArray()) destroy_now(child.gameObject);
            go.transform.attach_to(null);
            go.transform.destroyed = true;
            components.Remove(go.transform);
            go.destroyed = true;
            objects.Remove(go);
        }

        //--------------------------------------INSTANTIATE
        /// <summary>
        /// Copies the hierarchy of original (a GameObject or a component's object) under parent: names,
        /// active flags, local transforms, and each component anew with its fields copied through remap.
        /// The copy's components get Awake and OnEnable at once (unless a scene is being built).
        /// </summary>
        internal static Object instantiate(Object original, Transform parent)
        {
            GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject copy = copy_tree(source, map, sources);
            copy.name = source.name + "(Clone)";
            copy.transform.attach_to(parent);

            Func<object, object> remap = null;
            remap = value => remap_value(value, map, remap);
            foreach (Component c in sources)
            {
                Component d = (Component)map[c];
                if (c is Behaviour) ((Behaviour)d).enabled_ = ((Behaviour)c).enabled_;
                for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(d, remap(f.GetValue(c)));
            }
            foreach (Component c in sources) activate((Component)map[c]);
            return (Object)map[original];
        }

        static GameObject copy_tree(GameObject source, Dictionary<object, object> map, List<Component> sources)
        {
            GameObject copy = new GameObject(source.name, source.transform.GetType());
            copy.active_self = source.active_self;
            source.transform.copy_to(copy.transform);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component d = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.attach(d);
                map[c] = d;
                sources.Add(c);
            }
            foreach (Transform child in source.transform.children)
                copy_tree(child.gameObject, map, sources).transform.attach_to(copy.transform);
            return copy;
        }

        static object remap_value(object value, Dictionary<object, object> map, Func<object, object> remap)
        {
            object mapped;
            if (value == null) return null;
            if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
            if (value is ICopyable) return ((ICopyable)value).CopyFor(remap);
            if (value is Delegate)
            {
                Delegate result = null;
                foreach (Delegate part in ((Delegate)value).GetInvocationList())
                {
                    Delegate bound = part.Target != null && map.TryGetValue(part.Target, out mapped)
                        ? Delegate.CreateDelegate(part.GetType(), mapped, part.Method) : part;
                    result = Delegate.Combine(result, bound);
                }
                return result;
            }
            if (value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value) list.Add(remap(item));
                return list;
            }
            return value;
        }
    }
}
