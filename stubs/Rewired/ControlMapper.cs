// Stand-in for Rewired's ControlMapper: the key-remapping screen component (src only destroys its object by name).
using UnityEngine;

namespace Rewired.UI.ControlMapping
{
    public class ControlMapper : MonoBehaviour
    {
    }
}
