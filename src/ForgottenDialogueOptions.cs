/*
 * A serializable wrapper around a list of integers, so Unity's serializer can store it as a field.
 */
using System;
using System.Collections.Generic;
using AC;
using UnityEngine;

[Serializable]
public class ForgottenDialogueOptions
{
    public List<int> items;
}
