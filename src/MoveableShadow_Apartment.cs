/*
 * Each frame in which global boolean 75 is true, it places a shadow from the player's local
 * position, using fields inherited from MoveableShadow. It can also ease the shadow's scale toward
 * a shrunk or enlarged size; TriggerShrink and TriggerEnlarge choose which.
 */
using UnityEngine;
using AC;
public class MoveableShadow_Apartment : MoveableShadow
{

    public int yDirection;
    public float yCompensation;

    public bool mustShrink;
    public bool mustEnlarge;

    public float xRotationIn;
    public float xRotationOut;
    public float rotationSpeed;
    public float shrinkSpeed;
    public float enlargeSpeed;

    public Vector3 shrinkedSize;
    public Vector3 enlargedSize;


    private void Update()
    {
        if (GlobalVariables.GetBooleanValue(75 /* isPlayerVisible */, true))
        {
            MovePlayer();
            if (mustShrink)  { Shrink(); }
            if (mustEnlarge) { Enlarge(); }
        }
    }

    protected void MovePlayer()
    {
        Vector3 playerPos        = KickStarter.player.transform.localPosition;

        // x_comp and z_comp are inherited fields, and they are overwritten every frame here.
        x_comp              = xCompensation * -playerPos.x + zCompensation * zOnXInfluence;
        z_comp              = yCompensation * playerPos.y;

        // The player's x drives the shadow's z. The player's y feeds the shadow's x through
        // z_comp. The shadow's y comes only from offsetCorrection.y.
        Vector3 newPos          = new Vector3(yDirection * (zMultiplier + z_comp) + offsetCorrection.x, offsetCorrection.y, xDirection * (xMultiplier * playerPos.x + x_comp) + offsetCorrection.z);
        gameObject.transform.localPosition  = newPos + offsetFineTuning / 10;

        CopySprite();

    }



    public void Shrink(){
        float step = shrinkSpeed * Time.deltaTime;
        // Lerp with step = speed × deltaTime closes part of the remaining gap each frame. The
        // target is reached exactly only when step reaches 1, because Lerp clamps t.
        this.transform.localScale = Vector3.Lerp(this.transform.localScale, shrinkedSize, step);
    }

    public void Enlarge(){
        float step = enlargeSpeed * Time.deltaTime;
        this.transform.localScale = Vector3.Lerp(this.transform.localScale, enlargedSize, step);
    }

    public void TriggerShrink()
    {
        // Clearing the other flag stops both easings from writing localScale in the same frame.
        mustEnlarge = false;
        mustShrink = true;
    }

    public void TriggerEnlarge()
    {
        mustShrink = false; 
        mustEnlarge = true;
    }
}
