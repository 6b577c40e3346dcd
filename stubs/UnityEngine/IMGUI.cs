// Stand-in for UnityEngine's immediate-mode GUI: nothing is drawn and no button is ever clicked; the labels, boxes and
// buttons drawn in the current frame's OnGUI are recorded in GUI.drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Used = 12 }
    public enum EventModifiers { None = 0, Shift = 1, Control = 2, Alt = 4, Command = 8 }

    public sealed class Event
    {
        public EventType type = EventType.Repaint;
        public int button, clickCount;
        public Vector2 mousePosition, delta;
        public EventModifiers modifiers;
        public static Event current { get; set; }
        public bool shift { get { return (modifiers & EventModifiers.Shift) != 0; } }
        public void Use() { type = EventType.Used; }
    }

    public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }

    public class GUIStyle
    {
        public string name = "";
        public int fontSize;
        public FontStyle fontStyle;
        public Font font;
        public TextAnchor alignment;
        public bool wordWrap, richText = true;
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
        public RectOffset padding = new RectOffset(), margin = new RectOffset();
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { name = other.name; fontSize = other.fontSize; fontStyle = other.fontStyle; font = other.font; alignment = other.alignment; wordWrap = other.wordWrap; richText = other.richText; normal = other.normal; }
        public float lineHeight { get { return (fontSize > 0 ? fontSize : 13) * 1.2f; } }
        public static GUIStyle none { get { return new GUIStyle(); } }
    }

    [System.Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int vertical { get { return top + bottom; } }
    }

    public sealed class GUISkin : ScriptableObject
    {
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>(System.StringComparer.OrdinalIgnoreCase);
        public Font font;
        public GUIStyle label { get { return GetStyle("label"); } }
        public GUIStyle box { get { return GetStyle("box"); } }
        public GUIStyle button { get { return GetStyle("button"); } }

        // The skin's shared style of that name.
        public GUIStyle GetStyle(string styleName)
        {
            if (!styles.TryGetValue(styleName, out GUIStyle s)) { s = new GUIStyle { name = styleName }; styles[styleName] = s; }
            return s;
        }
    }

    public class GUIContent
    {
        public string text, tooltip;
        public Texture image;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
        public static GUIContent none { get { return new GUIContent(""); } }
    }

    public sealed class GUILayoutOption { internal string kind; internal float value; }

    public static class GUI
    {
        /// <summary>What OnGUI drew this frame: a control kind, its rect and its text.</summary>
        public struct Drawn { public string kind; public Rect rect; public string text; public GUIStyle style; }
        public static readonly List<Drawn> drawn = new List<Drawn>();
        static GUISkin skinField;
        public static GUISkin skin { get { return skinField ?? (skinField = ScriptableObject.CreateInstance<GUISkin>()); } set { skinField = value; } }
        public static Color color = Color.white, backgroundColor = Color.white;
        public static int depth;
        public static bool enabled = true, changed;
        public static Matrix4x4 matrix = Matrix4x4.identity;

        internal static void BeginFrame() { drawn.Clear(); Event.current = new Event(); }
        internal static void Record(string kind, Rect r, string text, GUIStyle style) { drawn.Add(new Drawn { kind = kind, rect = r, text = text, style = style }); }

        public static void Label(Rect position, string text) { Record("Label", position, text, skin.label); }
        public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, style); }
        public static void Label(Rect position, GUIContent content) { Record("Label", position, content.text, skin.label); }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { Record("Label", position, content.text, style); }
        public static void Box(Rect position, string text) { Record("Box", position, text, skin.box); }
        public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, text, style); }
        public static bool Button(Rect position, string text) { Record("Button", position, text, skin.button); return false; }
        public static bool Button(Rect position, string text, GUIStyle style) { Record("Button", position, text, style); return false; }
        public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, image != null ? image.name : "", null); }
    }

    public static class GUILayout
    {
        static readonly Stack<Rect> areas = new Stack<Rect>();
        static Rect Area { get { return areas.Count > 0 ? areas.Peek() : new Rect(0, 0, Screen.width, Screen.height); } }

        public static GUILayoutOption Width(float width) { return new GUILayoutOption { kind = "Width", value = width }; }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption { kind = "Height", value = height }; }
        public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption { kind = "ExpandWidth" }; }
        public static void BeginArea(Rect screenRect) { areas.Push(screenRect); }
        public static void EndArea() { if (areas.Count > 0) areas.Pop(); }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void Space(float pixels) { }

        static Rect Sized(GUILayoutOption[] options)
        {
            Rect a = Area;
            float w = a.width, h = 20f;
            foreach (GUILayoutOption o in options) { if (o.kind == "Width") w = o.value; if (o.kind == "Height") h = o.value; }
            return new Rect(a.x, a.y, w, h);
        }

        public static bool Button(string text, params GUILayoutOption[] options) { GUI.Record("Button", Sized(options), text, GUI.skin.button); return false; }
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Record("Label", Sized(options), text, GUI.skin.label); }
        public static void Box(string text, params GUILayoutOption[] options) { GUI.Record("Box", Sized(options), text, GUI.skin.box); }
    }
}
