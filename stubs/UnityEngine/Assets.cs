// Stand-in for the Unity engine's assets: textures, materials, shaders, meshes, fonts, audio clips,
// text assets and Resources.Load (files under Resources.root; a missing asset is a blank one).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

    public partial class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode;
        public FilterMode filterMode;
        public int anisoLevel;
    }

    public partial class Texture2D : Texture
    {
        private Color[] pixels;
        /// <summary>The encoded image this texture was loaded from, if any.</summary>
        public byte[] data { get; private set; }
        public TextureFormat format { get; private set; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            base.width = width; base.height = height; this.format = format;
            pixels = new Color[Math.Max(0, width * height)];
        }
        public bool LoadImage(byte[] bytes)
        {
            data = bytes;
            // PNG keeps its size at bytes 16..23
            if (bytes != null && bytes.Length > 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
            {
                // The size is read from the header only, so the pixels stay blank, and bytes of
                // another format keep the old size; Unity decodes the image into the pixels and
                // resizes to it.
                width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
                height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
                pixels = new Color[Math.Max(0, width * height)];
            }
            // Any non-empty bytes give true here, where Unity gives false for data it cannot
            // decode.
            return bytes != null && bytes.Length > 0;
        }
        /// <summary>
        /// Gives the bytes last loaded, or none, so SetPixel changes never reach the result, unlike
        /// Unity, which encodes the current pixels.
        /// </summary>
        public byte[] EncodeToPNG() { return data ?? new byte[0]; }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public Color GetPixel(int x, int y) { return x >= 0 && y >= 0 && x < width && y < height ? pixels[y * width + x] : Color.clear; }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public void SetPixels(Color[] c) { pixels = (Color[])c.Clone(); }
        /// <summary>
        /// Empty here, where Unity uploads the pixels to the graphics card.
        /// </summary>
        public void Apply() { }
        public void Apply(bool mip) { }
        public bool Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; return true; }
        public void ReadPixels(Rect r, int x, int y) { }
        public void Compress(bool highQuality) { }
    }

    public sealed partial class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            Shader s;
            // Any name gives a shader, made on first request, where Unity gives null for a shader
            // it cannot find.
            if (!shaders.TryGetValue(name, out s)) { s = new Shader(); s.name = name; shaders[name] = s; }
            return s;
        }
    }

    public partial class Material : Object
    {
        private readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public int renderQueue;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = Vector2.one;
        public Material(Shader shader) { this.shader = shader; color = Color.white; }
        public Material(Material source)
        {
            shader = source.shader; renderQueue = source.renderQueue; name = source.name;
            mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
            foreach (KeyValuePair<string, object> kv in source.props) props[kv.Key] = kv.Value;
        }
        public Material(string contents) : this(Shader.Find(contents)) { }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetColor(string n, Color c) { props[n] = c; }
        public Color GetColor(string n) { object v; return props.TryGetValue(n, out v) && v is Color ? (Color)v : Color.white; }
        public void SetTexture(string n, Texture t) { props[n] = t; }
        public Texture GetTexture(string n) { object v; return props.TryGetValue(n, out v) ? v as Texture : null; }
        public void SetFloat(string n, float f) { props[n] = f; }
        public float GetFloat(string n) { object v; return props.TryGetValue(n, out v) && v is float ? (float)v : 0; }
        /// <summary>
        /// True only for properties set on this material (the colour always is, through the
        /// constructors), where Unity asks the shader.
        /// </summary>
        public bool HasProperty(string n) { return props.ContainsKey(n); }
        public bool SetPass(int pass) { return true; }
    }

    public sealed partial class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
        public Vector3[] normals = new Vector3[0];
        public Color[] colors = new Color[0];
        public int subMeshCount = 1;
        public Bounds bounds;
        public int vertexCount { get { return vertices.Length; } }
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            Bounds b = new Bounds(vertices[0], Vector3.zero);
            foreach (Vector3 v in vertices) b.Encapsulate(v);
            bounds = b;
        }
        /// <summary>
        /// The normals are all zero vectors here, where Unity computes them from the triangles.
        /// </summary>
        public void RecalculateNormals() { normals = new Vector3[vertices.Length]; }
        public void Optimize() { }
        public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true); }
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes)
        {
            List<Vector3> v = new List<Vector3>(); List<int> tr = new List<int>();
            foreach (CombineInstance ci in combine)
            {
                if (ci.mesh == null) continue;
                int off = v.Count;
                foreach (Vector3 p in ci.mesh.vertices) v.Add(ci.transform.MultiplyPoint(p));
                foreach (int i in ci.mesh.triangles) tr.Add(i + off);
            }
            vertices = v.ToArray(); triangles = tr.ToArray();
            subMeshCount = mergeSubMeshes ? 1 : combine.Length;
            RecalculateBounds();
        }
        /// <summary>Combines the meshes; with useMatrices false each mesh's vertices are taken as they are.</summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            if (useMatrices) { CombineMeshes(combine, mergeSubMeshes); return; }
            CombineInstance[] plain = new CombineInstance[combine.Length];
            for (int n = 0; n < combine.Length; n++)
            {
                plain[n] = combine[n];
                plain[n].transform = Matrix4x4.identity;
            }
            CombineMeshes(plain, mergeSubMeshes);
        }
    }

    public partial struct CombineInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    public sealed partial class Font : Object
    {
        public Material material;
        public Font() { }
        public Font(string name) { this.name = name; }
    }

    public sealed partial class AudioClip : Object
    {
        public float length = 1f;
        public int samples, channels = 1, frequency = 44100;
    }

    public partial class TextAsset : Object
    {
        private readonly byte[] content;
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(byte[] content) { this.content = content; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(content); } }
        public byte[] bytes { get { return content; } }
        public override string ToString() { return text; }
    }

    public static partial class Resources
    {
        /// <summary>The folder that stands for the game's Resources; files are found by path with any extension.</summary>
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();

        /// <summary>The prefab table: what a prefab holds beyond blank content (the game's scripts on it), by path.</summary>
        public static void RegisterPrefab(string path, Action<GameObject> fill) { prefabs[path] = fill; }

        public static Object Load(string path)
        {
            // without an asked type, a prefab folder gives a prefab and anything else a texture
            Type t = path.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 ? typeof(GameObject) : typeof(Texture2D);
            string file = FindFile(path);
            if (file != null && IsText(file)) t = typeof(TextAsset);
            return Load(path, t);
        }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        /// <summary>
        /// A missing file still gives a blank asset of the asked type, except a text asset, which
        /// gives null; Unity gives null for any asset it cannot find.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            Object o;
            if (loaded.TryGetValue(key, out o) && o) return o;
            string file = FindFile(path);
            byte[] bytes = file != null ? File.ReadAllBytes(file) : null;
            if (type == typeof(TextAsset))
            {
                if (bytes == null) return null;
                o = new TextAsset(bytes);
            }
            else if (type == typeof(GameObject) || type == typeof(Object))
            {
                GameObject prefab = new GameObject(Path.GetFileName(path), true);
                Action<GameObject> fill;
                if (prefabs.TryGetValue(path, out fill)) fill(prefab);
                o = prefab;
            }
            else if (typeof(Texture).IsAssignableFrom(type))
            {
                Texture2D tt = new Texture2D(2, 2);
                if (bytes != null) tt.LoadImage(bytes);
                o = tt;
            }
            else if (type == typeof(Material)) o = new Material(Shader.Find("Diffuse"));
            else if (typeof(Component).IsAssignableFrom(type)) o = new GameObject(Path.GetFileName(path), true).GetComponent(type);
            else o = (Object)Activator.CreateInstance(type, true);
            if (!(o is Component)) o.name = Path.GetFileName(path);
            loaded[key] = o;
            return o;
        }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
        public static void UnloadAsset(Object o) { }

        private static bool IsText(string f)
        {
            string e = Path.GetExtension(f).ToLowerInvariant();
            return e == ".xml" || e == ".txt" || e == ".json" || e == ".bytes" || e == ".csv";
        }
        private static string FindFile(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(root, path));
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*")) return f;
            return null;
        }
    }
}
