using UnityEngine;
using AC;


/// <summary>
/// Follows the player horizontally, limited to the range between the two margins.
/// </summary>
public class AVRFaceFollowPlayer : MonoBehaviour {

	public float leftMargin = 0.0f;
	public float rightMargin = 0.0f;
	public float leftPadding = 0.0f;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		float playerX = KickStarter.player.transform.position.x;
		Vector3 position = transform.position;

		// Checks the left margin first, so if rightMargin is below leftMargin any position from
		// leftMargin on ends up at rightMargin.
		if(playerX < leftMargin)
		{
			playerX = leftMargin;
		}
		else if(playerX > rightMargin)
		{
			playerX = rightMargin;
		}

		// Shifting by leftPadding moves the object away from the clamped player x.
		position.x = playerX-leftPadding;
		transform.position = position;
	}
}
