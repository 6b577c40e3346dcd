using UnityEngine;

namespace TORTEVIO.Filters2D
{
    /// <summary>
    /// A 4x5 colour matrix in row-major order: rows R, G, B, A, each with four factors and an
    /// offset (indices 4, 9, 14, 19). A colour (r, g, b, a) becomes M * (r, g, b, a, 1), with
    /// channels in 0..1.
    /// </summary>
    [System.Serializable]
    public class ColorMatrix4x5
    {
        // Luminance weights of the grey axis that hue and saturation turn around (as in CSS/SVG
        // filters).
        const float LUM_R = 0.213f;
        const float LUM_G = 0.715f;
        const float LUM_B = 0.072f;

        [SerializeField]
        float[] values = new float[20];

        public float this[int index]
        {
            get { return values[index]; }
            set { values[index] = value; }
        }

        public static ColorMatrix4x5 Identity()
        {
            ColorMatrix4x5 matrix = new ColorMatrix4x5();
            matrix.ToIdentity();
            return matrix;
        }

        public void ToIdentity()
        {
            SetValues(this,
                1f, 0f, 0f, 0f, 0f,
                0f, 1f, 0f, 0f, 0f,
                0f, 0f, 1f, 0f, 0f,
                0f, 0f, 0f, 1f, 0f);
        }

        /// <summary>
        /// Copies the values of from into to and returns to.
        /// </summary>
        public static ColorMatrix4x5 Copy(ColorMatrix4x5 from, ColorMatrix4x5 to)
        {
            System.Array.Copy(from.values, to.values, 20);
            return to;
        }

        /// <summary>
        /// result = a * b, so a applies after b. Each is taken as a 5x5 matrix whose last row is
        /// (0, 0, 0, 0, 1). A null result writes into b; result may also be a or b.
        /// </summary>
        public static void Multiply(ColorMatrix4x5 a, ColorMatrix4x5 b, ColorMatrix4x5 result)
        {
            if (result == null)
            {
                result = b;
            }

            float[] product = new float[20];
            for (int row = 0; row < 4; row++)
            {
                for (int col = 0; col < 5; col++)
                {
                    float sum = 0f;
                    for (int k = 0; k < 4; k++)
                    {
                        sum += a.values[row * 5 + k] * b.values[k * 5 + col];
                    }
                    // The offset column also takes a's own offset (b's implied 1 in the last row).
                    if (col == 4)
                    {
                        sum += a.values[row * 5 + 4];
                    }
                    product[row * 5 + col] = sum;
                }
            }
            System.Array.Copy(product, result.values, 20);
        }

        /// <summary>
        /// The four factors of each row, without the offsets.
        /// </summary>
        public static Matrix4x4 CropTo44(ColorMatrix4x5 matrix)
        {
            Matrix4x4 cropped = new Matrix4x4();
            for (int row = 0; row < 4; row++)
            {
                for (int col = 0; col < 4; col++)
                {
                    cropped[row, col] = matrix.values[row * 5 + col];
                }
            }
            return cropped;
        }

        public static Vector4 GetRowNoOffset(ColorMatrix4x5 matrix, int row)
        {
            int i = row * 5;
            return new Vector4(matrix.values[i], matrix.values[i + 1], matrix.values[i + 2], matrix.values[i + 3]);
        }

        /// <summary>
        /// Turns the hue by degrees around the grey axis, keeping luminance; 0 changes nothing.
        /// </summary>
        public static void createHueMatrix(float degrees, ColorMatrix4x5 matrix)
        {
            float cos = Mathf.Cos(degrees * Mathf.Deg2Rad);
            float sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
            SetValues(matrix,
                LUM_R + cos * (1f - LUM_R) - sin * LUM_R, LUM_G - cos * LUM_G - sin * LUM_G, LUM_B - cos * LUM_B + sin * (1f - LUM_B), 0f, 0f,
                LUM_R - cos * LUM_R + sin * 0.143f, LUM_G + cos * (1f - LUM_G) + sin * 0.140f, LUM_B - cos * LUM_B - sin * 0.283f, 0f, 0f,
                LUM_R - cos * LUM_R - sin * (1f - LUM_R), LUM_G - cos * LUM_G + sin * LUM_G, LUM_B + cos * (1f - LUM_B) + sin * LUM_B, 0f, 0f,
                0f, 0f, 0f, 1f, 0f);
        }

