// Stand-in for UnityEngine's immediate-mode GUI: nothing is drawn and no button is ever clicked; the labels, boxes and
// buttons drawn in the current frame's last OnGUI pass (the Repaint) are recorded in GUI.drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum EventType { Repaint = 7, Layout = 8 }

    /// <summary>The GUI event that the current OnGUI call handles.</summary>
    public sealed class Event
    {
        public EventType type;
        public static Event current;
    }

    public class GUIStyle
    {
        public string name = "";
        public int fontSize;
        public TextAnchor alignment;
        public bool wordWrap;
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { name = other.name; fontSize = other.fontSize; alignment = other.alignment; wordWrap = other.wordWrap; }
        /// <summary>
        /// The height here comes only from fontSize, 13 when it is 0, so 0 gives 15.6 and 20 gives
        /// 24; Unity takes a style's line height from its font.
        /// </summary>
        public float lineHeight { get { return (fontSize > 0 ? fontSize : 13) * 1.2f; } }
    }

    public sealed class GUISkin : ScriptableObject
    {
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>(System.StringComparer.OrdinalIgnoreCase);
        public GUIStyle label { get { return GetStyle("label"); } }
        public GUIStyle button { get { return GetStyle("button"); } }

        // The skin's shared style of that name.
        public GUIStyle GetStyle(string styleName)
        {
            if (!styles.TryGetValue(styleName, out GUIStyle s)) { s = new GUIStyle { name = styleName }; styles[styleName] = s; }
            return s;
        }
    }

    public sealed class GUILayoutOption { internal string kind; internal float value; }

    public static class GUI
    {
        /// <summary>What OnGUI drew this frame: a control kind, its rect and its text.</summary>
        public struct Drawn { public string kind; public Rect rect; public string text; public GUIStyle style; }
        public static readonly List<Drawn> drawn = new List<Drawn>();
        static GUISkin skinField;
        public static GUISkin skin { get { return skinField ?? (skinField = ScriptableObject.CreateInstance<GUISkin>()); } set { skinField = value; } }

        internal static void BeginFrame() { drawn.Clear(); }
        internal static void Record(string kind, Rect r, string text, GUIStyle style) { drawn.Add(new Drawn { kind = kind, rect = r, text = text, style = style }); }

        public static void Label(Rect position, string text) { Record("Label", position, text, skin.label); }
        public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, style); }
        public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, text, style); }
    }

    public static class GUILayout
    {
        static readonly Stack<Rect> areas = new Stack<Rect>();
        static Rect Area { get { return areas.Count > 0 ? areas.Peek() : new Rect(0, 0, Screen.width, Screen.height); } }

        public static GUILayoutOption Width(float width) { return new GUILayoutOption { kind = "Width", value = width }; }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption { kind = "Height", value = height }; }
        public static void BeginArea(Rect screenRect) { areas.Push(screenRect); }
        public static void EndArea() { if (areas.Count > 0) areas.Pop(); }
        /// <summary>
        /// Horizontal groups do nothing here, so controls inside one are not set side by side as in
        /// Unity.
        /// </summary>
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }

        static Rect Sized(GUILayoutOption[] options)
        {
            Rect a = Area;
            float w = a.width, h = 20f;
            // Every layout control here lands at the area's top-left corner, as wide as the area
            // unless a Width option is given and 20 high unless a Height option is given; Unity's
            // layout places each control after the one before it.
            foreach (GUILayoutOption o in options) { if (o.kind == "Width") w = o.value; if (o.kind == "Height") h = o.value; }
            return new Rect(a.x, a.y, w, h);
        }

        public static bool Button(string text, params GUILayoutOption[] options) { GUI.Record("Button", Sized(options), text, GUI.skin.button); return false; }
    }
}
