/*
 * Deactivates its own GameObject at Start, in every build and platform.
 */
using UnityEngine;

public class DisableOnEditor : MonoBehaviour
{
	private void Start()
	{
		base.gameObject.SetActive(false);
	}
}
