/*
 * Toggles the assigned Animator between 0.4× and normal 1× playback speed.
 */
using UnityEngine;

public class BikeSlowdown : MonoBehaviour
{
    public Animator BikeAnimator;

    void SlowDown()
    {
        BikeAnimator.speed = 0.4f;
    }

    void RestoreSpeed()
    {
        BikeAnimator.speed = 1f;
    }
}