        /// <summary>
        /// 0 changes nothing, -1 gives grey and positive values strengthen the colours (1 doubles
        /// the saturation).
        /// </summary>
        public static void createSaturationMatrix(float value, ColorMatrix4x5 matrix)
        {
            float s = 1f + value;
            SetValues(matrix,
                LUM_R + (1f - LUM_R) * s, LUM_G - LUM_G * s, LUM_B - LUM_B * s, 0f, 0f,
                LUM_R - LUM_R * s, LUM_G + (1f - LUM_G) * s, LUM_B - LUM_B * s, 0f, 0f,
                LUM_R - LUM_R * s, LUM_G - LUM_G * s, LUM_B + (1f - LUM_B) * s, 0f, 0f,
                0f, 0f, 0f, 1f, 0f);
        }

        /// <summary>
        /// Scales the colours by 1 + value around mid grey (0.5); 0 changes nothing and -1 gives
        /// flat grey.
        /// </summary>
        public static void createContrastMatrix(float value, ColorMatrix4x5 matrix)
        {
            float c = 1f + value;
            float offset = 0.5f * (1f - c);
            SetValues(matrix,
                c, 0f, 0f, 0f, offset,
                0f, c, 0f, 0f, offset,
                0f, 0f, c, 0f, offset,
                0f, 0f, 0f, 1f, 0f);
        }

        /// <summary>
        /// Adds value to red, green and blue; 0 changes nothing and 1 turns black to white.
        /// </summary>
        public static void createBrightnessMatrix(float value, ColorMatrix4x5 matrix)
        {
            SetValues(matrix,
                1f, 0f, 0f, 0f, value,
                0f, 1f, 0f, 0f, value,
                0f, 0f, 1f, 0f, value,
                0f, 0f, 0f, 1f, 0f);
        }

        /// <summary>
        /// Multiplies each channel by the colour's, as a sprite's colour tints it; white changes
        /// nothing.
        /// </summary>
        public static void createTintMatrix(Color color, ColorMatrix4x5 matrix)
        {
            SetValues(matrix,
                color.r, 0f, 0f, 0f, 0f,
                0f, color.g, 0f, 0f, 0f,
                0f, 0f, color.b, 0f, 0f,
                0f, 0f, 0f, color.a, 0f);
        }

        /// <summary>
        /// Inverts red, green and blue (1 - value) and keeps alpha; false gives the identity.
        /// </summary>
        public static void createInvertMatrix(bool invert, ColorMatrix4x5 matrix)
        {
            if (!invert)
            {
                matrix.ToIdentity();
                return;
            }
            SetValues(matrix,
                -1f, 0f, 0f, 0f, 1f,
                0f, -1f, 0f, 0f, 1f,
                0f, 0f, -1f, 0f, 1f,
                0f, 0f, 0f, 1f, 0f);
        }

        /// <summary>
        /// Paints everything in the colour: red, green and blue become the colour's, and alpha is
        /// kept times the colour's alpha, so the shape stays.
        /// </summary>
        public static void createSolidColorMatrix(Color color, ColorMatrix4x5 matrix)
        {
            SetValues(matrix,
                0f, 0f, 0f, 0f, color.r,
                0f, 0f, 0f, 0f, color.g,
                0f, 0f, 0f, 0f, color.b,
                0f, 0f, 0f, color.a, 0f);
        }

        static void SetValues(ColorMatrix4x5 matrix, params float[] newValues)
        {
            System.Array.Copy(newValues, matrix.values, 20);
        }
    }
}
