/*
 * Holds a smuggler prefab reference and calls InstantiateSmuggler from Start; MoveCamera writes a
 * log message.
 */
using UnityEngine;

public class SmugglerCanvas : MonoBehaviour
{
    public Transform smugglerPrefab;
    void Start()
    {

        InstantiateSmuggler();
    }

    // Update is called once per frame
    void Update()
    {

    }
    void InstantiateSmuggler()
    {       

    }

    void MoveCamera()
    {
        Debug.Log("MOVING CAMERA...");

    }
}
