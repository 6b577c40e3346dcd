/*
 * Holds a single public object reference and has no behaviour of its own.
 */
using UnityEngine;

public class ReferencesFileContainer : MonoBehaviour
{
    public UnityEngine.Object references;
}
