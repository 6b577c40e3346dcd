/*
 * Pixelates a sprite, a UI graphic or a camera image by sending a pixel size to a shader chosen in
 * Start. For UI, UpdateShader sends the stencil settings and pixel size. For sprites it sends the
 * pixel size with the sprite's rect and pivot within its texture, and for cameras the pixel size
 * alone. CopyEffect converts the size between sprite pixels and screen pixels when copying between
 * a sprite and a camera.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TORTEVIO.Filters2D
{
    [AddComponentMenu("Filters2D/Sprite/Pixelate")]
    public class Pixelate : AFilter
    {
        /// <summary>
        /// Starts at (0, 0) unless set in the inspector or through PixelSize.
        /// </summary>
        [SerializeField]
        Vector2 pixelSize;
        [Header("For masked UI")]
        [SerializeField]
        int stencilID;
        [SerializeField]
        uiStencilComparaisonFuncitonValue stencilComparaison = uiStencilComparaisonFuncitonValue.ALWAYS;

        public Vector2 PixelSize
        {
            get { return pixelSize; }
            set
            {
                _isDirty = true;
                pixelSize = value;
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
                        SetupSpriteCustomMaterial(Shader.Find("Filters2D/Sprite/Pixelate"));
                    }
                    else
                    {
                        SetupSpriteCustomMaterial(Shader.Find("Filters2D/UI/Pixelate"));
                    }
                }
                else
                {
                    SetupCameraMaterial(Shader.Find("Filters2D/Camera/Pixelate"));
                }

                _started = true;
            }

            UpdateShader();
        }

        protected override void UpdateShader()
        {
            // Stops when nothing changed or when the target's material or graphic is missing.
            if (!_isDirty || (
         (!_isCameraFilter && !_customMaterial) ||
         (_isCameraFilter && !_cameraMaterial) ||
         (_isUIElement && !_maskableGraphic)
     ))
            {
                return;
            }

            // UI gets no rect or pivot, only the stencil values and the size.
            if (_isUIElement)
            {
                _customMaterial.SetFloat("_Stencil", stencilID);
                _customMaterial.SetFloat("_StencilComp", (float)stencilComparaison);
                _customMaterial.SetVector("_PixelSize", pixelSize);
            }
            else if (!_isCameraFilter)
            {
                // Expects the renderer to be a SpriteRenderer with a sprite assigned.
                Sprite sprite = ((SpriteRenderer)_renderer).sprite;
                // Rect as fractions of the texture: a 32x32 rect at (64, 32) in a 128x128 texture
                // gives (0.5, 0.25, 0.25, 0.25).
                Vector4 rect = new Vector4(sprite.rect.x / sprite.texture.width, sprite.rect.y / sprite.texture.height,
                            sprite.rect.width / sprite.texture.width, sprite.rect.height / sprite.texture.height);

                // Pivot pixels over the texture size: (16, 16) in that texture gives (0.125,
                // 0.125).
                Vector2 pivot = new Vector2(sprite.pivot.x / sprite.texture.width, sprite.pivot.y / sprite.texture.height);

                // Rectangle-packed sprites take the atlas textureRect and a pivot shifted by the
                // trim offset.
                if (sprite.packed && sprite.packingMode == SpritePackingMode.Rectangle)
                {
                    rect = new Vector4(sprite.textureRect.x / sprite.texture.width, sprite.textureRect.y / sprite.texture.height,
                                   sprite.textureRect.width / sprite.texture.width, sprite.textureRect.height / sprite.texture.height);

                    pivot = new Vector2((sprite.pivot.x - sprite.textureRectOffset.x) / sprite.texture.width, (sprite.pivot.y - sprite.textureRectOffset.y) / sprite.texture.height);
                }

                _customMaterial.SetVector("_PixelSize", PixelSize);
                _customMaterial.SetVector("_Rect", rect);
                _customMaterial.SetVector("_Pivot", pivot);
            }
            else if (_isCameraFilter)
            {
                _cameraMaterial.SetVector("_PixelSize", PixelSize);
            }

            _isDirty = false;
        }

        /// <summary>
        /// from must be a Pixelate. The size goes through the setter, so the filter is marked dirty
        /// both on the copy and on the rescale.
        /// </summary>
        public override void CopyEffect(AFilter from)
        {
            PixelSize = ((Pixelate)from).PixelSize;
            stencilID = ((Pixelate)from).stencilID;
            stencilComparaison = ((Pixelate)from).stencilComparaison;

            if ((_camera = GetComponent<Camera>()) != null)
            {
                if (from.GetComponent<Camera>() == null)
                {
                    Matrix4x4 localToWorldSpace = from.transform.localToWorldMatrix;
                    Matrix4x4 worldToCameraSpace = _camera.worldToCameraMatrix;
                    Matrix4x4 localToClipSpace = _camera.projectionMatrix * worldToCameraSpace * localToWorldSpace;
                    Sprite sprite = ((SpriteRenderer)((Pixelate)from)._renderer).sprite;

                    // Screen pixels per sprite pixel, since clip space is 2 units over
                    // Screen.height: height 720, a vertical clip scale of 0.1 and 50 pixels per
                    // unit give 720 / (100 / 0.1) = 0.72, so a (4, 4) size becomes (2.88, 2.88).
                    float screenPixelsPerSpritePixel = Screen.height / (2 * sprite.pixelsPerUnit / Mathf.Abs(localToClipSpace[1, 1]));

                    PixelSize *= screenPixelsPerSpritePixel;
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

                    // Same factor with the source camera; dividing turns a screen-pixel size into
                    // sprite pixels for this renderer.
                    float screenPixelsPerSpritePixel = Screen.height / (2 * sprite.pixelsPerUnit / Mathf.Abs(localToClipSpace[1, 1]));

                    PixelSize /= screenPixelsPerSpritePixel;
                }
                else
                {
                    // Between sprites each axis is multiplied by the source-to-target scale ratio.
                    Vector2 scale = from.transform.localScale;
                    PixelSize = new Vector2(PixelSize.x * scale.x / transform.localScale.x, PixelSize.y * scale.y / transform.localScale.y);
                }
            }
        }
    }
}
