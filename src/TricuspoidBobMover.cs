/*
 * Moves child copies of bob along a three-cusp curve around (xCenter, yCenter). StartFx spawns
 * bobNumber children and Update places each one every frame, spaced by the tIncrements entry that
 * wobbleSwitch selects. Appear and Disappear slide yCenter by appearSpeed per frame from -20 to
 * the resting height saved in Start. StopFx destroys the children.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TricuspoidBobMover : MonoBehaviour {
    public GameObject bob;
    public int bobNumber;
    public float[] tIncrements;
    public float aIncrement;
    public bool fxEnabled;
    public float rotationAmount;
    public float aWobAmount;
    public float bWobAmount;
    public float a;
    public float t;
    public float xCenter;
    public float yCenter;
    public int wobbleSwitch;
    public float appearSpeed;
    private float appearOffset;
    public bool isAppearing;
    public bool isDisappearing;

    void Start() {
        // The inspector yCenter is the resting height; the effect starts at a y of -20 and Appear
        // raises it there.
        appearOffset = yCenter;
        yCenter = -20;
    }
    public void StartFx() {
        Debug.Log("Started bobs");
        CreateBobs();
        fxEnabled = true;
    }
    public void StopFx() {
        foreach (Transform child in transform) {
            Destroy(child.gameObject);
        }
        fxEnabled = false;
    }
    public void NextMovement() {
        // Each call selects the next spacing in tIncrements; the call that passes the last entry
        // makes MoveBobs throw out of range.
        wobbleSwitch++;
    }
    void Update() {
        if (fxEnabled) {
            MoveBobs();
            if(isAppearing) {
                MoveTowardsCenter();
            } else if (isDisappearing) {
                MoveAway();
            }
        }
    }

    public void MoveTowardsCenter() {
        yCenter += appearSpeed;
        // Stops within 0.2 of the resting height, so appearSpeed must point toward that height and
        // be small enough not to step past the band.
        if (Mathf.Abs(yCenter - appearOffset) <= 0.2f) {
            isAppearing = false;
        }
    }
    public void MoveAway() {
        yCenter += appearSpeed;
        // Disappearing keeps the same direction until 20 units past the resting height, then snaps
        // back to -20, ready for the next Appear.
        if (Mathf.Abs(yCenter - appearOffset) >= 20) {
            isDisappearing = false;
            yCenter = -20;
        }
    }
    private void CreateBobs() {
        for (int i = 0; i < bobNumber; i++) {
            Instantiate(bob, transform, true);
        }
    }

    public void Appear() {
        isAppearing = true;
        isDisappearing = false;
    }
    public void Disappear() {
        isDisappearing = true;
        isAppearing = false;
    }

    private void MoveBobs() {
        float tCurrent = t;
        float aCurrent = a;
        foreach (Transform child in transform) {
            var pos = transform.position;
            // Curve point at parameter tCurrent scaled by aCurrent. For example, a = 1 and t = 0
            // give (xCenter + 3, yCenter).
            pos.x = xCenter + (aCurrent * (2 * Mathf.Cos(tCurrent) + Mathf.Cos(2 * tCurrent)));
            pos.y = yCenter + (aCurrent * (2 * Mathf.Sin(tCurrent) - Mathf.Sin(2 * tCurrent)));
            child.transform.position = pos;
            tCurrent += tIncrements[wobbleSwitch];
            aCurrent += aIncrement;
        }
        t += rotationAmount;
        // aIncrement swings between -bWobAmount and +bWobAmount, so the size spread between bobs
        // pulses over time. It replaces any inspector value from the first frame on.
        aIncrement = bWobAmount * Mathf.Cos(Time.time * aWobAmount);
    }
}
