using UnityEngine;

/// <summary>
/// Only holds a camera reference.
/// </summary>
public class CameraDuplicator : MonoBehaviour
{
    public Camera duplicatedCamera;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
