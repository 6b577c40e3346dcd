/*
 * Each frame that global boolean 75 is true, it places the shadow from the player's local
 * position, then copies the sprite. Player x maps onto shadow z, and player y onto shadow x.
 */
using UnityEngine;
using AC;

public class MoveableShadow_Bike : MoveableShadow
{
    public int yDirection;
    public float yCompensation;

    private void Update()
    {
        if (GlobalVariables.GetBooleanValue(75 /* isPlayerVisible */, true))
        {
            MovePlayer();
        }
    }

    protected void MovePlayer()
    {
        Vector3 playerPos        = KickStarter.player.transform.localPosition;

        x_comp              = xCompensation * -playerPos.x + zCompensation * zOnXInfluence;
        z_comp              = yCompensation * playerPos.y;

        Vector3 newPos          = new Vector3(yDirection * (zMultiplier + z_comp) + offsetCorrection.x, offsetCorrection.y, xDirection * (xMultiplier * playerPos.x + x_comp) + offsetCorrection.z);
        // The computed position is used as is, with none of the offsetFineTuning / 10 that some
        // other variants add.
        gameObject.transform.localPosition  = newPos;

        CopySprite();

    }
}
