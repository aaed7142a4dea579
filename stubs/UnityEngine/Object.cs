// Stand-in for UnityEngine.Object (the Unity engine is not rebuilt): names, the "destroyed object == null"
// rule, Destroy at the end of the frame, DestroyImmediate at once, Instantiate (clones a GameObject tree
// with its serialized field values, references inside the tree pointing at the clones), FindObjectOfType(s).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextInstanceId = 1;
        int instanceId = nextInstanceId++;
        internal bool destroyed;
        string objectName = "";

        public virtual string name
        {
            // The name can still be read after the object is destroyed in this stub, unlike Unity,
            // which throws MissingReferenceException for it.
            get { return objectName; }
            set { objectName = value; }
        }

        internal void NewIdentity() { instanceId = nextInstanceId++; objectName = ""; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }

        public override int GetHashCode() { return instanceId; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Host.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            Host.DestroyNow(obj);
        }

        /// <summary>
        /// This stub has an empty body and marks nothing, while Unity keeps the target (a root
        /// GameObject, or a component's GameObject) alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>What destroying this object does beyond marking it (overridden by GameObject and Component).</summary>
        internal virtual void OnEngineDestroy() { destroyed = true; }

        public static T Instantiate<T>(T original) where T : Object { return (T)CloneObject(original, null, null, null); }

        public static Object Instantiate(Object original) { return CloneObject(original, null, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return CloneObject(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)CloneObject(original, position, rotation, null);
        }

        public static Object Instantiate(Object original, Transform parent) { return CloneObject(original, null, null, parent); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)CloneObject(original, null, null, parent); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return CloneObject(original, position, rotation, parent);
        }

        static Object CloneObject(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceObject = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceObject == null)
            {
                Object copy = Cloner.CloneAsset(original);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            return Cloner.CloneTree(sourceObject, original, parent, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Host.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c)) found.Add(c);
                }
            }
            return found.ToArray();
        }
    }
}
