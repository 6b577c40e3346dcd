// Stand-in for Adventure Creator's menus (PlayerMenus, Menu, MenuElement): found by name, keeping on/off, locked and visible states.
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
    public class PlayerMenus
    {
        static readonly List<Menu> menus = new List<Menu>();

        /// <summary>Host: whether saving is locked, as IsSavingLocked reports it.</summary>
        public static bool savingLocked;

        /// <summary>The hotspot whose interaction menus were last enabled.</summary>
        public Hotspot interactionMenuHotspot;

        /// <summary>Host: registers a menu so it can be found by name.</summary>
        public static void AddMenu(Menu menu)
        {
            menus.Add(menu);
        }

        public static Menu GetMenuWithName(string menuName)
        {
            foreach (Menu menu in menus)
            {
                if (menu.title == menuName)
                {
                    return menu;
                }
            }
            return null;
        }

        public static MenuElement GetElementWithName(string menuName, string menuElementName)
        {
            Menu menu = GetMenuWithName(menuName);
            return menu != null ? menu.GetElementWithName(menuElementName) : null;
        }

        public static bool IsSavingLocked(Action actionToIgnore = null)
        {
            return savingLocked;
        }

        /// <summary>Records the hotspot whose interaction menus are shown.</summary>
        public void EnableInteractionMenus(Hotspot hotspot)
        {
            interactionMenuHotspot = hotspot;
        }

        internal static void Clear()
        {
            menus.Clear();
            savingLocked = false;
        }
    }

    public class Menu
    {
        public string title;
        public bool isLocked;
        public List<MenuElement> elements = new List<MenuElement>();
        bool isOn;

        public Menu(string title)
        {
            this.title = title;
        }

        public bool IsOn()
        {
            return isOn;
        }

        /// <summary>A locked menu stays off.</summary>
        public bool TurnOn(bool doFade = true)
        {
            if (isLocked)
            {
                return false;
            }
            isOn = true;
            return true;
        }

        public bool TurnOff(bool doFade = true)
        {
            isOn = false;
            return true;
        }

        public void ForceOff()
        {
            isOn = false;
        }

        public MenuElement GetElementWithName(string menuElementName)
        {
            foreach (MenuElement element in elements)
            {
                if (element.title == menuElementName)
                {
                    return element;
                }
            }
            return null;
        }
    }

    public class MenuElement
    {
        public string title;
        public bool isVisible = true;

        public MenuElement(string title)
        {
            this.title = title;
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }
    }
}
