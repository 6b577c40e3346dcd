using UnityEngine;

public partial class EpisodeSwitcher : MonoBehaviour
{
    public int[] currentEpisodeSequence;
    public int currentClip = 0;
    private void Start() {
        GetEpisode(11);
    }

    private void Update() {
    }

    public void PlayEpisode() {
        currentEpisodeSequence = GetEpisode(AC.LocalVariables.GetIntegerValue(7));
        currentClip = 0;
        AC.LocalVariables.SetBooleanValue(10, true);
    }

    /// <summary>
    /// Call PlayEpisode first. Each call hands one clip, then advances; calling after the last clip
    /// indexes past the array and throws.
    /// </summary>
    public void PlayNextClip() {
        AC.LocalVariables.SetIntegerValue(11, currentEpisodeSequence[currentClip]);
        currentClip++;
        // The flag clears exactly after the final clip.
        if (currentClip == currentEpisodeSequence.Length) {
            AC.LocalVariables.SetBooleanValue(10, false);
        }
    }
}
