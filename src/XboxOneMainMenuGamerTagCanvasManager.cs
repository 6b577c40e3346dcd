/*
 * Only holds a reference to a gamer tag canvas object.
 */
using UnityEngine;
using AC;

public class XboxOneMainMenuGamerTagCanvasManager : MonoBehaviour
{
    public GameObject GamerTagCanvas;
}
