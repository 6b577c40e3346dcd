/*
 * Plays the Animator state "splash" at random intervals. Each wait of 0.75 to 2.8 seconds ends by
 * playing the animation and starting the next wait, with no end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomWaterSplash : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(WaitForSplashAnim());
    }
    void SplashAnim(){
        GetComponent<Animator>().Play("splash");
        StartCoroutine(WaitForSplashAnim());
    }
    IEnumerator WaitForSplashAnim(){
        yield return new WaitForSeconds(Random.Range(.75f,2.80f));
        SplashAnim();
    }
}
