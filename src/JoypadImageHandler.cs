/*
 * Shows the controller diagram for the current console and fills in its action labels. OnEnable
 * hides all three label containers. ShowJoypad then checks Xbox One, Switch and PS4 in that order
 * and activates only the first match. Xbox and Switch play an animator state, while PS4 turns the
 * animator off and shows a separate image. Label text is then set from action list assets, matched
 * to scene objects by name.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

public class JoypadImageHandler : MonoBehaviour
{
    public Animator imageAnimator;

    /// <summary>
    /// Each asset is used only as the source of the translated string for one label.
    /// </summary>
    public ActionListAsset LabelAVRHeadsetLabel;
	public ActionListAsset LabelCursorHorizontalLabel;	
	public ActionListAsset LabelInventoryLabel;
    public ActionListAsset LabelJournalLabel;
    public ActionListAsset LabelLeftMouseButtonLabel;
    public ActionListAsset LabelMoveCursorVerticalLabel;
    public ActionListAsset LabelMoveHorizontalLabel;
    public ActionListAsset LabelMoveVerticalLabel;
    public ActionListAsset LabelPauseLabel;
    public ActionListAsset LabelRightMouseButtonLabel;
    public ActionListAsset LabelSlowerCursorLabel;
    public ActionListAsset LabelSkipCutsceneLabel;
    public ActionListAsset LabelSlowestCursorLabel;
	public ActionListAsset LabelMapLabel;


    public GameObject JoypadLabelContainerXboxOne;
    public GameObject JoypadLabelContainerPS4;
    public GameObject JoypadLabelContainerSwitch;

    public GameObject JoypadImagePs4Alternative;

    private void OnEnable()
    {
        JoypadLabelContainerXboxOne.SetActive(false);
        JoypadLabelContainerPS4.SetActive(false);
        JoypadLabelContainerSwitch.SetActive(false);

        ShowJoypad();
    }

    public void ShowJoypad()
    {

        // If no platform check matches, every container stays hidden, but the labels are still
        // translated.
        if (PlatformTools.IsXboxOne())
        {

            imageAnimator.Play("joypad_xboxone");
            JoypadLabelContainerXboxOne.SetActive(true);



        }
        else if (PlatformTools.IsSwitch())
        {

            imageAnimator.Play("joypad_switch");
            JoypadLabelContainerSwitch.SetActive(true);

        }
        else if (PlatformTools.IsPs4())
        {
				// The animator object is only hidden here, and nothing in this class shows it
				// again.
				imageAnimator.enabled = false;
				imageAnimator.gameObject.SetActive(false);
				JoypadImagePs4Alternative.SetActive(true);
				
			
            JoypadLabelContainerPS4.SetActive(true);

        }

        TranslateLabels();
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so a label in an inactive hierarchy is not
    /// found and produces a warning instead.
    /// </summary>
    public void TranslateLabels()
    {
        TranslateElement(GameObject.Find("PreferencesMoveHorizontalLabel"), LabelMoveHorizontalLabel);
        TranslateElement(GameObject.Find("PreferencesMoveVerticalLabel"), LabelMoveVerticalLabel);
        TranslateElement(GameObject.Find("PreferencesCursorHorizontalLabel"), LabelCursorHorizontalLabel);
		// The cursor vertical label takes the move-cursor asset, and the two interaction labels
		// take the mouse-button assets.
		TranslateElement(GameObject.Find("PreferencesCursorVerticalLabel"), LabelMoveCursorVerticalLabel);
		TranslateElement(GameObject.Find("PreferencesInteractionALabel"), LabelLeftMouseButtonLabel);
        TranslateElement(GameObject.Find("PreferencesInteractionBLabel"), LabelRightMouseButtonLabel);
        TranslateElement(GameObject.Find("PreferencesSlowerCursorLabel"), LabelSlowerCursorLabel);
        TranslateElement(GameObject.Find("PreferencesSlowestCursorLabel"), LabelSlowestCursorLabel);
        TranslateElement(GameObject.Find("PreferencesSkipCutsceneLabel"), LabelSkipCutsceneLabel);
        TranslateElement(GameObject.Find("PreferencesPauseLabel"), LabelPauseLabel);
        TranslateElement(GameObject.Find("PreferencesInventoryLabel"), LabelInventoryLabel);
		TranslateElement(GameObject.Find("PreferencesJournalLabel"), LabelJournalLabel);
		TranslateElement(GameObject.Find("PreferencesAVRHeadsetLabel"), LabelAVRHeadsetLabel);
        TranslateElement(GameObject.Find("PreferencesMapLabel"), LabelMapLabel);

    }

    private void TranslateElement(GameObject ElementContainingText, ActionListAsset actionListContainingString)
    {

        // A missing label is reported and skipped, so the other labels are still set.
        if (ElementContainingText != null)
        {
            ElementContainingText.transform.GetComponent<Text>().text = TranslationTools.GetTranslatedStringFromActionListAsset(actionListContainingString);
        }
        else
        {
            Debug.LogWarning("[TranslateElement] Received null ElementContainingText");
        }
    }
}
