// Stand-in for the Unity engine (not the engine): Resources reads the project's Resources folder
// (EngineHost.ResourcesPath). A file there, whatever its extension, loads as a TextAsset; art the
// folder lacks (texture, material, sound, clip, shader, ...) is a blank placeholder of the type
// asked; a prefab it lacks (prefabs are engine assets) is a blank placeholder object. AssetBundle
// reads the files beside its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] m_kBytes;
        string m_strText;

        public TextAsset() : this(new byte[0]) { }

        internal TextAsset(byte[] bytes)
        {
            m_kBytes = bytes ?? new byte[0];
        }

        public string text
        {
            get
            {
                if (m_strText == null) m_strText = DecodeText(m_kBytes);
                return m_strText;
            }
        }

        public byte[] bytes { get { return (byte[])m_kBytes.Clone(); } }

        public override string ToString() { return text; }

        // UTF-8 (a byte-order mark is dropped), or UTF-16 when the file says so.
        internal static string DecodeText(byte[] b)
        {
            if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) return Encoding.UTF8.GetString(b, 3, b.Length - 3);
            if (b.Length >= 2 && b[0] == 0xFF && b[1] == 0xFE) return Encoding.Unicode.GetString(b, 2, b.Length - 2);
            if (b.Length >= 2 && b[0] == 0xFE && b[1] == 0xFF) return Encoding.BigEndianUnicode.GetString(b, 2, b.Length - 2);
            return Encoding.UTF8.GetString(b);
        }
    }

    public sealed class Resources
    {
        static readonly Dictionary<string, Object> s_kCache = new Dictionary<string, Object>();

        internal static void ResetState() { s_kCache.Clear(); }

        // The file for an asset path in folder: <folder>/<path>.<any extension> (or the exact name).
        internal static string FindAssetFile(string folder, string path)
        {
            if (string.IsNullOrEmpty(folder) || string.IsNullOrEmpty(path)) return null;
            string full = Path.Combine(folder, path.Replace('\\', '/').TrimStart('/'));
            string dir = Path.GetDirectoryName(full);
            string name = Path.GetFileName(full);
            if (dir == null || !Directory.Exists(dir)) return null;
            string best = null;
            foreach (string f in Directory.GetFiles(dir))
            {
                string fileName = Path.GetFileName(f);
                if (fileName.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
                if (Path.GetFileNameWithoutExtension(fileName) == name || fileName == name)
                {
                    if (best == null || string.CompareOrdinal(f, best) < 0) best = f;
                }
            }
            return best;
        }

        // What the stand-in gives for an asset of systemTypeInstance at path, file being its file or null.
        internal static Object MakeAsset(string path, string file, Type systemTypeInstance)
        {
            string assetName = Path.GetFileName(path);
            bool wantsText = systemTypeInstance == typeof(Object) || typeof(TextAsset).IsAssignableFrom(systemTypeInstance);
            if (wantsText && file != null)
            {
                TextAsset asset = new TextAsset(File.ReadAllBytes(file));
                asset.name = assetName;
                return asset;
            }
            if ((systemTypeInstance == typeof(Object) && Path.GetExtension(assetName).Length == 0) || systemTypeInstance == typeof(GameObject))
            {
                // Prefabs are engine assets and are not here: a missing one is a blank object,
                // kept outside the scene as a prefab is; an instance of it is a blank object too.
                // (A name with an extension, like "x.lua", is a data file, never a prefab.)
                GameObject prefab = new GameObject(assetName);
                GameObject.s_kAll.Remove(prefab);
                return prefab;
            }
            if (systemTypeInstance == typeof(TextAsset)) return null;
            // A data file the folder lacks (a name with an extension) is missing: null, as the
            // engine answers for any asset it can't find.
            if (systemTypeInstance == typeof(Object) && Path.GetExtension(assetName).Length > 0) return null;
            if (typeof(Component).IsAssignableFrom(systemTypeInstance)) return null;
            if (systemTypeInstance.IsAbstract || !typeof(Object).IsAssignableFrom(systemTypeInstance)) return null;
            Object placeholder;
            if (systemTypeInstance == typeof(Shader)) placeholder = Shader.Find(assetName);
            else if (systemTypeInstance == typeof(Texture)) placeholder = new Texture2D(2, 2);
            else placeholder = (Object)Activator.CreateInstance(systemTypeInstance, true);
            placeholder.name = assetName;
            return placeholder;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            string key = systemTypeInstance.FullName + "|" + path;
            Object cached;
            if (s_kCache.TryGetValue(key, out cached) && cached != null) return cached;
            Object asset = MakeAsset(path, FindAssetFile(EngineHost.ResourcesPath, path), systemTypeInstance);
            if (asset != null) s_kCache[key] = asset;
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, Object> kv in s_kCache)
            {
                if ((object)kv.Value == (object)assetToUnload) keys.Add(kv.Key);
            }
            foreach (string k in keys) s_kCache.Remove(k);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }

    // A bundle is its file: its main asset is the file's content as a TextAsset, and a named
    // asset is the file of that name beside it.
    public sealed class AssetBundle : Object
    {
        string m_strPath;
        byte[] m_kBytes;
        Object m_kMainAsset;

        internal AssetBundle(string path, byte[] bytes)
        {
            m_strPath = path;
            m_kBytes = bytes;
            name = path != null ? Path.GetFileNameWithoutExtension(path) : "";
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (path == null || !File.Exists(path)) return null;
            return new AssetBundle(path, null);
        }

        public static AssetBundle CreateFromFile(string path) { return LoadFromFile(path); }

        internal static AssetBundle FromBytes(byte[] binary) { return binary == null ? null : new AssetBundle(null, binary); }

        public Object mainAsset
        {
            get
            {
                if (m_kMainAsset == null)
                {
                    byte[] bytes = m_kBytes ?? (m_strPath != null && File.Exists(m_strPath) ? File.ReadAllBytes(m_strPath) : new byte[0]);
                    TextAsset t = new TextAsset(bytes);
                    t.name = name;
                    m_kMainAsset = t;
                }
                return m_kMainAsset;
            }
        }

        string Folder { get { return m_strPath == null ? null : Path.GetDirectoryName(m_strPath); } }

        public bool Contains(string name) { return Resources.FindAssetFile(Folder, name) != null; }

        public Object Load(string name) { return Load(name, typeof(Object)); }

        public Object Load(string name, Type type)
        {
            return Resources.MakeAsset(name, Resources.FindAssetFile(Folder, name), type);
        }

        public T Load<T>(string name) where T : Object { return (T)Load(name, typeof(T)); }
        public Object LoadAsset(string name) { return Load(name, typeof(Object)); }
        public Object LoadAsset(string name, Type type) { return Load(name, type); }
        public T LoadAsset<T>(string name) where T : Object { return (T)Load(name, typeof(T)); }

        public void Unload(bool unloadAllLoadedObjects)
        {
            m_kMainAsset = null;
            m_bDestroyed = true;
        }
    }
}
