/*
 * Keeps a list of dialogue option ids to hide, stored as JSON in global string variable 346 so it
 * is kept with the game's variables. Each method reads the list fresh from that variable and the
 * two mutators write the whole list back, so there is no cached copy to fall out of step.
 * MustForgetDialogueOption also honours the ids in the inspector list, which are never written to
 * the variable.
 */
using System.Collections.Generic;
using AC;
using UnityEngine;

public class ForgetAboutDialogueOption : MonoBehaviour
{
	private readonly int DialogueOptionJsonId = 346;
	public List<int> AlwaysForgetDialogueOptions;
	
	public void ForgetDialogueOption(int dialogueOptionId)
	{
		var savedDialogueOptions = this.GetDialogueOptionsToForget();
		// Adding only when absent keeps each id once; a repeated call just logs and skips the
		// write.
		if (!savedDialogueOptions.items.Contains(dialogueOptionId))
		{
			savedDialogueOptions.items.Add(dialogueOptionId);
			GlobalVariables.SetStringValue(DialogueOptionJsonId, JsonUtility.ToJson(savedDialogueOptions));
			Debug.Log("Dialogue option id " + dialogueOptionId + " added in forget list.");
		}
		else
		{
			Debug.Log("Dialogue option id " + dialogueOptionId + " is already in forget list. Skipping...");
		}
	}

	public void RememberDialogueOption(int dialogueOptionId)
	{
		var savedForgottenDialogueOptions = this.GetDialogueOptionsToForget();
		// Rebuilds the list without the id, dropping every copy of it; the list is written back
		// even when the id was not present.
		var newForgottenDialogueOptions = new List<int>();
		foreach (var option in savedForgottenDialogueOptions.items)
        {
			if (option != dialogueOptionId)
            {
				newForgottenDialogueOptions.Add(option);
            }
        }
		savedForgottenDialogueOptions.items = newForgottenDialogueOptions;
		GlobalVariables.SetStringValue(DialogueOptionJsonId, JsonUtility.ToJson(savedForgottenDialogueOptions));
	}

	public ForgottenDialogueOptions GetDialogueOptionsToForget()
	{
		var json = GlobalVariables.GetStringValue(DialogueOptionJsonId);
		var savedDialogueOptions = JsonUtility.FromJson<ForgottenDialogueOptions>(json);

		// A null parse result becomes an empty list, so callers can use items without a null
		// check.
		if (savedDialogueOptions == null)
		{
			savedDialogueOptions = new ForgottenDialogueOptions();
			savedDialogueOptions.items = new List<int>();
		}
		return savedDialogueOptions;
	}

	public bool MustForgetDialogueOption(int dialogueOptionId)
	{
		var savedDialogueOptions = this.GetDialogueOptionsToForget();
		return (this.AlwaysForgetDialogueOptions.Contains(dialogueOptionId) || savedDialogueOptions.items.Contains(dialogueOptionId));
	}
}
