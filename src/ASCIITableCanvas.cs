using UnityEngine;

/// <summary>
/// The ASCII-table close-up: its scroll-down button and its page-flip sound.
/// </summary>
public class ASCIITableCanvas : MonoBehaviour
{
    public GameObject scrollDownButton;
    public AudioSource flipSound;

    public void SetScrollDownButtonState(bool state)
    {
        scrollDownButton.SetActive(state);
    }

    public void FlipSound()
    {
        flipSound.Play();
    }
}
