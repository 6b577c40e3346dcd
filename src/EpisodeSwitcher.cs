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

    /// <summary>
    /// No episode data exists, so an episode's clips are the decimal digits of its number, in
    /// order: 1234 plays clips 1, 2, 3, 4 and 0 plays clip 0.
    /// </summary>
    public int[] GetEpisode(int episode) {
        string digits = episode.ToString();
        int[] clips = new int[digits.Length];
        for (int i = 0; i < digits.Length; i++) {
            clips[i] = digits[i] - '0';
        }
        return clips;
    }
}
