/*
 * An empty component that adds no behavior beyond being attachable.
 */
using UnityEngine;

public class XboxOneUserSignOutManager : MonoBehaviour
{
}
