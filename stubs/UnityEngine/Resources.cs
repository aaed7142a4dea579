// Stand-in for UnityEngine.Resources (the Unity engine is not rebuilt). Prefabs are engine content that is
// not written: a path gives what the host registered under it (Host.AddResource / Host.NewPrefab), else what
// Unity gives for a missing asset (null, or an empty array). Art asked for by type comes back as a blank
// placeholder named after its path.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly List<KeyValuePair<string, Object>> registered = new List<KeyValuePair<string, Object>>();
        static readonly Dictionary<(string, Type), Object> placeholders = new Dictionary<(string, Type), Object>();

        static readonly Type[] artTypes =
        {
            typeof(Material), typeof(Shader), typeof(Texture), typeof(Texture2D), typeof(Sprite), typeof(AudioClip), typeof(Font), typeof(Mesh)
        };

        internal static void Add(string path, Object asset) { registered.Add(new KeyValuePair<string, Object>(Normalize(path), asset)); }

        internal static void Clear()
        {
            registered.Clear();
            placeholders.Clear();
        }

        static string Normalize(string path) { return path.Trim('/'); }

        /// <summary>The asset itself when it is of the type, else a component of that type on a registered GameObject.</summary>
        static Object AsType(Object asset, Type type)
        {
            if (type.IsInstanceOfType(asset)) return asset;
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = Normalize(path);
            foreach (var entry in registered)
                if (entry.Key == key)
                {
                    Object found = AsType(entry.Value, systemTypeInstance);
                    if (found != null) return found;
                }
            Type art = artTypes.FirstOrDefault(t => systemTypeInstance.IsAssignableFrom(t) && systemTypeInstance != typeof(Object));
            if (art == null) return null;
            if (!placeholders.TryGetValue((key, art), out Object placeholder))
            {
                placeholder = (Object)Activator.CreateInstance(art, true);
                placeholder.name = key.Substring(key.LastIndexOf('/') + 1);
                placeholders[(key, art)] = placeholder;
            }
            return placeholder;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string folder = Normalize(path);
            return registered
                .Where(e => folder.Length == 0 || e.Key == folder || e.Key.StartsWith(folder + "/"))
                .OrderBy(e => e.Key, StringComparer.Ordinal)
                .Select(e => AsType(e.Value, systemTypeInstance))
                .Where(o => o != null)
                .ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}
