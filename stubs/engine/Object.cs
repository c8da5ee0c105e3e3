// Stand-in of Unity's engine (UnityEngine): objects, components and the transform hierarchy.
// Only the members that the game, the host example and its tests call are here; the frame loop
// and the lifecycle calls live in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null)) return !alive(b);
            if (ReferenceEquals(b, null)) return !alive(a);
            return false;
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return alive(o); }
        public override bool Equals(object o) { return o == null ? !alive(this) : ReferenceEquals(this, o); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        /// <summary>Takes effect at the end of the current frame.</summary>
        public static void Destroy(Object obj) { if (alive(obj)) Host.destroy_later(obj); }

        /// <summary>
        /// Does nothing in this stub; in Unity it keeps the object alive when a new scene is
        /// loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }

        /// <summary>Copies the original's whole hierarchy under parent; a component gives its copy's component.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Host.instantiate(original, parent);
        }

        /// <summary>The first live component of type T on an active object, in creation order.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component c in Host.components)
                if (c is T found && c.gameObject.activeInHierarchy) return found;
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active_self = true;
        Transform transform_;

        public GameObject() : this("New Game Object") { }

        /// <summary>typeof(RectTransform) among the components replaces the plain Transform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type transform_type = Array.Find(components, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            transform_ = (Transform)Activator.CreateInstance(transform_type, true);
            attach(transform_);
            Host.objects.Add(this);
            foreach (Type t in components)
                if (t != transform_type) AddComponent(t);
        }

        public Transform transform { get { return transform_; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active_self; } }
        public bool activeInHierarchy
        {
            get { return active_self && (transform_.parent == null || transform_.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active_self == value) return;
            bool was = activeInHierarchy;
            active_self = value;
            Host.active_changed(this, was);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            attach(c);
            Host.activate(c);
            return c;
        }

        internal void attach(Component c)
        {
            c.game_object = this;
            components.Add(c);
            Host.components.Add(c);
        }

        /// <summary>
        /// An active object by name, or by path "a/b/c" from a root object. Where several match, the
        /// newest wins (for a path: the last sibling of that name).
        /// </summary>
        public static GameObject Find(string name)
        {
            if (!name.Contains("/"))
            {
                for (int i = Host.objects.Count - 1; i >= 0; i--)
                    if (Host.objects[i].name == name && Host.objects[i].activeInHierarchy) return Host.objects[i];
                return null;
            }
            string[] parts = name.TrimStart('/').Split('/');
            Transform found = null;
            for (int i = Host.objects.Count - 1; i >= 0 && found == null; i--)
            {
                GameObject root = Host.objects[i];
                if (root.transform.parent == null && root.name == parts[0] && root.active_self) found = root.transform;
            }
            for (int p = 1; p < parts.Length && found != null; p++)
            {
                Transform next = null;
                for (int i = found.childCount - 1; i >= 0 && next == null; i--)
                {
                    Transform child = found.GetChild(i);
                    if (child.name == parts[p] && child.gameObject.active_self) next = child;
                }
                found = next;
            }
            return found == null ? null : found.gameObject;
        }
    }

    public class Component : Object
    {
        internal GameObject game_object;
        internal bool awoken, started, on_enabled;

        public GameObject gameObject { get { return game_object; } }
        public Transform transform { get { return game_object.transform; } }
        public override string name { get { return game_object.name; } set { game_object.name = value; } }
        public T GetComponent<T>() { return game_object.GetComponent<T>(); }

        internal virtual bool is_enabled { get { return true; } }
    }

    public class Behaviour : Component
    {
        internal bool enabled_ = true;

        /// <summary>Setting it calls OnDisable, or OnEnable when the object is active.</summary>
        public bool enabled
        {
            get { return enabled_; }
            set
            {
                if (enabled_ == value) return;
                enabled_ = value;
                if (value) Host.activate(this);
                else Host.disable(this);
            }
        }

        public bool isActiveAndEnabled { get { return enabled_ && gameObject.activeInHierarchy; } }

        internal override bool is_enabled { get { return enabled_; } }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield now, then once a frame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Host.start_coroutine(this, routine);
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        Transform parent_;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 euler;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parent_; } set { SetParent(value); } }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        /// <summary>The new child goes last; world_position_stays keeps its position (not rotation or scale).</summary>
        public void SetParent(Transform parent, bool world_position_stays)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            attach_to(parent);
            // Only the position is restored here; Unity's SetParent with worldPositionStays also
            // keeps world rotation and scale.
            if (world_position_stays) position = world;
            Host.active_changed(gameObject, was);
        }

        internal void attach_to(Transform parent)
        {
            if (parent_ != null) parent_.children.Remove(this);
            parent_ = parent;
            if (parent != null) parent.children.Add(this);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            // World position here is the local positions of the object and its parents added up.
            // Unity also applies each parent's rotation and scale, so results differ under rotated
            // or scaled parents.
            get { return parent_ == null ? localPosition : parent_.position + localPosition; }
            set { localPosition = parent_ == null ? value : value - parent_.position; }
        }

        /// <summary>Each angle is kept in 0..360.</summary>
        public Vector3 localEulerAngles
        {
            get { return euler; }
            set { euler = new Vector3(wrap(value.x), wrap(value.y), wrap(value.z)); }
        }

        static float wrap(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }

        /// <summary>
        /// Adds the angles to the stored Euler angles; Unity composes a rotation in local space,
        /// which gives different results when more than one axis turns.
        /// </summary>
        public void Rotate(Vector3 eulers) { localEulerAngles = euler + eulers; }
        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

        /// <summary>
        /// Subtracts the world position only; Unity's InverseTransformPoint also undoes rotation
        /// and scale.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 position) { return position - this.position; }

        internal virtual void copy_to(Transform copy)
        {
            copy.localPosition = localPosition;
            copy.localScale = localScale;
            copy.euler = euler;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>The local x and y.</summary>
        public Vector2 anchoredPosition
        {
            // Unity measures anchoredPosition from the anchors; this stub has no anchors and
            // returns the local x and y.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        internal override void copy_to(Transform copy)
        {
            base.copy_to(copy);
            ((RectTransform)copy).sizeDelta = sizeDelta;
        }
    }
}
