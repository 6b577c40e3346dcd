/*
 * Shows and hides a dating menu canvas and a chat menu object, translating a label on each as it
 * opens, and picks one of sixteen avatar sprites by number for a shared Image. The toggle methods
 * only flip the active state of the assigned objects, so those fields must be set in the Inspector
 * before any of them run.
 */
using UnityEngine;
using AC;
using UnityEngine.UI;

public class ChatCanvasHandler : MonoBehaviour
{
    public GameObject menu;

    /// <summary>
    /// Sprites for avatar numbers 0 to 15, chosen by SetAvatar; avatar0 is also the fallback for
    /// any other number.
    /// </summary>
    public Sprite avatar0;
    public Sprite avatar1;
    public Sprite avatar2;
    public Sprite avatar3;
    public Sprite avatar4;
    public Sprite avatar5;
    public Sprite avatar6;
    public Sprite avatar7;
    public Sprite avatar8;
    public Sprite avatar9;
    public Sprite avatar10;
    public Sprite avatar11;
    public Sprite avatar12;
    public Sprite avatar13;
    public Sprite avatar14;
    public Sprite avatar15;

    public Image avatarImage;
    
    public GameObject DatingMenuCanvas;

    public void TurnOnDatingMenu()
    {
        DatingMenuCanvas.SetActive(true);
        TranslationTools.TranslateLabel("DatingLogout", "DatingLogoutDialogueLine");
    }
    public void TurnOffDatingMenu()
    {
        DatingMenuCanvas.SetActive(false);
    }
    private void TurnOnChat()
    {
        menu.SetActive(true);
        TranslationTools.TranslateLabel("PrintLabel", "DatingPrintDialogueLine");
    }

    private void TurnOffChat()
    {
        menu.SetActive(false);
    }

    /// <summary>
    /// Maps a number to its sprite field; a number outside 0 to 15, such as -1 or 16, takes the
    /// default case and shows avatar0.
    /// </summary>
    private void SetAvatar(int avatarNumber) {
        Sprite avatar;
        switch (avatarNumber) {
            case 0: {avatar = avatar0; break;}
            case 1: {avatar = avatar1; break;}
            case 2: {avatar = avatar2; break;}
            case 3: {avatar = avatar3; break;}
            case 4: {avatar = avatar4; break;}
            case 5: {avatar = avatar5; break;}
            case 6: {avatar = avatar6; break;}
            case 7: {avatar = avatar7; break;}
            case 8: {avatar = avatar8; break;}
            case 9: {avatar = avatar9; break;}
            case 10: {avatar = avatar10; break;}
            case 11: {avatar = avatar11; break;}
            case 12: {avatar = avatar12; break;}
            case 13: {avatar = avatar13; break;}
            case 14: {avatar = avatar14; break;}
            case 15: {avatar = avatar15; break;}
            default: {avatar = avatar0; break;}
        }
        
        this.avatarImage.sprite = avatar;
    }
}
