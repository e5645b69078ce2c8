// Stand-in for the Unity engine's assets, Resources, AssetBundle and WWW (blank assets; local files only).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class Texture : Object
    {
        /// <summary>
        /// Textures here are 8 by 8 unless built with a size; Unity gives an imported texture its
        /// real dimensions.
        /// </summary>
        public int width { get; protected set; } = 8;
        public int height { get; protected set; } = 8;
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
            => new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" };
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Any name yields a shader here; Unity's Shader.Find returns null for a shader it can't
        /// find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Material(Shader shader) { this.shader = shader; }
    }

    // A clip lasts one second.
    public sealed class AudioClip : Object
    {
        /// <summary>
        /// Always one second here; Unity reports the clip's real duration.
        /// </summary>
        public float length => 1f;
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text => Encoding.UTF8.GetString(data);
        public override string ToString() => text;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] textExtensions = { ".txt", ".json", ".xml", ".bytes", ".csv", ".html", ".htm", ".yaml" };

        internal static void Reset() { lock (cache) cache.Clear(); AssetBundle.Reset(); }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        // A text file under Resources is a TextAsset (none there: null); anything else is blank, named after the last segment.
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            string file = TextFile(path);
            if (type == typeof(TextAsset) || type == typeof(Object) && file != null)
                return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = LastSegment(path) };
            // A missing non-text asset comes back as a cached blank here, where Unity's
            // Resources.Load returns null.
            string key = type.FullName + ":" + path;
            lock (cache)
            {
                if (cache.TryGetValue(key, out Object o) && o) return o;
                return cache[key] = LoadBlank(path, type);
            }
        }

        static Object LoadBlank(string path, Type type)
        {
            string name = LastSegment(path);
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = new GameObject(name, false) { isBlank = true, isAsset = true };
                if (type == typeof(Object) || type == typeof(GameObject)) return prefab;
                return prefab.GetComponent(type);
            }
            return BlankAsset(type, name);
        }

        // A blank asset of an asset type (Sprite, AudioClip, Material, ...), named as given.
        internal static Object BlankAsset(Type type, string name)
        {
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            Object o;
            if (type == typeof(Texture2D)) o = new Texture2D(8, 8);
            else if (type == typeof(Material)) o = new Material(Shader.Find("Standard"));
            else if (type == typeof(TextAsset)) o = new TextAsset(new byte[0]);
            else o = (Object)Engine.Create(type);
            o.name = name;
            return o;
        }

        static string LastSegment(string path)
        {
            int i = path.LastIndexOfAny(new[] { '/', '\\' });
            return i >= 0 ? path.Substring(i + 1) : path;
        }

        static string TextFile(string path)
        {
            string basePath = Path.Combine(Application.dataPath, "Resources", path);
            foreach (string ext in textExtensions)
                if (File.Exists(basePath + ext)) return basePath + ext;
            return null;
        }
    }

    public class AssetBundleManifest : Object
    {
        /// <summary>
        /// Always empty, unlike a real manifest listing a bundle's dependencies.
        /// </summary>
        public string[] GetAllDependencies(string assetBundleName) => new string[0];
    }

    // A bundle file that exists opens, once until its bundle is unloaded; its assets are blank.
    public class AssetBundle : Object
    {
        static readonly HashSet<string> loaded = new HashSet<string>();
        string file;

        internal static void Reset() { lock (loaded) loaded.Clear(); }

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) { Debug.LogError($"Unable to open archive file: {path}"); return null; }
            string full = Path.GetFullPath(path);
            lock (loaded)
                if (!loaded.Add(full)) { Debug.LogError($"The AssetBundle '{path}' can't be loaded because another AssetBundle with the same files is already loaded."); return null; }
            return new AssetBundle { name = Path.GetFileName(path), file = full };
        }
        public void Unload(bool unloadAllLoadedObjects) { lock (loaded) loaded.Remove(file); }
        /// <summary>
        /// Any non-null bytes give a bundle here; Unity returns null for data that isn't a valid
        /// bundle.
        /// </summary>
        public static AssetBundle LoadFromMemory(byte[] binary) => binary == null ? null : new AssetBundle();
        public Object LoadAsset(string name) => LoadAsset(name, typeof(GameObject));
        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;
        Object LoadAsset(string name, Type type)
            => name == "AssetBundleManifest" ? new AssetBundleManifest { name = name } : Resources.Load("AssetBundle:" + this.name + "/" + name, type);
    }

    // Reads a local file (a path or file://); any other URL finishes with an error and empty text.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        byte[] bytes = new byte[0];
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public string text => Encoding.UTF8.GetString(bytes);
        public Texture2D texture => new Texture2D(8, 8);
        public override bool keepWaiting => !isDone;

        /// <summary>
        /// The request completes inside the constructor here; Unity's WWW downloads in the
        /// background, and remote URLs can succeed.
        /// </summary>
        public WWW(string url)
        {
            string path = url ?? "";
            if (path.StartsWith("file://")) path = path.Substring(7);
            bool remote = path.Contains("://");
            if (!remote && File.Exists(path)) bytes = File.ReadAllBytes(path);
            else error = remote ? $"Cannot connect to destination host ({url})" : $"Couldn't open file {path}";
            isDone = true;
        }
        public void Dispose() { }
    }
}
