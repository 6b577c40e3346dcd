// Stand-in for Rewired's InputManager: the scene component ("Rewired Input Manager") that runs Rewired; here input needs no start-up.
using UnityEngine;

namespace Rewired
{
    public class InputManager : MonoBehaviour
    {
    }
}
