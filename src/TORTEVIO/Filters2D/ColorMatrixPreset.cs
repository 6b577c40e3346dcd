/*
 * A ScriptableObject asset holding an ordered adjustment list; CloneAdjustmentsList clears the
 * target and adds a Clone of each source entry, so filters using a preset edit their own copies.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TORTEVIO.Filters2D
{
    [System.Serializable]
    public class ColorMatrixPreset : ScriptableObject
    {
        [SerializeField]
        List<ColorMatrixAdjustment> adjustments = new List<ColorMatrixAdjustment>();

        public List<ColorMatrixAdjustment> Adjustments { get { return adjustments; } }

        public static void CloneAdjustmentsList(List<ColorMatrixAdjustment> from, List<ColorMatrixAdjustment> to)
        {
            to.Clear();

            for (int i = 0; i < from.Count; i++)
            {
                to.Add(from[i].Clone());
            }
        }
    }
}
