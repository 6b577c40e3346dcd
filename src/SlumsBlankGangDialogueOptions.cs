/*
 * Holds a cutscene and a list of child dialogue option numbers, with no behavior.
 */
using System.Collections.Generic;
using UnityEngine;
using AC;

public class SlumsBlankGangDialogueOptions : MonoBehaviour
{

    public Cutscene MarkDialogueOptionAsUnread;
    public List<int> ChildDialogueOptions;
}
