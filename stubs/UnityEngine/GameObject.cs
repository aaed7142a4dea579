// Stand-in for UnityEngine.GameObject (the Unity engine is not rebuilt): name, tag, layer, active state
// (SetActive runs OnEnable/OnDisable, and Awake on first activation), components, lookups over the live
// scene, SendMessage/BroadcastMessage by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        /// <summary>True for a root that stands for an asset (a registered prefab): not in the scene, no messages.</summary>
        internal bool isAsset;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            tag = "Untagged";
            transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
            Host.Register(this);
            foreach (Type t in componentTypes) AddComponent(t);
        }

        public Transform transform { get; private set; }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any string is kept here, unlike Unity, which throws for a tag that is not defined in the
        /// tag manager.
        /// </summary>
        public string tag { get; set; }

        /// <summary>
        /// Any int is kept here, unlike Unity, which accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.active) return false;
                return true;
            }
        }

        /// <summary>True while the object belongs to the running scene (not an asset, not destroyed).</summary>
        internal bool inScene { get { return !destroyed && !transform.root.gameObject.isAsset; } }

        /// <summary>
        /// Always a default Scene value here, unlike Unity, which gives the scene the object
        /// belongs to.
        /// </summary>
        public Scene scene { get { return new Scene(); } }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool wasLive = inScene && activeInHierarchy;
            active = value;
            bool isLive = inScene && activeInHierarchy;
            if (wasLive != isLive) Host.HierarchyActivationChanged(this, isLive);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType, true);
            AttachComponent(component);
            if (inScene && activeInHierarchy) Host.Awaken(component);
            return component;
        }

        internal void AttachComponent(Component component)
        {
            component.Attach(this);
            components.Add(component);
            foreach (RequireComponent rc in component.GetType().GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
        }

        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

        public Component[] GetComponents(Type type)
        {
            return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            return ComponentsInChildren(type, includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return ComponentsInChildren(type, includeInactive).ToArray();
        }

        /// <summary>The subtree's components, depth first; unless includeInactive, only those of objects active in the hierarchy.</summary>
        IEnumerable<Component> ComponentsInChildren(Type type, bool includeInactive)
        {
            return includeInactive || activeInHierarchy ? InSubtree(transform, type, includeInactive) : Enumerable.Empty<Component>();
        }

        // Descent goes on only into active objects, so an object's own flag says whether it is active in the hierarchy.
        static IEnumerable<Component> InSubtree(Transform t, Type type, bool includeInactive)
        {
            foreach (Component c in t.gameObject.GetComponents(type)) yield return c;
            foreach (Transform child in t.children)
                if (includeInactive || child.gameObject.active)
                    foreach (Component c in InSubtree(child, type, includeInactive)) yield return c;
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public Component GetComponentInParent(Type type) { return ComponentsInParent(type, false).FirstOrDefault(); }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            return GetComponentsInParent(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public Component[] GetComponentsInParent(Type type, bool includeInactive = false)
        {
            return ComponentsInParent(type, includeInactive).ToArray();
        }

        /// <summary>The components of this object and its parents, nearest first; unless includeInactive, only those of objects active in the hierarchy.</summary>
        IEnumerable<Component> ComponentsInParent(Type type, bool includeInactive)
        {
            // The parents of an object active in the hierarchy are active in it too.
            bool live = includeInactive;
            for (Transform t = transform; t != null; t = t.parent)
            {
                live = live || t.gameObject.activeInHierarchy;
                if (live)
                    foreach (Component c in t.gameObject.GetComponents(type)) yield return c;
            }
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToArray())
                received |= !c.destroyed && c is MonoBehaviour && Messages.Send(c, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }

        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            // The options argument is ignored here and nothing is logged when no object receives
            // the message, unlike Unity, which with RequireReceiver logs an error when no
            // component in the hierarchy has the method.
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.BroadcastMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in Host.SceneObjects().Where(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy))
                {
                    Transform found = root.transform.Find(parts[1]);
                    if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
                }
                return null;
            }
            return Host.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            return Host.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        internal override void OnEngineDestroy()
        {
            foreach (Transform child in transform.children.ToArray()) child.gameObject.OnEngineDestroy();
            if (destroyed) return;
            foreach (Component c in components.ToArray())
                if (!c.destroyed) c.DestroyComponent();
            destroyed = true;
            if (transform.parent != null) transform.parent.children.Remove(transform);
            Host.Unregister(this);
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
