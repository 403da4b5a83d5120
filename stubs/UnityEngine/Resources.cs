// Stand-in for Unity's UnityEngine.Resources: Resources/<path>.prefab|txt|png|wav beside the build; a prefab (JSON) loads as a template GameObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Texture2D : Object
    {
    }

    public static class Resources
    {
        private const BindingFlags MEMBERS = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();

        public static Object Load(string path)
        {
            if (sCache.TryGetValue(path, out var cached)) return cached;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            Object asset;
            if (File.Exists(file + ".prefab")) asset = LoadPrefab(file + ".prefab");
            else if (File.Exists(file + ".txt")) asset = new TextAsset { text = File.ReadAllText(file + ".txt") };
            else if (File.Exists(file + ".png")) asset = new Texture2D();
            else if (File.Exists(file + ".wav")) asset = new AudioClip { length = WavLength(file + ".wav") };
            else return null;
            // A prefab keeps the name from its JSON "name" key, not the file name Unity would give
            // it.
            if (!(asset is GameObject)) asset.name = Path.GetFileName(path);
            return sCache[path] = asset;
        }

        // data bytes / byte rate, from the RIFF chunks.
        private static float WavLength(string file)
        {
            var bytes = File.ReadAllBytes(file);
            int byteRate = 0;
            for (int i = 12; i + 8 <= bytes.Length;)
            {
                string id = Encoding.ASCII.GetString(bytes, i, 4);
                int size = BitConverter.ToInt32(bytes, i + 4);
                if (id == "fmt ") byteRate = BitConverter.ToInt32(bytes, i + 16);
                if (id == "data") return (float)size / byteRate;
                i += 8 + size + (size & 1);
            }
            return 0;
        }

        private static GameObject LoadPrefab(string file)
        {
            var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            using (var doc = JsonDocument.Parse(File.ReadAllText(file), options))
            {
                var fills = new List<(object, JsonElement)>();
                bool was = GameObject.sTemplate;
                GameObject.sTemplate = true;
                try
                {
                    var root = Build(doc.RootElement, null, fills);
                    // Fields are set once the whole tree exists, so refs can point anywhere in it.
                    foreach (var (target, json) in fills) Fill(target, json, root);
                    return root;
                }
                finally { GameObject.sTemplate = was; }
            }
        }

        private static GameObject Build(JsonElement e, Transform parent, List<(object, JsonElement)> fills)
        {
            var go = new GameObject(e.GetProperty("name").GetString());
            go.transform.SetParentRaw(parent);
            if (e.TryGetProperty("active", out var v)) go.mActiveSelf = v.GetBoolean();
            if (e.TryGetProperty("layer", out v)) go.layer = v.ValueKind == JsonValueKind.Number ? v.GetInt32() : LayerMask.NameToLayer(v.GetString());
            if (e.TryGetProperty("position", out v)) go.transform.localPosition = (Vector3)Value(v, typeof(Vector3), go);
            if (e.TryGetProperty("scale", out v)) go.transform.localScale = (Vector3)Value(v, typeof(Vector3), go);
            if (e.TryGetProperty("components", out v))
            {
                var listed = new List<Component>();
                foreach (var c in v.EnumerateArray())
                {
                    var type = FindType(c.GetProperty("type").GetString());
                    // A component already added by [RequireComponent] (or the Transform) is reused.
                    var comp = go.GetComponent(type);
                    if (comp is null || comp.GetType() != type || listed.Contains(comp)) comp = go.AddComponent(type);
                    listed.Add(comp);
                    fills.Add((comp, c));
                }
            }
            if (e.TryGetProperty("children", out v))
                foreach (var child in v.EnumerateArray()) Build(child, go.transform, fills);
            return go;
        }

        // Every key but "type" is a field or settable property (public or private) of the target.
        private static void Fill(object target, JsonElement json, GameObject root)
        {
            foreach (var p in json.EnumerateObject())
            {
                if (p.Name == "type") continue;
                for (var t = target.GetType(); ; t = t.BaseType)
                {
                    if (t == null) throw new MissingMemberException(target.GetType().Name, p.Name);
                    var field = t.GetField(p.Name, MEMBERS);
                    if (field != null) { field.SetValue(target, Value(p.Value, field.FieldType, root)); break; }
                    var property = t.GetProperty(p.Name, MEMBERS);
                    if (property != null && property.SetMethod != null) { property.SetValue(target, Value(p.Value, property.PropertyType, root)); break; }
                }
            }
        }

        private static object Value(JsonElement v, Type type, GameObject root)
        {
            switch (v.ValueKind)
            {
                case JsonValueKind.Null: return null;
                case JsonValueKind.True:
                case JsonValueKind.False: return v.GetBoolean();
                case JsonValueKind.String: return type.IsEnum ? Enum.Parse(type, v.GetString()) : v.GetString();
                case JsonValueKind.Number: return type.IsEnum ? Enum.ToObject(type, v.GetInt32()) : Convert.ChangeType(v.GetDouble(), type, CultureInfo.InvariantCulture);
                case JsonValueKind.Array: return ArrayValue(new List<JsonElement>(v.EnumerateArray()), type, root);
            }
            if (v.TryGetProperty("ref", out var path))
            {
                var t = root.transform.Find(path.GetString()) ?? throw new ArgumentException("Prefab " + root.name + ": no object at '" + path.GetString() + "'");
                if (type.IsAssignableFrom(typeof(GameObject))) return t.gameObject;
                return type == typeof(Transform) ? t : t.GetComponent(type);
            }
            var o = Activator.CreateInstance(type, true);
            Fill(o, v, root);
            return o;
        }

        private static object ArrayValue(List<JsonElement> items, Type type, GameObject root)
        {
            Func<int, float, float> f = (i, d) => i < items.Count ? items[i].GetSingle() : d;
            if (type == typeof(Vector2)) return new Vector2(f(0, 0), f(1, 0));
            if (type == typeof(Vector3)) return new Vector3(f(0, 0), f(1, 0), f(2, 0));
            if (type == typeof(Color)) return new Color(f(0, 0), f(1, 0), f(2, 0), f(3, 1));
            if (type.IsArray)
            {
                var array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(Value(items[i], type.GetElementType(), root), i);
                return array;
            }
            var list = (IList)Activator.CreateInstance(type);
            foreach (var item in items) list.Add(Value(item, type.GetGenericArguments()[0], root));
            return list;
        }

        // By class name across the loaded assemblies (the game's classes are in the global namespace).
        private static Type FindType(string name)
        {
            if (sTypes.TryGetValue(name, out var type)) return type;
            for (int pass = 0; pass < 2; pass++)
            {
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                    if ((type = a.GetType(name) ?? a.GetType("UnityEngine." + name)) != null) return sTypes[name] = type;
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                    foreach (var r in a.GetReferencedAssemblies())
                    {
                        try { Assembly.Load(r); } catch (Exception) { }
                    }
            }
            throw new TypeLoadException("No component class named " + name);
        }
    }
}
