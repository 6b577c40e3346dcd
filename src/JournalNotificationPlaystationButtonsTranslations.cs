/*
 * Holds per-language button labels that JournalNotificationMapInputKey reads on PS4 at the
 * language index minus one.
 */
using UnityEngine;

public class JournalNotificationPlaystationButtonsTranslations : MonoBehaviour 
{
	public string[] translations;
}
