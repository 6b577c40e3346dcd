/*
 * Switches the journal menu between its text page and a map page, shows teleport buttons for the
 * current area and sends the player to a chosen scene. The toggle methods use TextPanel's active
 * state to decide whether to open the map, return to text or close the whole journal menu. OpenMap
 * hides every teleport button, then shows only those of the current area that global variables
 * allow, and highlights the button for the current location. The teleport buttons are AC menu
 * elements fetched once by name and cached; the separate button GameObject fields drive only
 * highlight animations.
 */
using System.Collections.Generic;
using AC;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class JournalMapController : MonoBehaviour
{
    public GameObject TextPanel;
    public GameObject MapPanel;
    public GameObject RoutePanel;
    public GameObject JournalScrollButtonsContainer;
    /// <summary>
    /// Lazy cache of the journal's eight teleport menu elements, keyed by fixed internal names and
    /// filled by GetTeleportButtons on first use.
    /// </summary>
    private Dictionary<string, MenuElement> buttons = null;
    public ActionListAsset JournalOnCloseActionList;
    public ActionListAsset StopAmbienceActionList;

    // Buttons
    public GameObject ApartmentButton;
    public GameObject ClubButton;
    public GameObject PillstreetButton;
    public GameObject SlumsButton;
    public GameObject MetroEntranceButton;
    public GameObject AfricaButton;
    public GameObject DesertButton;
    public GameObject IcelandButton;

    /// <summary>
    /// Set true by OpenMap and false by CloseMap.
    /// </summary>
    public bool IsMapVisible;
    
    /// <summary>
    /// Enabling the journal while the text page is hidden runs ToggleMap's closing branch, so the
    /// journal reopens on its text page.
    /// </summary>
    public void OnEnable()
    {
        if(!this.TextPanel.activeSelf) ToggleMap();
    }

    /// <summary>
    /// Returns false when no object named CanvasConversation is found, otherwise that object's own
    /// active flag.
    /// </summary>
    private bool IsDialogueMenuOpen()
    {
        GameObject dialogueCanvas = GameObject.Find("CanvasConversation");
        
        if(dialogueCanvas == null) return false;
        return dialogueCanvas.activeSelf;
    }

    /// <summary>
    /// Opens the map only from the text page and only when no dialogue is showing; in every other
    /// case it closes the map and restores the text page and scroll buttons.
    /// </summary>
    public void ToggleMap()
    {
        if(this.TextPanel.activeSelf && !this.IsDialogueMenuOpen())
        {
            this.TextPanel.SetActive(false);
            this.JournalScrollButtonsContainer.SetActive(false);
            this.OpenMap();
        }
        else
        {
            this.CloseMap();
            this.TextPanel.SetActive(true);
            this.JournalScrollButtonsContainer.SetActive(true);
        }
    }

    /// <summary>
    /// Map hotkey: from the text page with no dialogue it opens the map; otherwise, including when
    /// the map is already open, it closes the whole journal menu.
    /// </summary>
    public void ToggleMapByHotkey()
    {
        if(this.TextPanel.activeSelf && !this.IsDialogueMenuOpen())
        {
            this.TextPanel.SetActive(false);
            this.JournalScrollButtonsContainer.SetActive(false);
            this.OpenMap();
        }
        else
        {
            GetJournalMenu().TurnOff(true);
        }
    }

    /// <summary>
    /// Journal hotkey: on the text page with no dialogue it closes the journal menu; otherwise it
    /// goes from the map back to the text page, and during dialogue the text page simply stays
    /// shown.
    /// </summary>
    public void ToggleJournalByHotkey()
    {
        if(this.TextPanel.activeSelf && !this.IsDialogueMenuOpen())
        {
            GetJournalMenu().TurnOff(true);
        }
        else
        {
            this.CloseMap();
            this.TextPanel.SetActive(true);
            this.JournalScrollButtonsContainer.SetActive(true);
        }
    }

    /// <summary>
    /// The route panel is shown first and hidden again for city and space, and all buttons are
    /// forced off so that only the current area's buttons reappear.
    /// </summary>
    public void OpenMap()
    {
        this.MapPanel.SetActive(true);
        this.RoutePanel.SetActive(true);
        this.ForceOffButtons();
        this.IsMapVisible = true;

        Dictionary<string, MenuElement> buttons = GetTeleportButtons();
        
        // String global 371 selects the map layout: "city", "bus" and "space" are handled, and any
        // other value leaves the Animator as it is, the route panel on and every teleport button
        // hidden.
        string currentscene = GlobalVariables.GetStringValue(371);
        // When boolean global 391 is true, every button of the current area is visible regardless
        // of its own flag.
        bool isDebugMode = GlobalVariables.GetBooleanValue(391);
        
        if (currentscene == "city")
        {
            this.MapPanel.transform.GetComponent<Animator>().Play("map_city");
            this.RoutePanel.SetActive(false);

            // Example: with global 372 true, 373 false and 391 false, the apartment button shows
            // and the club button stays hidden.
            buttons["apartmentButton"].isVisible = GlobalVariables.GetBooleanValue(372) || isDebugMode;
            buttons["clubButton"].isVisible = GlobalVariables.GetBooleanValue(373) || isDebugMode;
            buttons["pillStreetButton"].isVisible = GlobalVariables.GetBooleanValue(374) || isDebugMode;
            buttons["slumsButton"].isVisible = GlobalVariables.GetBooleanValue(375) || isDebugMode;
        }
        else if(currentscene == "bus")
        {
            this.MapPanel.transform.GetComponent<Animator>().Play("map_bus");
            this.RoutePanel.SetActive(true);

            buttons["metroEntranceButton"].isVisible = GlobalVariables.GetBooleanValue(376) || isDebugMode;
            buttons["africaBusPlaceButton"].isVisible = GlobalVariables.GetBooleanValue(377) || isDebugMode;
            buttons["desertBusPlaceButton"].isVisible = GlobalVariables.GetBooleanValue(378) || isDebugMode;
            buttons["icelandBusPlaceButton"].isVisible = GlobalVariables.GetBooleanValue(379) || isDebugMode;
        }
        else
        {
            // A space scene shows the glitch map with no route panel and no teleport buttons.
            if (currentscene == "space")
            {
                this.RoutePanel.SetActive(false);
                this.MapPanel.transform.GetComponent<Animator>().Play("map_glitch");
            }
        }

        // Runs for every scene value, including those with no visible buttons.
        this.HighlightCurrentButton();
    }

    /// <summary>
    /// Hides the map and route panels and every teleport button; TextPanel is left to the caller.
    /// </summary>
    public void CloseMap()
    {
        this.MapPanel.SetActive(false);
        this.RoutePanel.SetActive(false);
        this.ForceOffButtons();
        this.IsMapVisible = false;
    }

    private Menu GetJournalMenu()
    {
        return PlayerMenus.GetMenuWithName("Journal (UI)");
    }

    /// <summary>
    /// Builds the name-to-element map from the journal menu once, and later calls return the same
    /// dictionary for the rest of this component's life.
    /// </summary>
    private Dictionary<string, MenuElement> GetTeleportButtons()
    {
        if(this.buttons == null)
        {
            Dictionary<string, MenuElement> buttons = new Dictionary<string, MenuElement>();

            Menu journalMenu = GetJournalMenu();
            buttons["apartmentButton"] = journalMenu.GetElementWithName("Teleport - Apartment");
            buttons["clubButton"] = journalMenu.GetElementWithName("Teleport - Club");
            buttons["pillStreetButton"] = journalMenu.GetElementWithName("Teleport - PillStreet");
            buttons["slumsButton"] = journalMenu.GetElementWithName("Teleport - Slums");
            buttons["metroEntranceButton"] = journalMenu.GetElementWithName("Teleport - MetroEntrance");
            buttons["africaBusPlaceButton"] = journalMenu.GetElementWithName("Teleport - AfricaBusPlace");
            buttons["desertBusPlaceButton"] = journalMenu.GetElementWithName("Teleport - DesertBusPlace");
            buttons["icelandBusPlaceButton"] = journalMenu.GetElementWithName("Teleport - IcelandBusPlace");

            this.buttons = buttons;
        }

        return this.buttons;
    }


    /// <summary>
    /// If a JournalMapExitCallback object is found, its Cutscene runs instead of the teleport;
    /// TeleportExecute runs directly only when no such object exists.
    /// </summary>
    public void TeleportInit()
    {
        Debug.Log("Teleport init...");
        GameObject callback = GameObject.Find("JournalMapExitCallback");

        if(callback != null)
        {
            Debug.Log("Teleport Callback scene found. Executing...");
            callback.transform.GetComponent<Cutscene>().Interact();
        }
        else
        {
            Debug.Log("No teleport callback scene found. Executing teleport...");
            this.TeleportExecute();
        }
    }


    /// <summary>
    /// Closes the map and the journal menu and runs the ambience-stopping action list before it
    /// requests the scene change.
    /// </summary>
    public void TeleportExecute()
    {
        Debug.Log("Executing teleport..");
        CloseMap();
        GetJournalMenu().TurnOff(true);

        this.StopAmbienceActionList.Interact();

        // The destination scene name comes from string global 385.
        string destinationScene = GlobalVariables.GetStringValue(385);

        SceneInfo sceneInfo = new SceneInfo(destinationScene);
        KickStarter.sceneChanger.ChangeScene(sceneInfo, true);
    }

    /// <summary>
    /// Hides all eight teleport elements so that OpenMap can reveal just the current area's set.
    /// </summary>
    private void ForceOffButtons()
    {
        Dictionary<string, MenuElement> buttons = GetTeleportButtons();

        buttons["apartmentButton"].isVisible = false;
        buttons["clubButton"].isVisible = false;
        buttons["pillStreetButton"].isVisible = false;
        buttons["slumsButton"].isVisible = false;
        buttons["metroEntranceButton"].isVisible = false;
        buttons["africaBusPlaceButton"].isVisible = false;
        buttons["desertBusPlaceButton"].isVisible = false;
        buttons["icelandBusPlaceButton"].isVisible = false;
    }

    /// <summary>
    /// Resets the four buttons of one area to their normal animation, then activates the button
    /// that matches the location in string global 393 and plays selected on it; an unmatched
    /// location leaves all four normal.
    /// </summary>
    private void HighlightCurrentButton()
    {
        string currentScene = GlobalVariables.GetStringValue(371);
        string currentLocation = GlobalVariables.GetStringValue(393);

        // Location strings are matched exactly, e.g. "Pillstreet" selects PillstreetButton while
        // "PillStreet" matches nothing.
        if (currentScene == "city")
        {
            // Disable all other animtion
            this.ApartmentButton.transform.GetComponent<Animator>().Play("normal");
            this.ClubButton.transform.GetComponent<Animator>().Play("normal");
            this.PillstreetButton.transform.GetComponent<Animator>().Play("normal");
            this.SlumsButton.transform.GetComponent<Animator>().Play("normal");
    
            // SELECTED ANIMATIONS
            if (currentLocation == "Apartment")
            {
                this.ApartmentButton.SetActive(true);
                this.ApartmentButton.transform.GetComponent<Animator>().Play("selected");
            }
            else if (currentLocation == "Pillstreet")
            {
                this.PillstreetButton.SetActive(true);
                this.PillstreetButton.transform.GetComponent<Animator>().Play("selected");
            }
            else if (currentLocation == "Slums") 
            {
                this.SlumsButton.SetActive(true);
                this.SlumsButton.transform.GetComponent<Animator>().Play("selected");
            }
            else if (currentLocation == "Club")
            {
                this.ClubButton.SetActive(true);
                this.ClubButton.transform.GetComponent<Animator>().Play("selected");
            }
        }
        else
        {
            // Disable all other animations
            this.MetroEntranceButton.transform.GetComponent<Animator>().Play("normal");
            this.AfricaButton.transform.GetComponent<Animator>().Play("normal");
            this.DesertButton.transform.GetComponent<Animator>().Play("normal");
            this.IcelandButton.transform.GetComponent<Animator>().Play("normal");

            if (currentLocation == "Metro")
            {
                this.MetroEntranceButton.SetActive(true);
                this.MetroEntranceButton.transform.GetComponent<Animator>().Play("selected");
            }
            else if (currentLocation == "Africa")
            {
                this.AfricaButton.SetActive(true);
                this.AfricaButton.transform.GetComponent<Animator>().Play("selected");
            }
            else if (currentLocation == "Desert")
            {
                this.DesertButton.SetActive(true);
                this.DesertButton.transform.GetComponent<Animator>().Play("selected");
            }
            else if (currentLocation == "Iceland")
            {
                this.IcelandButton.SetActive(true);
                this.IcelandButton.transform.GetComponent<Animator>().Play("selected");
            }
        }
    }
}
