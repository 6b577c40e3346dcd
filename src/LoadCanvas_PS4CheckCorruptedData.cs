/*
 * A component whose OnEnable is empty, so enabling it does nothing.
 */
using UnityEngine;
using AC;

public class LoadCanvas_PS4CheckCorruptedData : MonoBehaviour
{
    void OnEnable()
    {
    }
}
