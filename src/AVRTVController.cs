/*
 * Collects up to maxDigits digits, entered one at a time, and reports the progress and the result
 * through AC local integer variables. SetDigit writes the count of stored digits to variable 8.
 * SetLazerman3000VChannel combines the first four digits into one decimal number in variable 7.
 * ResetDigits sets both variables back to 0.
 */
using UnityEngine;
using AC;
using Rewired.ComponentControls.Effects;


public class AVRTVController : MonoBehaviour
{
	public int maxDigits = 4;
	public int currentDigit;
	public int[] chosenDigits;

	public void Start()
	{
		chosenDigits = new int[maxDigits];
	}

	public void SetSportsChannel()
	{
	}

	public void SetNewsChannel()
	{
	}

	public void SetLazerman3000VChannel()
	{
		// chosenDigits must hold at least four entries, so maxDigits must be 4 or more.
		int digit1 = chosenDigits[0];
		int digit2 = chosenDigits[1];
		int digit3 = chosenDigits[2];
		int digit4 = chosenDigits[3];

		// For example, digits 1, 2, 0, 5 give 1000 + 200 + 0 + 5 = 1205.
		int result = (digit1*1000) + (digit2*100) + (digit3*10) + digit4;
		LocalVariables.SetIntegerValue(7, result);
	}

	public void ResetDigits()
	{
		currentDigit = 0;
		LocalVariables.SetIntegerValue(7, 0);
		LocalVariables.SetIntegerValue(8, 0);
	}

	public void SetDigit(int digit)
	{
		// Digits past maxDigits are ignored until ResetDigits.
		if (currentDigit < maxDigits)
		{
			chosenDigits [currentDigit++] = digit;
		}
		LocalVariables.SetIntegerValue(8, currentDigit);
	}
}
