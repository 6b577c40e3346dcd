/*
 * On consoles, switches UI input between a default event system and a Rewired-driven one used in
 * the main menu and while the game is paused. The object survives scene loads, finds both systems
 * by name while its fields are empty, and checks the game state every frame.
 * pausedStateEventSystemActive records which system is on, so outside the main menu each switch
 * happens once per change of state rather than every frame.
 */
using Rewired.Integration.UnityUI;
using UnityEngine;
using UnityEngine.EventSystems;
using AC;
using UnityEngine.SceneManagement;

public class EventSystemComponentSelector : MonoBehaviour 
{
	public GameObject DefaultEventSystem;
	public GameObject PausedStateEventSystem;
	public bool pausedStateEventSystemActive;

	private void Awake()
	{
		// Kept across scene loads so the per-frame check goes on running in every scene.
		UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
	}

	private void Update()
	{
		// don't run this function on keyboard and mouse
		if (PlatformTools.IsConsole())
		{
			this.ForceEventSystem();
		}
	}

	private void FindGameSystems()
	{
		// Looks up by name only while a field is empty, so assigned or found objects are reused
		// and a failed lookup is retried next frame.
		if (this.DefaultEventSystem == null)
		{
			this.DefaultEventSystem = GameObject.Find("EventSystemOverride (Default)");
		}
		
		if (this.PausedStateEventSystem == null)
		{
			this.PausedStateEventSystem = GameObject.Find("EventSystemOverride (Console)");
		}
	}

	private void ForceEventSystem()
	{
		this.FindGameSystems();

		// Nothing switches until both systems exist.
		if (this.DefaultEventSystem != null && this.PausedStateEventSystem != null)
		{
			// this isn't ideal, but we need another trigger - AC states don't change when a prompt dialog is displayed
			if(SceneManager.GetActiveScene().name == "MainMenu" || 
			  (SceneManager.GetActiveScene().name != "MainMenu" && KickStarter.stateHandler.gameState == GameState.Paused && !this.pausedStateEventSystemActive))
			{
                // In the main menu this branch is taken every frame whatever the flag, so the else
                // branch never runs there.
                this.pausedStateEventSystemActive = true;
				this.DefaultEventSystem.transform.GetComponent<EventSystem>().enabled = false;
				this.DefaultEventSystem.transform.GetComponent<OptionalMouseInputModule>().enabled = false;
				this.PausedStateEventSystem.transform.GetComponent<RewiredEventSystem>().enabled = true;
				this.PausedStateEventSystem.transform.GetComponent<RewiredStandaloneInputModule>().enabled = true;
			}
			else if(KickStarter.stateHandler.gameState != GameState.Paused && pausedStateEventSystemActive)
			{
                // Leaving pause restores the default system; the flag check makes this happen
                // once, not on every unpaused frame.
                this.pausedStateEventSystemActive = false;
				this.DefaultEventSystem.transform.GetComponent<EventSystem>().enabled = true;
				this.DefaultEventSystem.transform.GetComponent<OptionalMouseInputModule>().enabled = true;
				this.PausedStateEventSystem.transform.GetComponent<RewiredEventSystem>().enabled = false;
				this.PausedStateEventSystem.transform.GetComponent<RewiredStandaloneInputModule>().enabled = false;
			}
		}
	}
}
