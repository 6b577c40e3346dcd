/*
 * Places the shadow each frame from the player's local position and skips this while global
 * boolean 75 is false. The result is nudged by a tenth of offsetFineTuning before CopySprite runs.
 */
using UnityEngine;
using AC;
public class MoveableShadow_Docks : MoveableShadow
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

        // Example: with xDirection 1, xMultiplier 1, both compensations 0 and player x 2, the z
        // component is 2 + offsetCorrection.z.
        Vector3 newPos          = new Vector3(yDirection * (zMultiplier + z_comp) + offsetCorrection.x, offsetCorrection.y, xDirection * (xMultiplier * playerPos.x + x_comp) + offsetCorrection.z);
        gameObject.transform.localPosition  = newPos + offsetFineTuning / 10;

        CopySprite();

    }
}
