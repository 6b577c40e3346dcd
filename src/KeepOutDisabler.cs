/*
 * Turns the moveOutOfPlayersWay flag on this object's AC NPC component off or on when its public
 * methods are called.
 */
using AC;
using UnityEngine;

public class KeepOutDisabler : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void DisableKeepOut()
	{
		base.transform.GetComponent<NPC>().moveOutOfPlayersWay = false;
	}

	public void EnableKeepOut()
	{
		base.transform.GetComponent<NPC>().moveOutOfPlayersWay = true;
	}
}
