// Stand-in for Adventure Creator's input side (PlayerInput, PlayerInteraction, OptionalMouseInputModule): game-installed input delegates over UnityEngine.Input, and recorded calls.
using UnityEngine;
using UnityEngine.EventSystems;

namespace AC
{
    public delegate bool InputButtonDelegate(string buttonName);
    public delegate float InputAxisDelegate(string axisName);

    /// <summary>
    /// Reads buttons and axes through the delegates the game installs, else through UnityEngine.Input.
    /// A delegate that asks PlayerInput again (to fall back on the default) gets UnityEngine.Input.
    /// </summary>
    public class PlayerInput
    {
        public InputButtonDelegate InputGetButtonDownDelegate;
        public InputButtonDelegate InputGetButtonDelegate;
        public InputButtonDelegate InputGetButtonUpDelegate;
        public InputAxisDelegate InputGetAxisDelegate;

        /// <summary>The cursor position last set by SetSimulatedCursorPosition.</summary>
        public Vector2 simulatedCursorPosition;
        /// <summary>How many times ResetMouseClick was called.</summary>
        public int mouseClickResets;

        bool inDelegate;

        public bool InputGetButtonDown(string buttonName, bool showError = false, bool isXboxControllerRequired = false)
        {
            return ReadButton(InputGetButtonDownDelegate, buttonName, Input.GetButtonDown);
        }

        public bool InputGetButton(string buttonName, bool showError = false, bool isXboxControllerRequired = false)
        {
            return ReadButton(InputGetButtonDelegate, buttonName, Input.GetButton);
        }

        public bool InputGetButtonUp(string buttonName, bool showError = false, bool isXboxControllerRequired = false)
        {
            return ReadButton(InputGetButtonUpDelegate, buttonName, Input.GetButtonUp);
        }

        public float InputGetAxis(string axisName, bool isXboxControllerRequired = false)
        {
            if (InputGetAxisDelegate == null || inDelegate)
            {
                return Input.GetAxis(axisName);
            }
            inDelegate = true;
            try
            {
                return InputGetAxisDelegate(axisName);
            }
            finally
            {
                inDelegate = false;
            }
        }

        public void SetSimulatedCursorPosition(Vector2 newPosition)
        {
            simulatedCursorPosition = newPosition;
        }

        public void ResetMouseClick()
        {
            mouseClickResets++;
        }

        bool ReadButton(InputButtonDelegate installed, string buttonName, System.Func<string, bool> readInput)
        {
            if (installed == null || inDelegate)
            {
                return readInput(buttonName);
            }
            inDelegate = true;
            try
            {
                return installed(buttonName);
            }
            finally
            {
                inDelegate = false;
            }
        }
    }

    /// <summary>The player's interactions: the stop calls are counted.</summary>
    public class PlayerInteraction
    {
        public int stopInteractionCalls;
        public int stopMovingToHotspotCalls;

        public void StopInteraction()
        {
            stopInteractionCalls++;
        }

        public void StopMovingToHotspot()
        {
            stopMovingToHotspotCalls++;
        }
    }

    /// <summary>The UI input module whose mouse input can be switched off.</summary>
    public class OptionalMouseInputModule : StandaloneInputModule
    {
    }
}
