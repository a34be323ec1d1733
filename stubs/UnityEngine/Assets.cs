// Stand-ins for Unity's assets: Resources, TextAsset, Texture2D, AssetBundle and AssetBundleCreateRequest.
// Resources.Load reads files under a Resources folder of Application.dataPath; what has no file is a blank placeholder.
// The stand-in's bundle format is its own and plain (see AssetBundle.Pack).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset() { }
        byte[] bytes_;
        public TextAsset(string text) { this.text = text; }
        internal TextAsset(byte[] bytes) { bytes_ = bytes; text = Encoding.UTF8.GetString(bytes); }
        public string text { get; internal set; }
        public byte[] bytes { get { return bytes_ ?? Encoding.UTF8.GetBytes(text ?? ""); } }
    }

    public class Texture2D : Object
    {
        public int width, height;
        Color[] pixels_;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels_ = new Color[width * height]; }
        public Color[] GetPixels() { return (Color[])pixels_.Clone(); }
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    if (x + i >= 0 && x + i < width && y + j >= 0 && y + j < height) pixels_[(y + j) * width + x + i] = colors[j * blockWidth + i];
        }
        public void Apply(bool updateMipmaps) { }
        // Nothing is drawn in the stand-in, so there is no picture to encode.
        public byte[] EncodeToJPG() { return new byte[0]; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public static class Resources
    {
        static readonly string[] TextExtensions = { ".txt", ".bytes", ".json", ".xml", ".csv", ".html" };

        public static Object Load(string path) { return Load(path, null); }

        static Object Load(string path, Type type)
        {
            foreach (string root in Directory.Exists(Application.dataPath) ? Directory.GetDirectories(Application.dataPath, "Resources", SearchOption.AllDirectories) : new string[0])
                foreach (string ext in TextExtensions)
                {
                    string file = Path.Combine(root, path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                }
            return Blank(Path.GetFileName(path), type ?? typeof(GameObject));
        }

        // Editor-only in Unity: a path from the project folder ("Assets/...").
        public static Object LoadAssetAtPath(string assetPath, Type type)
        {
            string file = Path.Combine(Path.GetDirectoryName(Application.dataPath), assetPath);
            if (File.Exists(file) && typeof(TextAsset).IsAssignableFrom(type)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
            return Blank(Path.GetFileNameWithoutExtension(assetPath), type);
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

        // Missing art or prefab: a blank asset of the asked type, with the asked name.
        internal static Object Blank(string name, Type type)
        {
            if (type == typeof(GameObject) || type == typeof(Object)) { var go = new GameObject(name, true); Prefabs.ApplyView(go); return go; }
            if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name, true).AddComponent(type);
            Object o = typeof(Texture2D) == type ? new Texture2D(1, 1) : (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }

    public sealed class AssetBundle : Object
    {
        const string Magic = "STANDIN-BUNDLE";
        readonly List<Object> assets_ = new List<Object>();

        public Object mainAsset { get { return assets_.FirstOrDefault(); } }

        // A bundle of one text main asset (its bytes as they are).
        public static byte[] Pack(string mainText) { return Pack(Encoding.UTF8.GetBytes(mainText)); }
        public static byte[] Pack(byte[] mainBytes) { return Encoding.UTF8.GetBytes(Magic + " text\n").Concat(mainBytes).ToArray(); }
        // The bundle that a plain file of a project's bundle folder stands for: <name>.names lists blank art assets, any
        // other file is the text main asset.
        public static byte[] PackFile(string file)
        {
            string text = File.ReadAllText(file);
            return Path.GetExtension(file) == ".names" ? Pack(text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0)) : Pack(text);
        }
        // A bundle of blank art assets, one "name" or "name:Type" (a UnityEngine type, GameObject by default) each.
        public static byte[] Pack(IEnumerable<string> assetNames) { return Encoding.UTF8.GetBytes(Magic + " names\n" + string.Join("\n", assetNames)); }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            return new AssetBundleCreateRequest { assetBundle = Read(binary), isDone = true };
        }

        static AssetBundle Read(byte[] binary)
        {
            binary = binary ?? new byte[0];
            int eol = Array.IndexOf(binary, (byte)'\n');
            string head = Encoding.UTF8.GetString(binary, 0, eol < 0 ? binary.Length : eol);
            string body = eol < 0 ? "" : Encoding.UTF8.GetString(binary, eol + 1, binary.Length - eol - 1);
            if (head == Magic + " text") return new AssetBundle { assets_ = { new TextAsset(binary.Skip(eol + 1).ToArray()) { name = "main" } } };
            if (head != Magic + " names") { Debug.LogError("AssetBundle: not a bundle"); return null; }
            var bundle = new AssetBundle();
            foreach (string line in body.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                string[] parts = line.Split(':');
                Type type = parts.Length > 1 ? Type.GetType("UnityEngine." + parts[1]) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(parts[1])).FirstOrDefault(t => t != null) : typeof(GameObject);
                bundle.assets_.Add(Resources.Blank(parts[0], type ?? typeof(GameObject)));
            }
            return bundle;
        }

        public bool Contains(string name) { return assets_.Any(a => a.name == name); }
        public Object Load(string name) { return Load(name, typeof(Object)); }
        public Object Load(string name, Type type) { return assets_.FirstOrDefault(a => a.name == name && type.IsInstanceOfType(a)); }
        public Object[] LoadAll() { return assets_.ToArray(); }
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object a in assets_) a.destroyed_ = true;
            assets_.Clear();
        }
    }
}
