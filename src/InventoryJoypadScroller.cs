/*
 * In Direct movement mode, turns the Rewired player's "Move Vertical" input into Scroll(1) or
 * Scroll(-1) calls on the sibling MousewheelInventoryScroll. While the input is held, it repeats
 * at most once per waitForNextScrollTime.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using AC;
using Rewired;

public class InventoryJoypadScroller : MonoBehaviour
{
	
	public bool isScrolling;
	public float scrollTime;
	public float waitForNextScrollTime;

	private Rewired.Player player;
	public int playerId;

    public void OnEnable()
    {
		this.player = ReInput.players.GetPlayer(this.playerId);
	}

    public void LateUpdate() {
        if (KickStarter.settingsManager.movementMethod == MovementMethod.Direct)
        {

			float axis = player.GetAxis("Move Vertical");
			bool axisBtn = player.GetButton("Move Vertical");

			// Digital presses override the analog value, negative first, so they always clear the
			// 0.5 threshold.
			if (player.GetNegativeButton("Move Vertical"))
            {
                axis = -1;
            }else if (axisBtn)
            {
                axis = 1;
            }


            // The timer is reset before the scroll check, so with a 0.3 wait a held stick scrolls
            // at t and again in the first frame at or after t+0.3.
            if ((axis >= -0.49f && axis <= 0.49f) || Time.time >= scrollTime + waitForNextScrollTime)
            {
                isScrolling = false;
                scrollTime = 0;
            }

            if (!isScrolling && axis >= 0.5f)
            {
                isScrolling = true;
                scrollTime = Time.time;

                gameObject.GetComponent<MousewheelInventoryScroll>().Scroll(1);

            }else if (!isScrolling && axis  <= -0.5f)
            {
                isScrolling = true;
                scrollTime = Time.time;
                gameObject.GetComponent<MousewheelInventoryScroll>().Scroll(-1);

            }
        }

    }
}
