using UnityEngine;
using AC;
using UnityEngine.Audio;


/// <summary>
/// Sets the music volume from the player's x position between two markers.
/// </summary>
public class SlumsMusicMixer : MonoBehaviour
{
    public GameObject LeftMarker;
    public GameObject RightMarker;

    private Vector3 leftPos;
    private Vector3 rightPos;

    public float initialMusicVolume;
    public float currentMusicVolume;
    public float positionalMusicVolume;
    public float xDistance;
    public float xPlaneSize;
    public float maxPunkVolumeDelta;
    public float distancePercentage;
    public float distanceMultiplier;

    public AudioMixer masterMixer;

    void Start()
    {

        //get markers
        leftPos = LeftMarker.transform.position;
        rightPos = RightMarker.transform.position;

        //backup current music volume
        initialMusicVolume = Options.GetMusicVolume();

        //calculate plane
        xPlaneSize = rightPos.x - leftPos.x;

        //needed for volume mixer
        masterMixer = Resources.Load("Master") as AudioMixer;

    }

    void Update()
    {

        // LocalVariable 18 == true means in the middle of a scene. Meaning we don't want to interfere with OnStart script
        // Also used for when the player goes to the skill tree.

        if (LocalVariables.GetBooleanValue(18) == false)
        {
            //backup current music volume
            initialMusicVolume = Options.GetMusicVolume();

            RecalcPunkVolume();
        }

    }

    void RecalcPunkVolume()
    {
        Player player = KickStarter.player;

        if (player != null)
        {


            //add the offset. Since the negative offset of Left Marker is the negative help benchmark
            float xPos = player.transform.position.x + Mathf.Abs(leftPos.x);

            //get distance relative to the left/right focus marker
            xDistance = RightMarker.transform.position.x - xPos;

            // Maps distances in the range from leftPos.x to rightPos.x onto 0 up to the full music
            // volume; equal marker x values would divide by zero.
            positionalMusicVolume = map(xDistance, leftPos.x, rightPos.x, 0, initialMusicVolume);
            KickStarter.music.SetVolume(positionalMusicVolume);

        }

    }

    void ResetVolume()
    {
        Debug.Log("Reset volume");
        initialMusicVolume = Options.GetMusicVolume();
        KickStarter.music.SetVolume(initialMusicVolume);
    }

    /// <summary>
    /// Linear rescale; for example map(5, 0, 10, 0, 1) gives 0.5, and values outside the input
    /// range are not clamped.
    /// </summary>
    float map(float x, float in_min, float in_max, float out_min, float out_max)
    {
        return (x - in_min) * (out_max - out_min) / (in_max - in_min) + out_min;
    }

}
