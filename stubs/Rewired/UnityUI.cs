// Stand-in for Rewired's Unity UI integration: an event system and an input module that the game switches on and off.
using UnityEngine.EventSystems;

namespace Rewired.Integration.UnityUI
{
    public class RewiredEventSystem : EventSystem
    {
    }

    public class RewiredStandaloneInputModule : StandaloneInputModule
    {
    }
}
