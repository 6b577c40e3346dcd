/*
 * On consoles, hides the close button each time this object is enabled while the button is
 * showing; nothing here shows it again.
 */
using UnityEngine;
using AC;

public class JournalNotificationDisableButtonOnConsole : MonoBehaviour 
{
	public GameObject CloseButton;

	private void Start()
	{
	}

	private void Update()
	{
	}

	void OnEnable()
	{
		if (PlatformTools.IsConsole() && this.CloseButton.activeInHierarchy)
		{
			this.CloseButton.SetActive(false);
		}
	}
}
