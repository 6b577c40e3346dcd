using UnityEngine;

namespace TORTEVIO.Filters2D
{
    /// <summary>
    /// One step of a ColorMatrix filter: its type picks whether floatValue or colorValue is used.
    /// </summary>
    [System.Serializable]
    public class ColorMatrixAdjustment
    {
        public bool enabled = true;
        public ColorMatrixAdjustmentType type;
        public float floatValue;
        public Color colorValue = Color.white;
        /// <summary>
        /// Rebuilt from the type and value by ColorMatrix; a USER adjustment keeps the matrix set
        /// here.
        /// </summary>
        public ColorMatrix4x5 colorMatrix = ColorMatrix4x5.Identity();

        /// <summary>
        /// The clone gets its own copy of the matrix, so the two share nothing.
        /// </summary>
        public ColorMatrixAdjustment Clone()
        {
            ColorMatrixAdjustment clone = new ColorMatrixAdjustment();
            clone.enabled = enabled;
            clone.type = type;
            clone.floatValue = floatValue;
            clone.colorValue = colorValue;
            ColorMatrix4x5.Copy(colorMatrix, clone.colorMatrix);
            return clone;
        }
    }
}
