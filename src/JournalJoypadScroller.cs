/*
 * Turns journal pages from the stick or the horizontal axis while the game uses direct movement
 * and the map is hidden, by clicking the assigned left or right button. It follows the same step
 * and repeat rule as the interaction menu: one step per push, repeated every waitForNextScrollTime
 * seconds while the stick is held.
 */
using Rewired;
using UnityEngine;
using AC;

public class JournalJoypadScroller : MonoBehaviour 
{
    public bool isScrolling;
    public float scrollTime;
    public float waitForNextScrollTime;
	public GameObject scrollLeftButton;
	public GameObject scrollRightButton;
	Rewired.Player player;
	public int playerId = 0;
	public GameObject MapController;

	public void OnEnable()
	{
        this.player = Rewired.ReInput.players.GetPlayer(this.playerId);
	}

	public void LateUpdate()
	{
		if (KickStarter.settingsManager.movementMethod == MovementMethod.Direct && !this.MapController.transform.GetComponent<JournalMapController>().IsMapVisible)
		{
			// The Rewired and Unity axes are added, so two half pushes of 0.3 each give 0.6 and
			// count as a step.
			float horizontalAxis = this.player.GetAxis("Move Horizontal") + Input.GetAxis("Horizontal");

			if ((horizontalAxis >= -0.49f && horizontalAxis <= 0.49f) || 
				Time.time >= scrollTime + waitForNextScrollTime)
			{
				isScrolling = false;
				scrollTime = 0.0f;
			}

			if (!isScrolling && horizontalAxis >= 0.5f)
			{
				isScrolling = true;
				scrollTime = Time.time;

				// Invoking onClick runs whatever the button is wired to, as a pointer click would.
				scrollRightButton.transform.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			}
			else if (!isScrolling && horizontalAxis <= -0.5f)
			{
				isScrolling = true;
				scrollTime = Time.time;

				scrollLeftButton.transform.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			}
		}
	}
}
