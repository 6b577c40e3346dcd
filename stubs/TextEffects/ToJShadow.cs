// Stand-in for the ToJShadow text effect: a component switched on and off; nothing is drawn.
using UnityEngine;

public class ToJShadow : MonoBehaviour
{
}
