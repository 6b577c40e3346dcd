/*
 * Holds offset, shrink and base values for other components to read; it has no logic of its own.
 */
using UnityEngine;

public class DialogueYOffset : MonoBehaviour
{

    public float yOffsetAmount;
    public float xOffsetAmount;
    public float shrinkAdjustment;
    public float yBase;
}
