// Stand-in for the BetterOutline text effect: a component switched on and off; nothing is drawn.
using UnityEngine;

public class BetterOutline : MonoBehaviour
{
}
