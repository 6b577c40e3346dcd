/*
 * Swaps the walk and run speed scales of thePlayer's AC.Player. SetSpeed saves the current values
 * and applies the inspector ones, and RestoreSpeed writes the saved values back, so it must follow
 * SetSpeed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerSpeedSelector : MonoBehaviour {

    public float walkSpeedScale;
    public float runSpeedScale;
    public float originalWalkSpeedScale;
    public float originalRunSpeedScale;
    public GameObject thePlayer;
    
    private void RestoreSpeed() {
        thePlayer.GetComponent<AC.Player>().walkSpeedScale = originalWalkSpeedScale;
        thePlayer.GetComponent<AC.Player>().runSpeedScale = originalRunSpeedScale;
    }

    private void SetSpeed() {
        originalWalkSpeedScale = thePlayer.GetComponent<AC.Player>().walkSpeedScale;
        originalRunSpeedScale = thePlayer.GetComponent<AC.Player>().runSpeedScale;
        thePlayer.GetComponent<AC.Player>().walkSpeedScale = walkSpeedScale;
        thePlayer.GetComponent<AC.Player>().runSpeedScale = runSpeedScale;
    }
}
