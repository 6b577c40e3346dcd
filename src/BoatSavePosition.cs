/*
 * Saves the player's x and y into local float variables 0 and 1, and later puts this object back
 * at them with z set to zero.
 */
using UnityEngine;

public class BoatSavePosition : MonoBehaviour {
	public GameObject ThePlayer;
	public GameObject ThePlayerSprite;

	private void RestorePosition(){
		transform.position = new Vector3(AC.LocalVariables.GetFloatValue(0), AC.LocalVariables.GetFloatValue(1), 0);
	}

	private void SavePosition(){
		AC.LocalVariables.SetFloatValue(0, ThePlayer.transform.position.x);
		AC.LocalVariables.SetFloatValue(1, ThePlayer.transform.position.y);	
	}
}
