using UnityEngine;
using UnityEngine.UI;
using AC;

public class JournalNotificationMapInputKey : MonoBehaviour 
{
	public string theText;

	/// <summary>
	/// Refreshed on start, enable and every frame so the prompt follows remapped keys.
	/// </summary>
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
				string KeyToCheck = InputManagerOverride.transform.GetComponent<InputManagerOverride>().GetKey("Journal");
				string oldText = this.transform.GetComponent<Text>().text;
				
				if (PlatformTools.IsConsole())
				{
					if (PlatformTools.IsSwitch())
					{
						KeyToCheck = "Y";
					}
					else if (PlatformTools.IsXboxOne())
					{
						KeyToCheck = "X";
					}
					else if (PlatformTools.IsPs4())
					{
						int languageId = Options.GetLanguage();
						// Labels start at language 1; language 0 takes the first one.
						KeyToCheck = this.transform.GetComponent<JournalNotificationPlaystationButtonsTranslations>().translations[Mathf.Max(languageId-1, 0)];
					}
				}

				// PlayStation labels are shown without square brackets.
				if (PlatformTools.IsPs4())
				{
					oldText = oldText.Replace("[keyinput]",("<color=green>" + KeyToCheck + "</color>"));
				}
				else
				{
					oldText = oldText.Replace("[keyinput]",("<color=green>[" + KeyToCheck + "]</color>"));
				}

				// Placeholders are replaced in the live text, so after the first pass later calls
				// find nothing to replace.
				oldText = oldText.Replace("[break]","\n");
				this.theText = oldText;
				this.transform.GetComponent<Text>().text = this.theText;
			}
			catch (System.IndexOutOfRangeException)
			{
				Debug.Log("JournalNotificationMapInputKey.ReadInputKey index was outside the bounds of array");
			}
        }
    }
}
