// Stand-in for the Unity engine (Resources): prefabs are JSON files under Resources/ beside the program, read once each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path)
        {
            if (!loaded.TryGetValue(path, out GameObject prefab))
            {
                string file = Path.Combine(Root, path + ".json");
                if (!File.Exists(file)) return null;
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                    prefab = Build(doc.RootElement, Path.GetFileName(path), null);
                prefab.prefabPath = path;
                loaded[path] = prefab;
            }
            return prefab;
        }

        public static T[] LoadAll<T>(string folder) where T : Object
        {
            string dir = Path.Combine(Root, folder);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*.json").OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load(folder + "/" + Path.GetFileNameWithoutExtension(f)) as T).Where(o => o != null).ToArray();
        }

        /// <summary>
        /// This does nothing in the stub and returns void, whereas Unity unloads unreferenced
        /// assets and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        static GameObject Build(JsonElement e, string defaultName, GameObject parent)
        {
            GameObject g = new GameObject(Text(e, "name") ?? defaultName, true);
            if (e.TryGetProperty("tag", out JsonElement tag)) g.tag = tag.GetString();
            if (e.TryGetProperty("active", out JsonElement active)) g.active = active.GetBoolean();
            if (parent != null)
            {
                g.transform.parentTransform = parent.transform;
                parent.transform.children.Add(g.transform);
                if (parent.transform is RectTransform) g.transform.BecomeRect();
            }
            if (e.TryGetProperty("position", out JsonElement p)) g.transform.localPosition = Vector(p);
            if (e.TryGetProperty("rotation", out JsonElement r)) g.transform.localRotation = Quaternion.Euler(Vector(r));
            if (e.TryGetProperty("scale", out JsonElement s)) g.transform.localScale = Vector(s);
            if (e.TryGetProperty("components", out JsonElement components))
                foreach (JsonElement c in components.EnumerateArray()) AddComponent(g, c);
            if (e.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement c in children.EnumerateArray()) Build(c, "GameObject", g);
            return g;
        }

        static void AddComponent(GameObject g, JsonElement e)
        {
            string typeName = e.GetProperty("type").GetString();
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetTypes().FirstOrDefault(t => t.Name == typeName && typeof(Component).IsAssignableFrom(t))).FirstOrDefault(t => t != null);
            if (type == null) throw new InvalidOperationException("Prefab " + g.name + ": no component type " + typeName);
            Component c = (Component)Activator.CreateInstance(type, true);
            g.Attach(c);
            foreach (JsonProperty prop in e.EnumerateObject())
            {
                if (prop.Name == "type") continue;
                if (prop.Name == "enabled") { ((Behaviour)c).isEnabled = prop.Value.GetBoolean(); continue; }
                if (c is UI.Button button && prop.Name == "onClick") { button.onClick.call = prop.Value.GetString(); continue; }
                FieldInfo f = type.GetField(prop.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                PropertyInfo pi = f == null ? type.GetProperty(prop.Name) : null;
                if (f == null && pi == null) throw new InvalidOperationException("Prefab " + g.name + ": " + typeName + " has no field " + prop.Name);
                object value = Value(prop.Value, f != null ? f.FieldType : pi.PropertyType);
                if (f != null) f.SetValue(c, value); else pi.SetValue(c, value);
            }
        }

        static object Value(JsonElement v, Type type)
        {
            if (type == typeof(GameObject)) return Load(v.GetString());
            if (type == typeof(Vector3)) return Vector(v);
            if (type == typeof(Sprite)) return new Sprite(v.GetString());
            if (type == typeof(Material)) return new Material(v.GetString());
            if (type == typeof(AudioClip)) return new AudioClip(v.GetString());
            if (type.IsEnum) return Enum.Parse(type, v.GetString());
            if (type == typeof(string)) return v.GetString();
            if (type == typeof(bool)) return v.GetBoolean();
            return Convert.ChangeType(v.GetDouble(), type);
        }

        static Vector3 Vector(JsonElement a)
        {
            float[] n = a.EnumerateArray().Select(x => (float)x.GetDouble()).ToArray();
            return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
        }

        static string Text(JsonElement e, string key) { return e.TryGetProperty(key, out JsonElement v) ? v.GetString() : null; }
    }
}
