/*
 * Fills the [keyinput] and [break] placeholders of the journal prompt in this object's Text,
 * taking the journal key label from the InputManagerOverride object. It runs on start, on enable
 * and every frame, and does nothing while that object is absent.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;

public class JournalNotificationMapInputKey : MonoBehaviour 
{
	public string theText;

	void Start () 
	{
		this.ReadInputKey();
    }

	void OnEnable()
	{
		this.ReadInputKey();
	}

	private void Update()
	{
		this.ReadInputKey();
	}
    
    public void ReadInputKey()
    {
        GameObject InputManagerOverride = GameObject.Find("InputManagerOverride");
        if (InputManagerOverride != null)
        {
			try
			{
				string keyLabel = InputManagerOverride.transform.GetComponent<InputManagerOverride>().GetKey("Journal");
				// The current text is the template; once its placeholders are replaced, later
				// calls find none and leave the text as it is.
				string promptText = this.transform.GetComponent<Text>().text;
				
				if (PlatformTools.IsConsole())
				{
					// Consoles use fixed button labels; on PS4 the label comes from the
					// per-language translations component.
					if (PlatformTools.IsSwitch())
					{
						keyLabel = "Y";
					}
					else if (PlatformTools.IsXboxOne())
					{
						keyLabel = "X";
					}
					else if (PlatformTools.IsPs4())
					{
						int languageId = Options.GetLanguage();
						// Labels start at language 1; language 0 takes the first one.
						keyLabel = this.transform.GetComponent<JournalNotificationPlaystationButtonsTranslations>().translations[Mathf.Max(languageId-1, 0)];
					}
				}

				if (PlatformTools.IsPs4())
				{
					// PS4 labels appear without brackets; the others are bracketed, so the Switch
					// label Y becomes <color=green>[Y]</color>.
					promptText = promptText.Replace("[keyinput]",("<color=green>" + keyLabel + "</color>"));
				}
				else
				{
					promptText = promptText.Replace("[keyinput]",("<color=green>[" + keyLabel + "]</color>"));
				}

				promptText = promptText.Replace("[break]","\n");
				this.theText = promptText;
				this.transform.GetComponent<Text>().text = this.theText;
			}
			catch (System.IndexOutOfRangeException)
			{
				// A language index past the end of the translations array lands here; the text is
				// left unchanged and only a log line is written.
				Debug.Log("JournalNotificationMapInputKey.ReadInputKey index was outside the bounds of array");
			}
        }
    }
}
