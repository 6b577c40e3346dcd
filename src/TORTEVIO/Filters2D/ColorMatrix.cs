/*
 * Applies a color matrix built from an ordered list of adjustments to a sprite, a UI graphic or a
 * camera image. UpdateShader resets the kept matrix, refills each enabled adjustment's own matrix
 * from its values, chains them in list order and sends the result through SetShaderMatrix. Editing
 * the list does not mark the filter dirty, so callers use ForceUpdate, SetPreset or Clear.
 * ApplyHue and ApplyContrast instead fold one step into the current matrix and send it at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TORTEVIO.Filters2D
{
    [AddComponentMenu("Filters2D/Sprite/ColorMatrix")]
    public class ColorMatrix : AFilter
    {
        /// <summary>
        /// The composed result, kept between updates and rewritten by each rebuild; Start creates
        /// an identity one if none exists.
        /// </summary>
        [HideInInspector]
        [SerializeField]
        ColorMatrix4x5 colorMatrix;
        /// <summary>
        /// Changes made here take effect only after something sets _isDirty, such as ForceUpdate.
        /// </summary>
        [HideInInspector]
        public List<ColorMatrixAdjustment> adjustments = new List<ColorMatrixAdjustment>();
        [Header("For masked UI")]
        [SerializeField]
        int stencilID;
        [SerializeField]
        uiStencilComparaisonFuncitonValue stencilComparaison = uiStencilComparaisonFuncitonValue.ALWAYS;

        protected override void Start()
        {
            if (!_started)
            {
                Setup();
                if (colorMatrix == null)
                {
                    colorMatrix = ColorMatrix4x5.Identity();
                }

                if (!_isCameraFilter)
                {
                    if (!_isUIElement)
                    {
                        SetupSpriteCustomMaterial(Shader.Find("Filters2D/Sprite/ColorMatrix"));
                    }
                    else
                    {
                        SetupSpriteCustomMaterial(Shader.Find("Filters2D/UI/ColorMatrix"));
                    }
                }
                else
                {
                    SetupCameraMaterial(Shader.Find("Filters2D/Camera/ColorMatrix"));
                }

                _started = true;
            }

            UpdateShader();
        }

        /// <summary>
        /// Clones the preset's entries, so editing this filter's list leaves the preset asset
        /// unchanged.
        /// </summary>
        public void SetPreset(ColorMatrixPreset newPreset)
        {
            adjustments.Clear();
            ColorMatrixPreset.CloneAdjustmentsList(newPreset.Adjustments, adjustments);

            _isDirty = true;
        }

        /// <summary>
        /// The matrix is reset at once, and the next update sends identity because the list is now
        /// empty.
        /// </summary>
        public void Clear()
        {
            adjustments.Clear();
            colorMatrix.ToIdentity();
            _isDirty = true;
        }

        /// <summary>
        /// Pre-multiplies a hue rotation into the current matrix and sends it; a later rebuild from
        /// adjustments replaces it.
        /// </summary>
        public void ApplyHue(float value = 0f)
        {
            ColorMatrix4x5 hueMatrix = ColorMatrix4x5.Identity();
            ColorMatrix4x5.createHueMatrix(value, hueMatrix);
            ColorMatrix4x5.Multiply(hueMatrix, colorMatrix, null);
            SetShaderMatrix(colorMatrix, _isCameraFilter ? _cameraMaterial : _customMaterial);
        }

        /// <summary>
        /// Same as ApplyHue with a contrast step; a later rebuild from adjustments replaces it too.
        /// </summary>
        public void ApplyContrast(float value = 0f)
        {
            ColorMatrix4x5 contrastMatrix = ColorMatrix4x5.Identity();
            ColorMatrix4x5.createContrastMatrix(value, contrastMatrix);
            ColorMatrix4x5.Multiply(contrastMatrix, colorMatrix, null);
            SetShaderMatrix(colorMatrix, _isCameraFilter ? _cameraMaterial : _customMaterial);
        }

        /// <summary>
        /// The only way to apply direct edits of adjustments, which the filter does not track
        /// itself.
        /// </summary>
        public void ForceUpdate()
        {
            _isDirty = true;
        }

        protected override void UpdateShader()
        {
            if (!_isDirty || (
                (!_isCameraFilter && !_customMaterial) ||
                (_isCameraFilter && !_cameraMaterial) ||
                (_isUIElement && !_maskableGraphic)
            ))
            {
                return;
            }

            // Starting from identity means an empty or all-disabled list sends identity.
            colorMatrix.ToIdentity();

            int count = 0;

            for (int i = 0; i < adjustments.Count; i++)
            {
                if (adjustments[i].enabled)
                {
                    switch (adjustments[i].type)
                    {
                        case ColorMatrixAdjustmentType.HUE:
                            // Each type writes into the entry's own matrix, so every update
                            // rebuilds it from the current float or color value.
                            ColorMatrix4x5.createHueMatrix(adjustments[i].floatValue, adjustments[i].colorMatrix);
                            break;
                        case ColorMatrixAdjustmentType.SATURATION:
                            ColorMatrix4x5.createSaturationMatrix(adjustments[i].floatValue, adjustments[i].colorMatrix);
                            break;
                        case ColorMatrixAdjustmentType.CONTRAST:
                            ColorMatrix4x5.createContrastMatrix(adjustments[i].floatValue, adjustments[i].colorMatrix);
                            break;
                        case ColorMatrixAdjustmentType.BRIGHTNESS:
                            ColorMatrix4x5.createBrightnessMatrix(adjustments[i].floatValue, adjustments[i].colorMatrix);
                            break;
                        case ColorMatrixAdjustmentType.TINT:
                            ColorMatrix4x5.createTintMatrix(adjustments[i].colorValue, adjustments[i].colorMatrix);
                            break;
                        case ColorMatrixAdjustmentType.INVERT:
                            ColorMatrix4x5.createInvertMatrix(true, adjustments[i].colorMatrix);
                            break;
                        case ColorMatrixAdjustmentType.COLOR:
                            ColorMatrix4x5.createSolidColorMatrix(adjustments[i].colorValue, adjustments[i].colorMatrix);
                            break;
                        // USER entries keep whatever matrix they hold, and it is used as stored.
                        case ColorMatrixAdjustmentType.USER:
                            break;
                    }

                    // The first enabled entry is copied rather than multiplied; count ignores
                    // disabled entries.
                    if (count == 0)
                    {
                        colorMatrix = ColorMatrix4x5.Copy(adjustments[i].colorMatrix, colorMatrix);
                    }
                    else
                    {
                        // Each later entry is passed to Multiply ahead of the running result, the
                        // same operand order ApplyHue and ApplyContrast use.
                        ColorMatrix4x5.Multiply(adjustments[i].colorMatrix, colorMatrix, colorMatrix);
                    }

                    count++;
                }
            }

            SetShaderMatrix(colorMatrix, _isCameraFilter ? _cameraMaterial : _customMaterial);

            // Stencil values go to the UI material only.
            if (_isUIElement)
            {
                _customMaterial.SetFloat("_Stencil", stencilID);
                _customMaterial.SetFloat("_StencilComp", (float)stencilComparaison);
            }

            _isDirty = false;
        }

        /// <summary>
        /// Skipped while the material does not exist yet, as when ApplyHue runs before Start.
        /// </summary>
        void SetShaderMatrix(ColorMatrix4x5 matrix, Material mat)
        {
            if (mat == null)
            {
                return;
            }

            // The matrix is flat with five values per row, the fifth being an offset: indices 4,
            // 9, 14 and 19 hold the R, G, B and A offsets, sent apart from the 4x4 part and the
            // per-row vectors.
            mat.SetMatrix("_ColorMatrix", ColorMatrix4x5.CropTo44(matrix));
            mat.SetVector("_MatR", ColorMatrix4x5.GetRowNoOffset(matrix, 0));
            mat.SetVector("_MatG", ColorMatrix4x5.GetRowNoOffset(matrix, 1));
            mat.SetVector("_MatB", ColorMatrix4x5.GetRowNoOffset(matrix, 2));
            mat.SetVector("_MatA", ColorMatrix4x5.GetRowNoOffset(matrix, 3));
            mat.SetFloat("_Offset_R", matrix[4]);
            mat.SetFloat("_Offset_G", matrix[9]);
            mat.SetFloat("_Offset_B", matrix[14]);
            mat.SetFloat("_Offset_A", matrix[19]);
        }

        /// <summary>
        /// Clones the source's adjustment list, so later edits on either filter stay its own.
        /// </summary>
        public override void CopyEffect(AFilter from)
        {
            ColorMatrixPreset.CloneAdjustmentsList(((ColorMatrix)from).adjustments, adjustments);
            stencilID = ((ColorMatrix)from).stencilID;
            stencilComparaison = ((ColorMatrix)from).stencilComparaison;
            // Marks the filter dirty so the copied list is composed on the next update.
            _isDirty = true;
        }
    }
}
