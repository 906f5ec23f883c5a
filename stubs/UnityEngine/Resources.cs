// Stand-in for UnityEngine.Resources and JsonUtility (Unity engine): assets come from a registry the host fills; missing art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Stand-in specific: makes an asset loadable under a path (prefabs are usually registered inactive).</summary>
        public static void Register(string path, Object asset) => assets[path] = asset;

        /// <summary>The registered asset, else a blank inactive GameObject named after the path (kept for later loads).</summary>
        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out var asset) && asset) return asset;
            var placeholder = new GameObject(path);
            placeholder.SetActive(false);
            return assets[path] = placeholder;
        }

        /// <summary>The registered asset if it is a T, else a blank T (kept for later loads), or null if no blank T can be made.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out var asset) && asset is T found && found) return found;
            if (typeof(T) == typeof(GameObject) || typeof(T) == typeof(Object)) return (T)Load(path);
            if (typeof(Component).IsAssignableFrom(typeof(T)) || typeof(T).IsAbstract || typeof(T).GetConstructor(Type.EmptyTypes) == null) return null;
            var blank = (T)Activator.CreateInstance(typeof(T));
            blank.name = path;
            return (T)(assets[path] = blank);
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options);
    }
}
