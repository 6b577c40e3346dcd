// Stand-in for UnityEngine's rendering types: nothing is drawn. Renderers, sprites, textures, materials (which keep the
// properties and keywords set on them), shaders, cameras (an orthographic projection), lights and text meshes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGBAFloat = 20 }
    public enum SpritePackingMode { Tight, Rectangle }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Texture : Object
    {
        internal int w, h;
        public virtual int width { get { return w; } set { w = value; } }
        public virtual int height { get { return h; } set { h = value; } }
        public int mipmapCount { get { return 1; } }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public TextureFormat format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        /// <summary>
        /// mipChain is ignored and mipmapCount is always 1 here, while Unity gives a texture made
        /// with a mip chain more than one level.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            w = width; h = height; this.format = format;
            pixels = new Color[Math.Max(0, width * height)];
        }

        // A PNG's size from its header; the pixels stay blank.
        internal static Texture2D FromFile(string file)
        {
            byte[] head = new byte[24];
            using (FileStream s = File.OpenRead(file)) s.Read(head, 0, head.Length);
            int width = 1, height = 1;
            if (head[1] == 'P' && head[2] == 'N' && head[3] == 'G')
            {
                width = head[16] << 24 | head[17] << 16 | head[18] << 8 | head[19];
                height = head[20] << 24 | head[21] << 16 | head[22] << 8 | head[23];
            }
            return new Texture2D(width, height);
        }
    }

    public class RenderTexture : Texture
    {
        public int depth;

        public RenderTexture(int width, int height, int depth) { w = width; h = height; this.depth = depth; }
    }

    public sealed class Sprite : Object
    {
        Texture2D tex;
        Rect spriteRect;
        Vector2 spritePivot;
        float ppu = 100f;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { tex = texture, spriteRect = rect, spritePivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), ppu = pixelsPerUnit };
        }

        public Texture2D texture { get { return tex; } }
        public Rect rect { get { return spriteRect; } }
        public Rect textureRect { get { return spriteRect; } }
        public Vector2 pivot { get { return spritePivot; } }
        public float pixelsPerUnit { get { return ppu; } }
        public bool packed { get { return false; } }
        public SpritePackingMode packingMode { get { return SpritePackingMode.Rectangle; } }
        public Vector2 textureRectOffset { get { return Vector2.zero; } }
    }

    public class Shader : Object
    {
        /// <summary>
        /// A new Shader comes back for any name here, so this never gives null; Unity returns null
        /// for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        readonly HashSet<string> keywords = new HashSet<string>();
        public Shader shader;
        public int renderQueue = -1;

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }

        public Material(Material source)
        {
            shader = source.shader; name = source.name; renderQueue = source.renderQueue;
            foreach (var p in source.properties) properties[p.Key] = p.Value;
            keywords.UnionWith(source.keywords);
        }

        T Get<T>(string n, T fallback) { return properties.TryGetValue(n, out object v) && v is T t ? t : fallback; }

        public void SetFloat(string n, float v) { properties[n] = v; }
        public float GetFloat(string n) { return Get(n, 0f); }
        public void SetInt(string n, int v) { properties[n] = (float)v; }
        public void SetColor(string n, Color v) { properties[n] = v; }
        public Color GetColor(string n) { return Get(n, Color.white); }
        public void SetVector(string n, Vector4 v) { properties[n] = v; }
        public Vector4 GetVector(string n) { return Get(n, Vector4.zero); }
        public void SetMatrix(string n, Matrix4x4 v) { properties[n] = v; }
        public Matrix4x4 GetMatrix(string n) { return Get(n, Matrix4x4.identity); }
        public void EnableKeyword(string k) { keywords.Add(k); }
        public void DisableKeyword(string k) { keywords.Remove(k); }
        public bool IsKeywordEnabled(string k) { return keywords.Contains(k); }
    }

    public class Renderer : Component
    {
        bool rendererEnabled = true;
        Material[] materials = new Material[1];
        public bool enabled { get { return rendererEnabled; } set { rendererEnabled = value; } }
        public int sortingOrder;

        public Material sharedMaterial { get { return materials.Length > 0 ? materials[0] : null; } set { if (materials.Length == 0) materials = new Material[1]; materials[0] = value; } }

        // As in Unity, reading material gives this renderer its own copy of the shared one.
        public Material material
        {
            get
            {
                // The copy is made only when the name lacks " (Instance)", so a shared material
                // that already has that suffix, such as another renderer's instance, is used as it
                // is; Unity gives the renderer its own copy whatever the name.
                if (materials.Length > 0 && materials[0] != null && !materials[0].name.EndsWith(" (Instance)"))
                    materials[0] = new Material(materials[0]) { name = materials[0].name + " (Instance)" };
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public SpriteRenderer() { sharedMaterial = new Material(Shader.Find("Sprites/Default")); }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Font : Object
    {
        public Font(string name) { this.name = name; }
    }

    public sealed class TextMesh : Component
    {
        public int fontSize;
        public float characterSize = 1f;
    }

    public static class Graphics
    {
        /// <summary>How many blits have run (nothing is drawn).</summary>
        public static int blitCount { get; private set; }
        public static void Blit(Texture source, RenderTexture dest) { blitCount++; }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { blitCount++; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        public RenderTexture targetTexture;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>
        /// This takes the Camera on the first object tagged MainCamera, enabled or not, and gives
        /// null if that object has none; Unity picks the first enabled camera with the tag.
        /// </summary>
        public static Camera main { get { GameObject g = GameObject.FindWithTag("MainCamera"); return g != null ? g.GetComponent<Camera>() : null; } }

        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : (int)(Screen.width * rect.width); } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : (int)(Screen.height * rect.height); } }
        /// <summary>
        /// Setting pixelRect, aspect or projectionMatrix does nothing here, as their setters are
        /// empty; in Unity each one changes the camera.
        /// </summary>
        public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight); } set { } }
        public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } set { } }

        public Matrix4x4 projectionMatrix
        {
            get { float hh = orthographicSize, hw = hh * aspect; return Matrix4x4.Ortho(-hw, hw, -hh, hh, nearClipPlane, farClipPlane); }
            set { }
        }

        /// <summary>
        /// The matrix is the plain inverse of the camera's transform, so forward stays +z; Unity's
        /// camera space follows the OpenGL rule and flips z, so forward is -z.
        /// </summary>
        public Matrix4x4 worldToCameraMatrix { get { return Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse; } }

        // Orthographic: the camera's view is orthographicSize high around its position.
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float hh = orthographicSize, hw = hh * aspect;
            return new Vector3((local.x + hw) / (2f * hw), (local.y + hh) / (2f * hh), local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float hh = orthographicSize, hw = hh * aspect;
            Vector3 local = new Vector3(v.x * 2f * hw - hw, v.y * 2f * hh - hh, v.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            Rect r = pixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }
    }
}
