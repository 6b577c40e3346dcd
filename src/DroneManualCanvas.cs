/*
 * Drives a drone manual of three pages shown through the Adventure Creator menu DroneManual. The
 * page lives in global integer 89, with 0 as the cover. NextPage and PrevPage keep it within 0–2,
 * play a page-turn animation on droneBook with a sound, and show or hide menu elements by name.
 * Enabling resets the buttons and plays the open sound. CloseManual sets the page back to 0 and
 * runs the close action list.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;
using UnityEngine.SceneManagement;
using Rewired;
using UnityEngine.EventSystems;
using Options = AC.Options;

public class DroneManualCanvas : MonoBehaviour {
    public GameObject droneBook;
    public GameObject nextButton;
    public GameObject prevButton;
    public GameObject leftPageButton;
    public GameObject rightPageButton;
    public ActionListAsset DroneManualCloseActionList;
    public GameObject[] SoundFX;


    public void OnGUI() {
        // OnGUI can run several times per frame, and each call switches Adventure Creator's
        // movement system off, so movement stays off while this component is active.
        KickStarter.stateHandler.SetMovementSystem(false);
    }

    public void CloseManual() {
        GlobalVariables.SetIntegerValue(89, 0);
        DroneManualCloseActionList.Interact();
        ResetManualToInitialState();

    }

    public void NextPage() {
        var currentPage = GlobalVariables.GetIntegerValue(89);
        // Stops at page 2, the last page with an animation case.
        if(currentPage < 2) {
            currentPage++;
        }
        GlobalVariables.SetIntegerValue(89, currentPage);
        var animator = droneBook.GetComponent<Animator>();
        // The buttons are first put into a base state, with read buttons shown and page buttons
        // hidden. Each case then reveals what fits the new page. On page 2 Next Page stays hidden,
        // so the last page is never passed.
        ToggleMenuItemState("Next Page", false);
        ToggleMenuItemState("Prev Page", false);
        ToggleMenuItemState("Left Page Read", true);
        ToggleMenuItemState("Right Page Read", true);
        ToggleMenuItemState("Cover Page Read", false);
        switch (currentPage) {
            case 1:
                animator.Play("page_0_to_1");
                ToggleMenuItemState("Next Page", true);
                ToggleMenuItemState("Prev Page", true);
                PlaySoundFX(3);
                break;
            case 2:
                animator.Play("page_1_to_2");
                ToggleMenuItemState("Next Page", false);
                ToggleMenuItemState("Prev Page", true);
                ToggleMenuItemState("Cover Page Read", false);
                PlaySoundFX(4);
                // Global boolean 110 records that the reader reached the last page.
                GlobalVariables.SetBooleanValue(110, true);
                
                break;
        }
        
    }

    public void PrevPage() {
        var currentPage = GlobalVariables.GetIntegerValue(89);
        if(currentPage > 0) {
            currentPage--;
        }
        GlobalVariables.SetIntegerValue(89, currentPage);
        var animator = droneBook.GetComponent<Animator>();
        // Going back starts from everything hidden. Landing on the cover shows Cover Page Read
        // instead of the left and right read buttons.
        ToggleMenuItemState("Next Page", false);
        ToggleMenuItemState("Prev Page", false);
        ToggleMenuItemState("Left Page Read", false);
        ToggleMenuItemState("Right Page Read", false);
        if(currentPage == 0) {
            animator.Play("page_1_to_0");
            ToggleMenuItemState("Next Page", true);
            ToggleMenuItemState("Prev Page", false);
            ToggleMenuItemState("Cover Page Read", true);
            PlaySoundFX(2);
        } else if (currentPage == 1) {
            animator.Play("page_2_to_1");
            ToggleMenuItemState("Next Page", true);
            ToggleMenuItemState("Prev Page", true);
            ToggleMenuItemState("Left Page Read", true);
            ToggleMenuItemState("Right Page Read", true);
            PlaySoundFX(3);
        }

    }

    /// <summary>
    /// Looks the menu and element up by name on every call and does nothing if either is missing,
    /// so a renamed element simply stops toggling.
    /// </summary>
    private void ToggleMenuItemState(string name, bool state) {
        Menu theMenu = PlayerMenus.GetMenuWithName("DroneManual");
        if (theMenu != null) {
            MenuElement theMenuElement = theMenu.GetElementWithName(name);
            if (theMenuElement != null) {
                theMenuElement.isVisible = state;
            }
        }
    }

    public void ReadLeftPage() {

    }

    public void ReadRightPage() {
    }

    private void PlaySoundFX(int sfxID) {
        // SoundFX is indexed directly: 1 opens the book, 2 returns to the cover, and 3 and 4 turn
        // inner pages. The array therefore needs at least five entries.
        SoundFX[sfxID].transform.GetComponent<Sound>().Play();        
    }

    public void DeactivateReadButtons() {
        ToggleMenuItemState("Left Page Read", false);
        ToggleMenuItemState("Right Page Read", false);
    }
    public void ActivateReadButtons() {
        ToggleMenuItemState("Left Page Read", true);
        ToggleMenuItemState("Right Page Read", true);
        ToggleMenuItemState("Cover Page Read", true);
    }

    public void ResetManualToInitialState() {
        ToggleMenuItemState("Next Page", true);
        ToggleMenuItemState("Prev Page", false);
        ToggleMenuItemState("Cover Page", true);
        DeactivateReadButtons();
    }

    private void OnEnable() {
        //PLAY openBook soundFX
        PlaySoundFX(1);
        ResetManualToInitialState();
    }
}
