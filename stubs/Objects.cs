// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform. Not the engine: only what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o == null); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Only a GameObject can be cloned in this stub; Unity can also clone starting from a
        /// component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var copy = ((GameObject)(Object)original).Copy(null, map);
            foreach (var pair in map)
                if (pair.Value is Component c)
                    foreach (var f in Engine.Fields(c.GetType()))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
            return (T)(Object)copy;
        }

        /// <summary>
        /// Destruction here happens at once, and passing a component throws, unlike Unity, which
        /// destroys the component at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            ((GameObject)obj).DestroyTree();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? ((Component)target).gameObject;
            g.kept = true;
        }

        internal Object CloneFields() { return (Object)MemberwiseClone(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform in this stub, where Unity's constructor gives a
            // plain Transform.
            transform = new RectTransform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Turning an object on sends no OnEnable here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was && !activeInHierarchy) Deactivate();
        }

        void Deactivate()
        {
            foreach (var c in components.ToArray()) c.Deactivated();
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Deactivate();
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            if (activeInHierarchy) Deactivate();
            foreach (var child in transform.children.ToArray()) child.gameObject.DestroyTree();
            destroyed = true;
            foreach (var c in components) { c.destroyed = true; Engine.Forget(c); }
            transform.SetParent(null);
            Engine.objects.Remove(this);
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name);
            copy.active = active;
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            foreach (var c in components)
            {
                if (c is Transform) continue;
                var cc = (Component)c.CloneFields();
                if (cc is MonoBehaviour m) { m.awoken = false; m.started = false; }
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (var child in transform.children.ToArray()) child.gameObject.Copy(copy.transform, map);
            return copy;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (var c in components)
                if (c is T t) list.Add(t);
            foreach (var child in transform.children) child.gameObject.Collect(list, includeInactive);
        }

        public static GameObject Find(string name) { return Engine.Find(name, false); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        // Called when its object leaves the hierarchy's active part or is destroyed.
        internal virtual void Deactivated() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.Message(GetType(), methodName).Invoke(this, null));
        }
        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(c => c == routine); }
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(c => c.routine == routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(c => c.owner == this); }

        internal override void Deactivated()
        {
            if (awoken && enabled) Engine.Send(this, "OnDisable");
            StopAllCoroutines();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        /// <summary>
        /// The local position stays as it was, whereas Unity's SetParent keeps the world position
        /// by default.
        /// </summary>
        public void SetParent(Transform p)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal int frame;
        internal float until;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
