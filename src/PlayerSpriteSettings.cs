/*
 * Chooses small or default player sprites. It stores the choice in global boolean 316, runs the
 * matching ActionListAsset loaded from Resources, and then sets the player's two speed scales.
 */
using AC;
using UnityEngine;

public class PlayerSpriteSettings : MonoBehaviour {
    public string PlayerName;
    public bool UseSmallSprites;

    /// <summary>
    /// These are private and not serialized, so they don't appear in the Inspector; changing them
    /// means changing these initializers.
    /// </summary>
    private float SmallPlayerWalkSpeed = 4.75f;
    private float SmallPlayerRunSpeed = 4.75f;
    private float DefaultPlayerWalkSpeed = 5.5f;
    private float DefaultPlayerRunSpeed = 5.5f;

    public void InitPlayerSprites()
    {
        // Set global, since this is referenced later in OnStart actions to override player's walk speed
        GlobalVariables.SetBooleanValue(316 /* PlayerSpriteController_isPlayerSmall */, UseSmallSprites, true);

        // Set the sprite settings for inspector objects
        if (UseSmallSprites) {
            Debug.Log("[PlayerSpriteSettings] using small sprites.");
            // Small sprites pass 4.75 for both speeds and default sprites pass 5.5 for both, so
            // walking and running end up at the same rate either way.
            setPlayerSprites("PlayerSpriteSettings_NathanSetSmallSprites",
                             SmallPlayerRunSpeed,
                             SmallPlayerRunSpeed);
        } else {
            Debug.Log("[PlayerSpriteSettings] using default sprites.");
            setPlayerSprites("PlayerSpriteSettings_NathanSetDefaultSprites",
                             DefaultPlayerWalkSpeed,
                             DefaultPlayerRunSpeed);
        }
    }

    private void setPlayerSprites(string   actionListName,
                                  float    walkSpeed,
                                  float    runSpeed)
    {
        GameObject playerObj      = KickStarter.player.gameObject;
        if (playerObj != null) {
            // Set walk and run speed
		    ActionListAsset asset = (ActionListAsset) Resources.Load("PlayerSpriteSettings/" + actionListName);
		    asset.Interact();

            // walkSpeed is written to runSpeedScale and runSpeed to walkSpeedScale. With the equal
            // pairs passed in, both scales get the same value.
            playerObj.transform.GetComponent<Player> ().runSpeedScale    = walkSpeed;

            // never run!
            playerObj.transform.GetComponent<Player> ().walkSpeedScale   = runSpeed;
        }
        else {
            Debug.Log("[Player Sprite Settings] Player is null!");
        }
    }
}
