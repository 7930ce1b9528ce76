// Stands in for UnityEngine.Resources and ScriptableObject. A ScriptableObject asset is the class of
// that name, filled from Resources/NAME.json beside the program; a GameObject is the prefab the
// host registered under that name (Runtime.RegisterPrefab).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
    public class ScriptableObject : Object { }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));

        /// <summary>
        /// Unity reads whatever asset is stored at the path. Here the path must be a registered
        /// prefab name or the bare class name of a concrete ScriptableObject, so a path with a
        /// folder in it gives null.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object found = null;
            if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)) && Runtime.prefabs.TryGetValue(path, out var prefab)) found = prefab;
            else if (!cache.TryGetValue(path, out found) && (found = LoadAsset(path)) != null) cache[path] = found;
            return found != null && systemTypeInstance.IsInstanceOfType(found) ? found : null;
        }

        static Object LoadAsset(string name)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types)
                .FirstOrDefault(t => t.Name == name && !t.IsAbstract && typeof(ScriptableObject).IsAssignableFrom(t));
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".json");
            if (type == null || !File.Exists(file)) return null;
            var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            using var doc = JsonDocument.Parse(File.ReadAllText(file), options);
            var asset = (ScriptableObject)New(type);
            asset.name = name;
            Fill(asset, doc.RootElement);
            return asset;
        }

        static IEnumerable<Type> Types(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        static object New(Type t) =>
            t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        static void Fill(object target, JsonElement json)
        {
            if (json.ValueKind != JsonValueKind.Object) return;
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = target.GetType(); t != null && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(all))
                    if (json.TryGetProperty(f.Name, out var v)) f.SetValue(target, Read(v, f.FieldType));
        }

        static object Read(JsonElement v, Type t)
        {
            if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.Number ? Enum.ToObject(t, v.GetInt64()) : Enum.Parse(t, v.GetString(), true);
            if (t == typeof(bool)) return v.ValueKind == JsonValueKind.Number ? v.GetDouble() != 0 : v.GetBoolean();
            if (t.IsPrimitive)
                return Convert.ChangeType(v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetDecimal(), t, CultureInfo.InvariantCulture);
            if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = v.EnumerateArray().Select(e => Read(e, et)).ToList();
                if (!t.IsArray)
                {
                    var list = (IList)Activator.CreateInstance(t);
                    foreach (var x in items) list.Add(x);
                    return list;
                }
                var arr = Array.CreateInstance(et, items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                return arr;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (v.ValueKind != JsonValueKind.String) return null;
                var n = v.GetString();
                // A reference to an asset is just its name as a string. Sprite, Material and
                // AudioClip fields get a new object of that name, and any other Object field gets
                // null.
                if (t.IsAssignableFrom(typeof(Sprite))) return new Sprite(n);
                if (t.IsAssignableFrom(typeof(Material))) return new Material(n);
                if (t.IsAssignableFrom(typeof(AudioClip))) return new AudioClip(n, 0f);
                return null;
            }
            var o = New(t);
            Fill(o, v);
            return o;
        }
    }
}
