/*
 * Places the shadow the same way as the bike variant, with no fine-tuning offset. It runs each
 * frame while global boolean 75 is true, then copies the sprite.
 */
using UnityEngine;
using AC;
public class MoveableShadow_PillStreet : MoveableShadow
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

        // Example: with xCompensation 0.5 and player x 4, x_comp is -2 plus zCompensation ×
        // zOnXInfluence.
        x_comp              = xCompensation * -playerPos.x + zCompensation * zOnXInfluence;
        z_comp              = yCompensation * playerPos.y;

        Vector3 newPos          = new Vector3(yDirection * (zMultiplier + z_comp) + offsetCorrection.x, offsetCorrection.y, xDirection * (xMultiplier * playerPos.x + x_comp) + offsetCorrection.z);
        gameObject.transform.localPosition  = newPos;
        
        CopySprite();
    }

}
