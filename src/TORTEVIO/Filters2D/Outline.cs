/*
 * Draws an outline around a sprite or a UI graphic; camera targets get no material, and
 * UpdateShader only logs a warning for them. Setters mark the filter dirty. UpdateShader then
 * sends color, thickness, fill and shifting, the sprite's rect and pivot within its texture and,
 * for UI, stencil settings. Sprite frame swaps are found by name before each render.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TORTEVIO.Filters2D
{
    [AddComponentMenu("Filters2D/Sprite/Outline")]
    public class Outline : AFilter
    {

        [SerializeField]
        Color color;
        /// <summary>
        /// The inspector range bounds the slider; OnValidate separately clamps negative values to
        /// zero.
        /// </summary>
        [Range(0, 20)]
        [SerializeField]
        float thickness;
        [Range(0.0f, 1f)]
        [SerializeField]
        float fill = 1f;
        [SerializeField]
        Vector2 shifting;
        [Header("For sprites")]
        [SerializeField]
        bool enlargeSpriteRenderingArea = true;

        [Header("For masked UI")]
        [SerializeField]
        int stencilID;
        [SerializeField]
        uiStencilComparaisonFuncitonValue stencilComparaison = uiStencilComparaisonFuncitonValue.ALWAYS;
        /// <summary>
        /// Sprite name last sent; a new name before render marks the filter dirty so rect and pivot
        /// are recomputed for the new frame.
        /// </summary>
        string _prevAnim = "";
        SpriteRenderer _spriteRenderer;

        public Color Color
        {
            get { return color; }
            set
            {
                _isDirty = true;
                color = value;
            }
        }

        public float Thickness
        {
            get { return thickness; }
            set
            {
                _isDirty = true;
                thickness = value;
            }
        }

        public float Fill
        {
            get { return fill; }
            set
            {
                _isDirty = true;
                fill = value;
            }
        }

        public Vector2 Shifting
        {
            get { return shifting; }
            set
            {
                _isDirty = true;
                shifting = value;
            }
        }

        protected override void Start()
        {
            if (!_started)
            {
                Setup();
                // No camera branch: a camera filter keeps no material, so OnRenderImage copies the
                // frame unchanged.
                if (!_isCameraFilter)
                {
                    if (!_isUIElement)
                    {
                        SetupSpriteCustomMaterial(Shader.Find("Filters2D/Sprite/Outline"));
                        _spriteRenderer = GetComponent<SpriteRenderer>();
                        // Null while there is no sprite yet, so the first assigned sprite counts
                        // as a change.
                        _prevAnim = _spriteRenderer.sprite ? _spriteRenderer.sprite.name : null;
                    }
                    else
                    {
                        SetupSpriteCustomMaterial(Shader.Find("Filters2D/UI/Outline"));
                    }
                }

                _started = true;
            }

            UpdateShader();
        }

        protected override void OnValidate()
        {
            if (thickness < 0f)
            {
                thickness = 0f;
            }
            base.OnValidate();
        }

        protected override void OnWillRenderObject()
        {
            if (!_isUIElement && _spriteRenderer && _spriteRenderer.sprite && _prevAnim != _spriteRenderer.sprite.name)
            {
                _isDirty = true;
                _prevAnim = _spriteRenderer.sprite.name;
            }
            base.OnWillRenderObject();
        }


        protected override void UpdateShader()
        {
            // The dirty check comes first, so the camera warning appears only after a change;
            // _isDirty is not cleared on that path.
            if (!_isDirty)
            {
                return;
            }

            if (_isCameraFilter)
            {
                Debug.LogWarning("Can't add outline to a camera element.", gameObject);
                return;
            }
            // Before Start the material is missing, and for UI the graphic must still exist.
            if ((!_isCameraFilter && !_customMaterial) || (_isUIElement && !_maskableGraphic))
            {
                return;
            }

            Sprite sprite;

            if (_isUIElement)
            {
                // Only an Image has a sprite; other graphics get the whole-texture rect and a
                // centred pivot.
                sprite = _maskableGraphic is Image ? ((Image)_maskableGraphic).sprite : null;
                _customMaterial.SetFloat("_Stencil", stencilID);
                _customMaterial.SetFloat("_StencilComp", (float)stencilComparaison);
            }
            else
            {
                sprite = ((SpriteRenderer)_renderer).sprite;
            }

            // Rect as fractions of the texture: a 100x50 rect at (0, 50) in a 200x200 texture
            // gives (0, 0.25, 0.5, 0.25).
            Vector4 rect = sprite ? new Vector4(sprite.rect.x / sprite.texture.width, sprite.rect.y / sprite.texture.height,
                            sprite.rect.width / sprite.texture.width, sprite.rect.height / sprite.texture.height) : new Vector4(0, 0, 1, 1);

            Vector2 pivot = sprite ? new Vector2(sprite.pivot.x / sprite.texture.width, sprite.pivot.y / sprite.texture.height) : new Vector2(0.5f, 0.5f);

            // Packed sprites use their atlas rectangle, and the pivot is shifted by the trim
            // offset so it stays relative to that rectangle.
            if (sprite && sprite.packed && sprite.packingMode == SpritePackingMode.Rectangle)
            {
                rect = new Vector4(sprite.textureRect.x / sprite.texture.width, sprite.textureRect.y / sprite.texture.height,
                               sprite.textureRect.width / sprite.texture.width, sprite.textureRect.height / sprite.texture.height);

                pivot = new Vector2((sprite.pivot.x - sprite.textureRectOffset.x) / sprite.texture.width, (sprite.pivot.y - sprite.textureRectOffset.y) / sprite.texture.height);
            }

            _customMaterial.SetColor("_Color", Color);
            _customMaterial.SetFloat("_Thickness", Thickness);
            _customMaterial.SetFloat("_Fill", Fill);
            _customMaterial.SetVector("_Rect", rect);
            _customMaterial.SetVector("_Pivot", pivot);
            _customMaterial.SetVector("_Shifting", Shifting);

            // The keyword stays on the material between updates, so it must be disabled explicitly
            // when the option is off.
            if (enlargeSpriteRenderingArea)
            {
                _customMaterial.EnableKeyword("_ENLARGE_RENDER_AREA_ON");
            }
            else
            {
                _customMaterial.DisableKeyword("_ENLARGE_RENDER_AREA_ON");
            }

            _isDirty = false;
        }

        /// <summary>
        /// Values are copied as they are, with no rescaling between cameras and sprites; from must
        /// be an Outline. The property setters mark this filter dirty, which also covers the fields
        /// set directly.
        /// </summary>
        public override void CopyEffect(AFilter from)
        {
            Color = ((Outline)from).Color;
            Thickness = ((Outline)from).Thickness;
            Shifting = ((Outline)from).Shifting;
            Fill = ((Outline)from).Fill;
            enlargeSpriteRenderingArea = ((Outline)from).enlargeSpriteRenderingArea;
            stencilID = ((Outline)from).stencilID;
            stencilComparaison = ((Outline)from).stencilComparaison;
        }
    }
}
