// Stand-in for Adventure Creator's characters and hotspots (Char, Player, NPC, Hotspot): components that keep their fields and states.
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
    /// <summary>A character: speed scales, the direction its sprite faces, teleporting.</summary>
    public class Char : MonoBehaviour
    {
        public float walkSpeedScale = 1f;
        public float runSpeedScale = 1f;
        /// <summary>The direction the sprite faces, as GetSpriteDirectionInt returns it.</summary>
        public int spriteDirection;

        public void Teleport(Vector3 newPosition, bool preserveVisualDirection = false)
        {
            transform.position = newPosition;
        }

        public int GetSpriteDirectionInt(bool reverse = false)
        {
            return spriteDirection;
        }
    }

    public class Player : Char
    {
    }

    public class NPC : Char
    {
        /// <summary>Whether the NPC steps out of the player's way.</summary>
        public bool moveOutOfPlayersWay;
    }

    /// <summary>One use of a hotspot: the Interaction it runs. (Not named Button, which would clash with UnityEngine.UI.Button.)</summary>
    [System.Serializable]
    public class HotspotButton
    {
        public Interaction interaction;
    }

    public class Hotspot : MonoBehaviour
    {
        public List<HotspotButton> useButtons = new List<HotspotButton>();
        /// <summary>Set by Select, cleared by DeselectInstant.</summary>
        public bool isSelected;
        /// <summary>Set by ShowInteractionMenus.</summary>
        public bool interactionMenusShown;
        bool isOn = true;

        public bool IsOn()
        {
            return isOn;
        }

        public void TurnOn()
        {
            isOn = true;
        }

        public void TurnOff()
        {
            isOn = false;
        }

        public void Select()
        {
            isSelected = true;
        }

        public void DeselectInstant()
        {
            isSelected = false;
        }

        public void ShowInteractionMenus()
        {
            interactionMenusShown = true;
        }
    }
}
