/*
 * Blurs a sprite, a UI graphic or a camera image, choosing a shader per target in Start. Once a
 * change marks the filter dirty, UpdateShader sends intensity for cameras. For sprites and UI it
 * also sends the sprite's rectangle and pivot as fractions of its texture, plus the LOD level or
 * the stencil settings. Sprite frame swaps are found by comparing sprite names before each render,
 * and CopyEffect rescales intensity when source and target differ in kind or scale.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TORTEVIO.Filters2D
{
    [AddComponentMenu("Filters2D/Sprite/Blur")]
    public class Blur : AFilter
    {
        [SerializeField]
        float intensity = 0.3f;
        [Header("For sprites")]
        [SerializeField]
        bool enlargeSpriteRenderingArea = true;
        /// <summary>
        /// Only used on sprites, sent as _LODValue; OnValidate warns when the sprite's texture has
        /// a single mip level.
        /// </summary>
        [Range(0, 3)]
        [SerializeField]
        int lodValue;
        [Header("For masked UI")]
        [SerializeField]
        int stencilID;
        [SerializeField]
        uiStencilComparaisonFuncitonValue stencilComparaison = uiStencilComparaisonFuncitonValue.ALWAYS;

        /// <summary>
        /// Name of the sprite last sent; a different name at render time means a new frame whose
        /// rect and pivot must be resent.
        /// </summary>
        string _prevAnim = "";
        SpriteRenderer _spriteRenderer;

        public float Intensity { 
            get { return intensity; } 
            set
            {
               _isDirty = true;
               intensity = value;
            }
        }

        public int LODValue
        {
            get { return lodValue; }
            set
            {
                _isDirty = true;
                lodValue = value;
            }
        }

        protected override void Start()
        {
            if (!_started)
            {
                Setup();
                if (!_isCameraFilter)
                {
                    if (!_isUIElement)
                    {
                        SetupSpriteCustomMaterial(Shader.Find("Filters2D/Sprite/Blur"));
                        _spriteRenderer = GetComponent<SpriteRenderer>();
                        // A renderer with no sprite yet stores null, so the first sprite assigned
                        // later counts as a change.
                        _prevAnim = _spriteRenderer.sprite ? _spriteRenderer.sprite.name : null;
                    }
                    else
                    {
                        SetupSpriteCustomMaterial(Shader.Find("Filters2D/UI/Blur"));
                    }
                }
                else
                {
                    SetupCameraMaterial(Shader.Find("Filters2D/Camera/Blur"));
                }

                _started = true;
            }

            UpdateShader();
        }

        protected override void OnValidate()
        {
            // Negative intensity is clamped to zero; the LOD is clamped here only from below, and
            // the range attribute caps it in the inspector.
            if (intensity < 0f)
            {
                intensity = 0f;
            }
            if (lodValue < 0)
            {
                lodValue = 0;
            }
            else if (lodValue > 0 && _renderer is SpriteRenderer && ((SpriteRenderer)_renderer).sprite.texture.mipmapCount == 1)
            {
                Debug.LogWarning("Make sure you have enabled mip mapping on your sprite to use the LOD value.");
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
            // Skips when nothing changed or when this target's material or the UI graphic is
            // missing, as before Start.
            if (!_isDirty || (
                (!_isCameraFilter && !_customMaterial) ||
                (_isCameraFilter && !_cameraMaterial) ||
                (_isUIElement && !_maskableGraphic)
            ))
            {
                return;
            }

            if (_isCameraFilter)
            {
                _cameraMaterial.SetFloat("_Intensity", intensity);
            }
            else
            {
                Sprite sprite;

                if (_isUIElement)
                {
                    sprite = _maskableGraphic is Image ? ((Image)_maskableGraphic).sprite : null;
                    _customMaterial.SetFloat("_Stencil", stencilID);
                    _customMaterial.SetFloat("_StencilComp", (float)stencilComparaison);
                }
                else
                {
                    sprite = ((SpriteRenderer)_renderer).sprite;
                    _customMaterial.SetInt("_LODValue", lodValue);
                }

                // Sprite rect as fractions of the texture, e.g. a 64x32 rect at (128, 0) in a
                // 256x256 texture gives (0.5, 0, 0.25, 0.125). A graphic with no sprite, such as a
                // Text, covers its whole texture.
                Vector4 rect = sprite ? new Vector4(sprite.rect.x / sprite.texture.width, sprite.rect.y / sprite.texture.height,
                            sprite.rect.width / sprite.texture.width, sprite.rect.height / sprite.texture.height) : new Vector4(0, 0, 1, 1);

                // The pivot is in pixels from the rect's corner, divided by the texture size:
                // pivot (32, 16) in a 256x256 texture gives (0.125, 0.0625); no sprite means the
                // centre.
                Vector2 pivot = sprite ? new Vector2(sprite.pivot.x / sprite.texture.width, sprite.pivot.y / sprite.texture.height) : new Vector2(0.5f, 0.5f);

                // With rectangle packing the sprite sits at textureRect in the atlas, so rect uses
                // that and the pivot moves by textureRectOffset: pivot (32, 16) with offset (4, 2)
                // in a 256 texture gives (28/256, 14/256).
                if (sprite && sprite.packed && sprite.packingMode == SpritePackingMode.Rectangle)
                {
                    rect = new Vector4(sprite.textureRect.x / sprite.texture.width, sprite.textureRect.y / sprite.texture.height,
                                   sprite.textureRect.width / sprite.texture.width, sprite.textureRect.height / sprite.texture.height);

                    pivot = new Vector2((sprite.pivot.x - sprite.textureRectOffset.x) / sprite.texture.width, (sprite.pivot.y - sprite.textureRectOffset.y) / sprite.texture.height);
                }

                _customMaterial.SetFloat("_Intensity", intensity);
                _customMaterial.SetVector("_Rect", rect);
                _customMaterial.SetVector("_Pivot", pivot);

                // The keyword selects a shader variant and stays on the material, so the off state
                // must be set explicitly as well.
                if (enlargeSpriteRenderingArea)
                {
                    _customMaterial.EnableKeyword("_ENLARGE_RENDER_AREA_ON");
                }
                else
                {
                    _customMaterial.DisableKeyword("_ENLARGE_RENDER_AREA_ON");
                }
            }

            _isDirty = false;
        }

        /// <summary>
        /// from must be a Blur, or the casts throw. Intensity is copied through the setter, which
        /// marks this filter dirty, and is then rescaled below for the pair of target kinds.
        /// </summary>
        public override void CopyEffect(AFilter from)
        {
            Intensity = ((Blur)from).intensity;
            enlargeSpriteRenderingArea = ((Blur)from).enlargeSpriteRenderingArea;
            stencilID = ((Blur)from).stencilID;
            stencilComparaison = ((Blur)from).stencilComparaison;

            if ((_camera = GetComponent<Camera>()) != null)
            {
                if (from.GetComponent<Camera>() == null)
                {
                    Matrix4x4 localToWorldSpace = from.transform.localToWorldMatrix;
                    Matrix4x4 worldToCameraSpace = _camera.worldToCameraMatrix;
                    Matrix4x4 localToClipSpace = _camera.projectionMatrix * worldToCameraSpace * localToWorldSpace;
                    Sprite sprite = ((SpriteRenderer)((Blur)from)._renderer).sprite;

                    // Clip space is 2 units tall over Screen.height pixels and [1,1] is clip units
                    // per local unit, so this is screen pixels per sprite pixel: height 1080,
                    // orthographic size 5 (so 0.2), unit scale and 100 pixels per unit give 1080 /
                    // (200 / 0.2) = 1.08, turning a blur of 0.3 into 0.324.
                    float screenPixelsPerSpritePixel = Screen.height / (2 * sprite.pixelsPerUnit / Mathf.Abs(localToClipSpace[1, 1]));

                    intensity *= screenPixelsPerSpritePixel;
                }
            }
            else 
            {
                if (from.GetComponent<Camera>() != null)
                {
                    Camera fromCamera = from.GetComponent<Camera>();
                    Matrix4x4 localToWorldSpace = transform.localToWorldMatrix;
                    Matrix4x4 worldToCameraSpace = fromCamera.worldToCameraMatrix;
                    Matrix4x4 localToClipSpace = fromCamera.projectionMatrix * worldToCameraSpace * localToWorldSpace;
                    Sprite sprite = ((SpriteRenderer)_renderer).sprite;

                    // Same factor with the source camera and this sprite; dividing turns screen
                    // pixels back into sprite pixels.
                    float screenPixelsPerSpritePixel = Screen.height / (2 * sprite.pixelsPerUnit / Mathf.Abs(localToClipSpace[1, 1]));

                    intensity /= screenPixelsPerSpritePixel;
                }
                else
                {
                    // Between two sprites only the x scales are compared: a source scale of 2
                    // against a target scale of 1 doubles the intensity.
                    Vector2 scale = from.transform.localScale;
                    intensity *= scale.x / transform.localScale.x;
                }
            }
        }
    }
}
