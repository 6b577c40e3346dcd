/*
 * Defines Start and Update callbacks with empty bodies, so it adds no behaviour.
 */
using AC;
using UnityEngine;

public class RestoreInputMethod : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
