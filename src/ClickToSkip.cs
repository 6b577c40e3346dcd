/*
 * Plays the outro cutscene on the first left mouse press or InteractionA press.
 */
using UnityEngine;
using AC;

public class ClickToSkip : MonoBehaviour
{
    public Cutscene outroCutscene;
    bool disableClick;

    public void OnStart()
    {
    }

    void Update()
    {
        if(Input.GetKey("mouse 0") || KickStarter.playerInput.InputGetButtonDown("InteractionA", false, false) )
        {
            // disableClick is never reset, so the cutscene starts at most once.
            if (!disableClick)
            {
                disableClick = true;
                outroCutscene.Interact();
            }
        }
    
    }
}
