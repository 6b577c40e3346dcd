/*
 * Moves a UI image up and down in fixed steps while counting the steps in scrolledPixels, which
 * stays between 0 and imageHeight. ScrollDown and ScrollUp each move the RectTransform by
 * PIXEL_SIZE * scrollSpeed and clamp the counter at its ends. Update reads the Rewired vertical
 * axis, but only under direct movement, and allows at most one step each time the isScrolling flag
 * is cleared. RollbackPosition calls ScrollUp repeatedly to return the image to its start.
 */
using UnityEngine;
using AC;

public class ASCIITableScroller : MonoBehaviour
{
	public int imageHeight = 69;
	public float initialPosition;
	public Vector3 initialVector;
	public float scrollSpeed = 26.85f;
	public int scrolledPixels = 0;
	public ActionListAsset FlipPageActionList;
	public GameObject upButton;
    public GameObject downButton;
	public bool isScrolling = false;
	public float scrollTime = 0.0f;
	public float waitForNextScrollTime = 0.0f;

	private Rewired.Player player;
	public int playerId;

	public void OnEnable()
	{
		player = Rewired.ReInput.players.GetPlayer(playerId);
	}
	
	public void Start()
	{
		this.initialPosition = this.GetComponent<RectTransform>().rect.yMin;
		this.initialVector = this.GetComponent<RectTransform>().localPosition;
	}
	
	public void ScrollDown()
	{
		scrolledPixels++;
		
		if (scrolledPixels <= imageHeight) 
		{
			Vector3 position = this.GetComponent<RectTransform> ().localPosition;
			// One step moves the image PIXEL_SIZE * scrollSpeed units, so a full scroll of
			// imageHeight steps covers imageHeight times that distance.
			position.y = position.y + PixelTools.PIXEL_SIZE * scrollSpeed;
			this.GetComponent<RectTransform> ().localPosition = position;
            GameObject.Find ("ASCIITableCloseup").transform.GetComponent<ASCIITableCanvas>().SetScrollDownButtonState(true);
		} 
		else 
		{
			// Past the bottom the counter is held at imageHeight and the image is not moved.
			scrolledPixels = imageHeight;
		}
	}
	

	public void ScrollUp() 
	{
		scrolledPixels--;

		if (scrolledPixels >= 0) 
		{
			Vector3 position = this.GetComponent<RectTransform> ().localPosition;
			position.y = position.y - PixelTools.PIXEL_SIZE * scrollSpeed;
			this.GetComponent<RectTransform> ().localPosition = position;
		} 
		else 
		{
			scrolledPixels = 0;
		}
	}
	
	
	public void RollbackPosition()
	{
		// This makes imageHeight + 1 ScrollUp calls, enough to bring any count from imageHeight
		// back to 0; calls made after reaching 0 only clamp.
		for (int pos = 0; pos <= imageHeight; pos++) 
		{
			ScrollUp ();
		}
	}
	
	public void Flip()
	{
		GameObject.Find ("ASCIITableCloseup").transform.GetComponent<ASCIITableCanvas> ().FlipSound ();

		FlipPageActionList.Interact ();
	}

	public void Update() 
	{

		if (KickStarter.settingsManager.movementMethod == MovementMethod.Direct) 
		{
			float y = player.GetAxis("Move Vertical");
			
			// With waitForNextScrollTime at 0, the time test is always true, so the flag clears
			// every frame and holding the stick scrolls one step per frame.
			if ((y >= -0.49f && y <= 0.49f) || Time.time >= scrollTime + waitForNextScrollTime) 
			{
				isScrolling = false;
				scrollTime = 0.0f;
			}

			// Pushing the stick up calls ScrollUp and pushing it down calls ScrollDown, so the
			// image moves opposite to the scroll counter.
			if (!isScrolling && y >= 0.5f) 
			{
				isScrolling = true;
				scrollTime = Time.time;
				ScrollUp();
			} 
			else if (!isScrolling && y <= -0.5f) 
			{
				isScrolling = true;
				scrollTime = Time.time;
				ScrollDown();
			}
		}
	}
}
