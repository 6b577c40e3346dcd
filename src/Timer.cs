/*
 * Adds frame time and writes it every frame as minutes, seconds and hundredths. For example, 75.25
 * seconds shows as 01 : 15 : 025.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
    public Text timerLabel;
    private float time;

    private void Update() {
        time += Time.deltaTime;

        float minutes = Mathf.Floor(time / 60);
        float seconds = Mathf.Floor(time % 60);
        float fraction = Mathf.Floor((time * 100) % 100);
        timerLabel.text = string.Format("{0:00} : {1:00} : {2:000}", minutes, seconds, fraction);
    }
}
