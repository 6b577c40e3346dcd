/*
 * Holds a public SubMenuClicked flag; the component has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PS4_CheckForSubmenuClick : MonoBehaviour
{
    public bool SubMenuClicked;
}
