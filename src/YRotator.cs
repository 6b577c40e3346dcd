/*
 * Exposes logo zoom settings to the inspector: a size limit, a growth factor, two audio sources,
 * an outro cutscene and a camera. triggerYZoom and Update have empty bodies, so these values are
 * only stored here.
 */
using UnityEngine;

public class YRotator : MonoBehaviour {
    public float maxY = 0.8f;
    public float accelTreshold = 0.4f;
    public bool startZoom = false;
    public float maxLogoSize = 0.9f;
    public float logoGrowFactor = 0.000001f;
    public float increment;
    public int animationState = 0;
    public GameObject logo;
    public AC.Cutscene outroCutscene;
    public AudioSource logoFx1, logoFx2;
    int tickerFinalBuzz = 0;
    bool logoFx2Played = false;
    bool disableClick = false;
    public GameObject mainCamera;

    public void triggerYZoom() {
    }

    void Update()
    {
    }

}
