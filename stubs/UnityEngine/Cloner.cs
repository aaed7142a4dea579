// Stand-in for Unity's Instantiate (the Unity engine is not rebuilt): copies a GameObject tree with the
// serialized field values of its components (public or [SerializeField] fields of serializable types,
// every field of the stand-ins' own components), references to objects inside the tree pointing at
// their clones; the clones then get Awake and OnEnable as Unity gives them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Clones the source's tree; gives back the clone of original (the source or one of its components).</summary>
        public static Object CloneTree(GameObject source, Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = CreateNodes(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map, 0);
            root.isAsset = true;
            root.transform.SetParent(parent, false);
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            root.isAsset = false;
            if (root.inScene && root.activeInHierarchy) Host.HierarchyActivationChanged(root, true);
            return map[original];
        }

        static GameObject CreateNodes(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name);
            clone.isAsset = true;
            clone.tag = source.tag;
            clone.layer = source.layer;
            clone.SetActive(source.activeSelf);
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(clone);
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childClone = CreateNodes(child.gameObject, map);
                childClone.transform.SetParent(clone.transform, false);
                childClone.isAsset = false;
            }
            return clone;
        }

        /// <summary>A copy of an asset that is not a GameObject (a material, a controller...).</summary>
        public static Object CloneAsset(Object original)
        {
            Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
            copy.NewIdentity();
            for (Type t = original.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(copy, CloneValue(f.GetValue(original), null, 0, true));
            return copy;
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                if (t == typeof(Behaviour)) { ((Behaviour)to).enabled = ((Behaviour)from).enabled; continue; }
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && !IsSerialized(f)) continue;
                    object value = CloneValue(f.GetValue(from), map, depth, engine);
                    f.SetValue(to, value == null && !engine ? SerializedDefault(f.FieldType, depth) : value);
                }
            }
        }

        /// <summary>
        /// As Unity's deserialization leaves them: a scene object's serialized string, array, list or
        /// serializable class field that holds nothing reads back empty, not null.
        /// </summary>
        public static void FillSerializedDefaults(object target, int depth = 0)
        {
            for (Type t = target.GetType(); t != null && !IsEngineType(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (!f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType) && IsSerialized(f) && f.GetValue(target) == null)
                        f.SetValue(target, SerializedDefault(f.FieldType, depth));
        }

        static object SerializedDefault(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (typeof(Object).IsAssignableFrom(t) || depth > 7) return null;
            if (t.IsGenericType) return Activator.CreateInstance(t);
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            object value = Activator.CreateInstance(t, true);
            FillSerializedDefaults(value, depth + 1);
            return value;
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsNotSerialized) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Nested containers, such as an array or List of arrays or Lists, pass this test,
            // though Unity serializes no nested container.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (t.IsGenericType) return false;
            if (IsEngineType(t)) return true;
            return t.IsSerializable && !t.IsInterface && !t.IsAbstract && !typeof(IDictionary).IsAssignableFrom(t);
        }

        static object CloneValue(object value, Dictionary<Object, Object> map, int depth, bool engine)
        {
            if (value == null) return null;
            if (value is Object obj) return map != null && map.TryGetValue(obj, out Object clone) ? clone : obj;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || depth > 7) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map, depth + 1, engine), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) list.Add(CloneValue(item, map, depth + 1, engine));
                return list;
            }
            if (value is IDictionary dictionary && engine)
            {
                var copy = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in dictionary) copy[e.Key] = CloneValue(e.Value, map, depth + 1, engine);
                return copy;
            }
            // A struct is copied whole, so its non-serialized fields come along, and Object
            // references inside it are not pointed at the clones. Unity copies only a struct's
            // serialized fields and redirects its references into the tree.
            if (t.IsValueType || !(t.IsSerializable || IsEngineType(t)) || value is Delegate) return value;
            object result = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(value, result, map, depth + 1);
            return result;
        }
    }
}
