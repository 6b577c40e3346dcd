/*
 * Dresses a walking pedestrian as one of four people and drives its cutscenes through scene local
 * variables. GetRandomPerson picks the person, swaps in the matching animator controller and
 * starts that person's footstep cutscene. It stores the person in local integer 7 and a random
 * side in local boolean 6. PlaceMarker reads the side and StartConversation reads the person, so
 * both rely on GetRandomPerson having run first.
 */
using UnityEngine;

public class PeopleWalker : MonoBehaviour
{
    public RuntimeAnimatorController p0Controller;
    public RuntimeAnimatorController p1Controller;
    public RuntimeAnimatorController p2Controller;
    public RuntimeAnimatorController p3Controller;

    int maxControllers = 4;

    int previousPersonId = -1;
    public GameObject spriteChild;
    public GameObject landingMarker;

    public AC.Cutscene[] conversations;
    public AC.Cutscene[] footstepSoundsCutscenes;

    void GetRandomPerson()
    {
        int personId = Random.Range(0, maxControllers);
        // A repeat of the last person steps to the next one with wrap-around: a previous 3 and a
        // roll of 3 give (3 + 1) % 4 = 0.
        if (previousPersonId == personId)
        {
            personId = (personId + 1) % maxControllers;
        }

        previousPersonId = personId;

       RuntimeAnimatorController rt = p0Controller;

        switch (personId)
        {
            case 0:
                rt = p0Controller;
                break;
            case 1:
                rt = p1Controller;
                break;
            case 2:
                rt = p2Controller;
                break;
            case 3:
                rt = p3Controller;
                break;
        }

        spriteChild.GetComponent<Animator>().runtimeAnimatorController = rt;

        //we use personID as the scriptdata for the footstep sounds. Thus off to -> footstepSoundsCutscenes -> varible invocation
        footstepSoundsCutscenes[personId].Interact();

        AC.LocalVariables.SetIntegerValue(7, personId);

        int side = Random.Range(0, 2);

        if(side == 0)
        {
            AC.LocalVariables.SetBooleanValue(6, true);
        }
        else
        {
            AC.LocalVariables.SetBooleanValue(6, false);
        }
    }

    void PlaceMarker()
    {
        float offset = 5;
        bool left = AC.LocalVariables.GetBooleanValue(6);

        if(left == true)
        {
            offset = offset * -1;
        }

        // Places the marker 5 units to the chosen side and 5 units below, using this object's
        // local coordinates as the marker's own local position.
        landingMarker.transform.localPosition = new Vector3(transform.localPosition.x + offset, transform.localPosition.y - 5, transform.localPosition.z);

    }

    void StartConversation()
    {
        int personId = AC.LocalVariables.GetIntegerValue(7);
        conversations[personId].Interact();
    }
}
