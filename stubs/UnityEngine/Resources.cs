// Stand-in for UnityEngine.Resources and ScriptableObject: loads the project's Resources folder, copied beside the build.
// Files: .png a Sprite, .asset a JSON ScriptableObject with its class in "type", .prefab a JSON GameObject
// {"name", "components": [{"type", fields...}]}, .controller a RuntimeAnimatorController, .mixer an AudioMixer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Engine.CallAssetMessage(so, "Awake");
            Engine.CallAssetMessage(so, "OnEnable");
            return so;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>The folder that Resources reads: Resources beside the build.</summary>
        public static string RootFolder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            foreach (string file in Files(path, false))
            {
                Object o = LoadFile(file, systemTypeInstance);
                if (o != null) return o;
            }
            return null;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            return Files(path, true).Select(f => LoadFile(f, systemTypeInstance)).Where(o => o != null).ToArray();
        }

        static string Relative(string file)
        {
            string rel = Path.GetRelativePath(RootFolder, file).Replace('\\', '/');
            int dot = rel.LastIndexOf('.');
            return dot > rel.LastIndexOf('/') ? rel.Substring(0, dot) : rel;
        }

        // The files at the path, or under it when it is a folder (all when asked for a folder's contents).
        static IEnumerable<string> Files(string path, bool folderContents)
        {
            string root = RootFolder;
            if (!Directory.Exists(root)) return Enumerable.Empty<string>();
            path = (path ?? "").Trim('/');
            string folder = Path.Combine(root, path);
            var files = new List<string>();
            if (path.Length > 0)
                files.AddRange(Directory.GetFiles(Path.GetDirectoryName(folder) ?? root).Where(f => Relative(f) == path));
            if (folderContents && Directory.Exists(folder))
                files.AddRange(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
            return files.Where(f => !f.EndsWith(".meta")).OrderBy(f => NaturalKey(Relative(f)), StringComparer.Ordinal);
        }

        static string NaturalKey(string s) { return Regex.Replace(s, @"\d+", m => m.Value.PadLeft(10, '0')); }

        static Object LoadFile(string file, Type wanted)
        {
            if (!cache.TryGetValue(file, out Object o))
            {
                o = Read(file, Path.GetExtension(file).ToLowerInvariant());
                if (o == null) return null;
                o.name = Path.GetFileNameWithoutExtension(file);
                cache[file] = o;
            }
            return wanted.IsInstanceOfType(o) ? o : null;
        }

        static Object Read(string file, string ext)
        {
            switch (ext)
            {
                case ".png":
                    {
                        var texture = Texture2D.FromFile(file);
                        // Only this Sprite is cached for a PNG, so Load<Texture2D> of one gives
                        // null here, while in Unity it returns the imported texture.
                        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);
                    }
                case ".asset": return ReadScriptableObject(File.ReadAllText(file));
                case ".prefab": return ReadPrefab(File.ReadAllText(file));
                // Controllers and mixers come back empty and their files are never read, while
                // Unity loads what was saved in them.
                case ".controller": return new RuntimeAnimatorController();
                case ".mixer": return new Audio.AudioMixer();
                default: return null;
            }
        }

        internal static Type FindType(string name)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = assembly.GetType(name);
                if (t != null) return t;
            }
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t;
                try { t = assembly.GetTypes().FirstOrDefault(x => x.Name == name); }
                catch (System.Reflection.ReflectionTypeLoadException) { continue; }
                if (t != null) return t;
            }
            throw new InvalidOperationException("Unknown type in asset: " + name);
        }

        static Object ReadScriptableObject(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                Type type = FindType(doc.RootElement.GetProperty("type").GetString());
                ScriptableObject so = ScriptableObject.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(json, so);
                return so;
            }
        }

        static Object ReadPrefab(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                var go = new GameObject("", false) { isAsset = true };
                if (doc.RootElement.TryGetProperty("components", out JsonElement components))
                    foreach (JsonElement c in components.EnumerateArray())
                    {
                        Component component = go.AddComponent(FindType(c.GetProperty("type").GetString()));
                        JsonUtility.FromJsonOverwrite(c.GetRawText(), component);
                    }
                return go;
            }
        }

        internal static void ClearCache() { cache.Clear(); }
    }
}
