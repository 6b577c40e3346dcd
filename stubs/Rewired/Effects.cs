// Stand-in for Rewired's component-control effects: src only imports the namespace, so one plain effect component.
using UnityEngine;

namespace Rewired.ComponentControls.Effects
{
    public class RotateAroundAxis : MonoBehaviour
    {
    }
}
