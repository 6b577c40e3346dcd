// Stand-in for UnityEngine.UI and the canvas types: graphics keep their colour, text and sprite; selectables keep
// interactable, navigation and colours; Button and Toggle run their listeners; the mesh of a dirty graphic is
// rebuilt before each frame is drawn and passed through its mesh effects (IMeshModifier). Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public enum Axis { Horizontal, Vertical }

        internal void CopyRect(RectTransform o) { anchorMin = o.anchorMin; anchorMax = o.anchorMax; sizeDelta = o.sizeDelta; pivot = o.pivot; }

        // Stretching anchors add the parent's size between them.
        public Rect rect
        {
            get
            {
                Vector2 size = sizeDelta;
                if (parent is RectTransform p)
                {
                    Rect pr = p.rect;
                    size += new Vector2((anchorMax.x - anchorMin.x) * pr.width, (anchorMax.y - anchorMin.y) * pr.height);
                }
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera;

        public static event Action willRenderCanvases;

        // Before drawing: dirty graphics rebuild their meshes.
        internal static void SendWillRenderCanvases()
        {
            willRenderCanvases?.Invoke();
            foreach (UI.Graphic g in FindObjectsOfType<UI.Graphic>()) if (g.verticesDirty && g.isActiveAndEnabled) g.Rebuild();
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true;
    }

    public sealed class CanvasRenderer : Component
    {
        public float alpha = 1f;
        public void SetAlpha(float a) { alpha = a; }
    }

    public struct UIVertex
    {
        public Vector3 position, normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector4 uv0;
        public static UIVertex simpleVert { get { return new UIVertex { color = new Color32(255, 255, 255, 255), normal = Vector3.back, tangent = new Vector4(1, 0, 0, -1) }; } }
    }
}

namespace UnityEngine.UI
{
    public interface IMeshModifier { void ModifyMesh(VertexHelper verts); }

    public class VertexHelper
    {
        readonly List<UIVertex> verts = new List<UIVertex>();
        readonly List<int> indices = new List<int>();

        public void Clear() { verts.Clear(); indices.Clear(); }
        public void AddVert(Vector3 position, Color32 color, Vector4 uv0) { var v = UIVertex.simpleVert; v.position = position; v.color = color; v.uv0 = uv0; verts.Add(v); }
        public void AddTriangle(int a, int b, int c) { indices.Add(a); indices.Add(b); indices.Add(c); }

        public void AddUIVertexTriangleStream(List<UIVertex> vertices)
        {
            int s = verts.Count;
            verts.AddRange(vertices);
            for (int i = 0; i < vertices.Count; i++) indices.Add(s + i);
        }

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in indices) stream.Add(verts[i]);
        }
    }

    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        [SerializeField] protected Material m_Material;
        internal bool verticesDirty = true;
        /// <summary>The triangle list of the last mesh rebuild, after the mesh effects (what would be drawn).</summary>
        public UIVertex[] drawnVertices = new UIVertex[0];

        /// <summary>
        /// Any assignment marks the mesh dirty, even one with the same colour; Unity's Graphic
        /// marks it dirty only when the colour changes.
        /// </summary>
        public virtual Color color { get { return m_Color; } set { m_Color = value; SetVerticesDirty(); } }
        public virtual Material material { get { return m_Material != null ? m_Material : defaultMaterial; } set { m_Material = value; } }
        public virtual Material defaultMaterial { get { return defaultUI ?? (defaultUI = new Material(Shader.Find("UI/Default"))); } }
        static Material defaultUI;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        /// <summary>
        /// The CanvasRenderer is created on first access here; Unity's Graphic requires a
        /// CanvasRenderer, so one is added together with the graphic.
        /// </summary>
        public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }

        public virtual void SetVerticesDirty() { verticesDirty = true; }

        internal void Rebuild()
        {
            verticesDirty = false;
            var vh = new VertexHelper();
            OnPopulateMesh(vh);
            foreach (IMeshModifier m in GetComponents<IMeshModifier>())
                if (!(m is Behaviour b) || b.enabled) m.ModifyMesh(vh);
            var stream = new List<UIVertex>();
            vh.GetUIVertexStream(stream);
            drawnVertices = stream.ToArray();
        }

        // One quad over the rect, in the graphic's colour.
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            Rect r = rectTransform != null ? rectTransform.rect : new Rect(0, 0, 0, 0);
            Color32 c = color;
            vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector4(0, 0));
            vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector4(0, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector4(1, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector4(1, 0));
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }

        protected virtual void OnEnable() { SetVerticesDirty(); }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    /// <summary>
    /// Text does not override OnPopulateMesh, so its mesh is the single quad over the rect whatever
    /// the string; Unity's Text builds one quad per visible character.
    /// </summary>
    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";
        Font fontField;
        int fontSizeField = 14;
        public float lineSpacing = 1f;
        public bool supportRichText = true;

        public virtual string text { get { return m_Text; } set { if (m_Text != value) { m_Text = value ?? ""; SetVerticesDirty(); } } }
        public Font font { get { return fontField; } set { fontField = value; SetVerticesDirty(); } }
        public int fontSize { get { return fontSizeField; } set { fontSizeField = value; SetVerticesDirty(); } }

        string PlainText { get { return supportRichText ? System.Text.RegularExpressions.Regex.Replace(m_Text, "<[^>]*>", "") : m_Text; } }

        // An estimate: half an em per character on the longest line, one line height per line.
        public virtual float preferredWidth { get { return PlainText.Split('\n').Max(l => l.Length) * fontSize * 0.5f; } }
        public virtual float preferredHeight { get { return PlainText.Split('\n').Length * fontSize * lineSpacing; } }
    }

    /// <summary>
    /// Image does not override OnPopulateMesh, so the sprite never changes the mesh; Unity's Image
    /// builds its mesh from the sprite and its image type.
    /// </summary>
    public class Image : MaskableGraphic
    {
        Sprite spriteField;

        public Sprite sprite { get { return spriteField; } set { spriteField = value; SetVerticesDirty(); } }
    }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        Graphic graphicField;
        protected Graphic graphic { get { return graphicField ?? (graphicField = GetComponent<Graphic>()); } }
        public abstract void ModifyMesh(VertexHelper vh);
        protected virtual void OnEnable() { if (graphic != null) graphic.SetVerticesDirty(); }
        protected virtual void OnDisable() { if (graphic != null) graphic.SetVerticesDirty(); }
    }

    public class Shadow : BaseMeshEffect
    {
        [SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
        [SerializeField] Vector2 m_EffectDistance = new Vector2(1f, -1f);
        [SerializeField] bool m_UseGraphicAlpha = true;
        public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; if (graphic != null) graphic.SetVerticesDirty(); } }
        public Vector2 effectDistance { get { return m_EffectDistance; } set { m_EffectDistance = value; if (graphic != null) graphic.SetVerticesDirty(); } }

        // A copy of the mesh in the effect colour, moved by the distance, under the original.
        protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            for (int i = start; i < end; i++)
            {
                UIVertex v = verts[i];
                verts.Add(v);
                v.position += new Vector3(x, y);
                Color32 c = color;
                if (m_UseGraphicAlpha) c.a = (byte)(c.a * verts[i].color.a / 255);
                v.color = c;
                verts[i] = v;
            }
        }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;
            var verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            ApplyShadow(verts, effectColor, 0, verts.Count, effectDistance.x, effectDistance.y);
            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }
    }

    public class Outline : Shadow
    {
        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;
            var verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            int n = verts.Count;
            ApplyShadow(verts, effectColor, 0, n, effectDistance.x, effectDistance.y);
            ApplyShadow(verts, effectColor, n, verts.Count, effectDistance.x, -effectDistance.y);
            ApplyShadow(verts, effectColor, n * 2, verts.Count, -effectDistance.x, effectDistance.y);
            ApplyShadow(verts, effectColor, n * 3, verts.Count, -effectDistance.x, -effectDistance.y);
            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, selectedColor, disabledColor;
        public float colorMultiplier, fadeDuration;
        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock
                {
                    normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f), pressedColor = new Color(0.78f, 0.78f, 0.78f),
                    selectedColor = new Color(0.96f, 0.96f, 0.96f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1f, fadeDuration = 0.1f
                };
            }
        }
    }

    [Serializable]
    public struct SpriteState { public Sprite highlightedSprite, pressedSprite, selectedSprite, disabledSprite; }

    [Serializable]
    public struct Navigation
    {
        public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
        public Mode mode;
        public Selectable selectOnUp, selectOnDown;
        public static Navigation defaultNavigation { get { return new Navigation { mode = Mode.Automatic }; } }
    }

    public class Selectable : UIBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] bool m_Interactable = true;
        public Navigation navigation = Navigation.defaultNavigation;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
        public SpriteState spriteState;
        public Graphic targetGraphic;
        protected bool isPointerInside;

        /// <summary>
        /// The setter only stores the flag; in Unity, changing interactable also refreshes the
        /// transition on targetGraphic.
        /// </summary>
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        protected virtual void Awake() { if (targetGraphic == null) targetGraphic = GetComponent<Graphic>(); }

        public virtual void Select()
        {
            if (EventSystem.current == null || EventSystem.current.alreadySelecting) return;
            EventSystem.current.SetSelectedGameObject(gameObject);
        }

        public virtual void OnPointerEnter(PointerEventData eventData) { isPointerInside = true; }
        public virtual void OnPointerExit(PointerEventData eventData) { isPointerInside = false; }
    }

    /// <summary>
    /// Button has no pointer-click or submit handler, so onClick runs only when code calls
    /// onClick.Invoke. Unity's Button invokes it on a click or submit while it is active and
    /// interactable.
    /// </summary>
    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();
        public Graphic graphic;

        public bool isOn { get { return m_IsOn; } set { Set(value, true); } }

        void Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            // The checkmark's alpha jumps at once; with Unity's default Fade transition the
            // graphic cross-fades over 0.1 seconds.
            if (graphic != null) graphic.canvasRenderer.SetAlpha(value ? 1f : 0f);
            if (notify) onValueChanged.Invoke(value);
        }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
    }

    /// <summary>
    /// Only cellSize and spacing are stored, and children are never moved or resized; Unity's
    /// GridLayoutGroup arranges them in a grid.
    /// </summary>
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 cellSize = new Vector2(100f, 100f);
        public Vector2 spacing;
    }
}
