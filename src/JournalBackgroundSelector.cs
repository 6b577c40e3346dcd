/*
 * On each enable, themes the journal for the active player: the player object name checked below
 * gets the journal_jay animation and JayColor, and every other player gets the journal_nathan
 * animation and NathanColor.
 */
using AC;
using UnityEngine;

public class JournalBackgroundSelector : MonoBehaviour 
{
	public GameObject JournalText;
	public Color NathanColor;
	public Color JayColor;
	public GameObject NextEntryButton;
	public GameObject PreviousEntryButton;
	public GameObject ExitButton;

	private void OnEnable()
	{
		if (KickStarter.player.gameObject.name == "The Player (Jay)")
		{
			transform.GetComponent<Animator>().Play("journal_jay");
			// One colour goes to the journal text and to the images of the next, previous and exit
			// buttons, so all four share the chosen tint.
			JournalText.transform.GetComponent<UnityEngine.UI.Text>().color = JayColor;

			NextEntryButton.transform.GetComponent<UnityEngine.UI.Image>().color = JayColor;
			PreviousEntryButton.transform.GetComponent<UnityEngine.UI.Image>().color = JayColor;
			ExitButton.transform.GetComponent<UnityEngine.UI.Image>().color = JayColor;
		}
		else
		{
			transform.GetComponent<Animator>().Play("journal_nathan");
			JournalText.transform.GetComponent<UnityEngine.UI.Text>().color = NathanColor;
			NextEntryButton.transform.GetComponent<UnityEngine.UI.Image>().color = NathanColor;
			PreviousEntryButton.transform.GetComponent<UnityEngine.UI.Image>().color = NathanColor;
			ExitButton.transform.GetComponent<UnityEngine.UI.Image>().color = NathanColor;
		}
	}
}
