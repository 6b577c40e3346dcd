/*
 * Uses the same player-driven shadow placement as the other variants, gated on global boolean 75.
 * After TriggerRotation, it also tilts the shadow each frame toward xRotation around its x axis.
 */
using UnityEngine;
using AC;
public class MoveableShadow_Backyard : MoveableShadow
{

    public int yDirection;
    public float yCompensation;

    public bool mustRotate;
    public float xRotation;
    public float rotationSpeed;

    private void Update()
    {
        if (GlobalVariables.GetBooleanValue(75 /* isPlayerVisible */, true))
        {
            MovePlayer();
            if (mustRotate) { RotateForElevator(); }
        }
    }

    protected void MovePlayer()
    {
        Vector3 playerPos        = KickStarter.player.transform.localPosition;

        x_comp              = xCompensation * -playerPos.x + zCompensation * zOnXInfluence;
        z_comp              = yCompensation * playerPos.y;

        Vector3 newPos          = new Vector3(yDirection * (zMultiplier + z_comp) + offsetCorrection.x, offsetCorrection.y, xDirection * (xMultiplier * playerPos.x + x_comp) + offsetCorrection.z);
        // offsetFineTuning is scaled down tenfold before it is added.
        gameObject.transform.localPosition  = newPos + offsetFineTuning / 10;
        
        CopySprite();
    }

    public void RotateForElevator()
    {
        // Tilts toward xRotation, keeping the current yaw and roll.
        Vector3 newRot = new Vector3(xRotation, transform.eulerAngles.y, transform.eulerAngles.z);
        float step = rotationSpeed * Time.deltaTime;
        // RotateTowards turns at most rotationSpeed degrees per second and stops on the target
        // without overshooting.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(newRot), step);
    }

    public void TriggerRotation()
    {
        // mustRotate stays set from here on, so the tilt keeps being applied on every frame where
        // the player is visible.
        mustRotate = true;
    }
}
