/*
 * Lowers an audio source's volume each frame until it is silent, then stops it; StartFadeOut fades
 * this object's own source over one second.
 */
using System.Collections;
using UnityEngine;

public class AudioFadeOut : MonoBehaviour
{
    public static IEnumerator FadeOut(AudioSource audioSource, float FadeTime) {
        float startVolume = audioSource.volume;

        while (audioSource.volume > 0) {
            // E.g. FadeTime 2 at 50 fps removes a hundredth of the start volume per frame.
            audioSource.volume -= startVolume * Time.deltaTime / FadeTime;
            yield return null;
        }
        
        audioSource.Stop();
        audioSource.volume = 0;
    }

    public void StartFadeOut() {
        StartCoroutine(FadeOut(transform.GetComponent<AudioSource>(), 1f));
    }
}
