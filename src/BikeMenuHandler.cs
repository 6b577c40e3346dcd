/*
 * Drives a two-slot destination menu that shows two consecutive locations, starting at location
 * index scrollOffset: 0 is slums, 1 is apartment and 2 is pill street. Start loads the animator
 * controllers from Resources and picks the starting offset. If the slums are locked, the offset
 * starts at 1 and the scroll buttons are hidden. RefreshGraphics fills each slot with its
 * animator, translated labels and distance. GotoDestination writes the chosen place to local
 * string 0 and then runs the action list.
 */
using UnityEngine;
using AC;
using UnityEngine.UI;

public class BikeMenuHandler : MonoBehaviour
{
	public GameObject buttonSlot0;
	public GameObject buttonSlot1;

	public UnityEngine.UI.Button buttonDown;
	public UnityEngine.UI.Button buttonUp;

	public RuntimeAnimatorController ApartmentAnimatorController;
	public RuntimeAnimatorController PillStreetAnimatorController;
	public RuntimeAnimatorController SlumsAnimatorController;

	public UnityEngine.UI.Text textDestination0;
	public UnityEngine.UI.Text textDistance0;
	public UnityEngine.UI.Text textDescription0;

	public UnityEngine.UI.Text textDestination1;
	public UnityEngine.UI.Text textDistance1;
	public UnityEngine.UI.Text textDescription1;

	public UnityEngine.UI.Text chooseYourDestinationTitle;

	public int scrollOffset;

	public ActionList GoToDestinationActionList;



	bool SlumsUnlocked()
	{
		// Slums access is read from AC global boolean 38.
		return GlobalVariables.GetBooleanValue (38, true);

	}

	public void Start()
	{
		ApartmentAnimatorController = Resources.Load("AnimatorControllers/BikeMenu/ApartmentAnimatorController") as RuntimeAnimatorController;
		PillStreetAnimatorController = Resources.Load("AnimatorControllers/BikeMenu/PillStreetAnimatorController") as RuntimeAnimatorController;
		SlumsAnimatorController = Resources.Load("AnimatorControllers/BikeMenu/SlumsAnimatorController") as RuntimeAnimatorController;

		if (SlumsUnlocked ()) 
		{
			// Offset 0 shows slums and apartment. Offset 1 shows apartment and pill street.
			scrollOffset = 0;
		} 
		else 
		{
			scrollOffset = 1;
		}

		RefreshGraphics ();

		TranslationTools.TranslateLabel ("TextDestination", "Label_ChooseYourDestination", false);

		if (SlumsUnlocked ()) 
		{
			Show (buttonDown);
			Show (buttonUp);
		} 
		else 
		{
			Hide (buttonDown);
			Hide (buttonUp);
		}
	}

	public void Hide(UnityEngine.UI.Button button)
	{
		// The button keeps its place in the layout but can be neither seen nor clicked. This needs
		// a CanvasGroup on the button.
		button.GetComponent<CanvasGroup> ().alpha = 0;
		button.GetComponent<CanvasGroup> ().blocksRaycasts = false;
	}

	public void Show(UnityEngine.UI.Button button)
	{
		button.GetComponent<CanvasGroup> ().alpha = 1;
		button.GetComponent<CanvasGroup> ().blocksRaycasts = true;
	}

	public void Update()
	{
	}

	public void ScrollDown()
	{
		HandleScroll (false);
	}

	public void ScrollUp()
	{
		HandleScroll (true);
	}

	public void RefreshGraphics()
	{
		RuntimeAnimatorController animatorController0 = GetLocationAnimatorControllers (scrollOffset);
		RuntimeAnimatorController animatorController1 = GetLocationAnimatorControllers (scrollOffset+1);


		string[] labels0 = GetLocationLabels (scrollOffset);

		string[] labels1 = GetLocationLabels (scrollOffset + 1);

		string[] distances = GetDistanceFromCurrentLocation ();

		Animator animator0 = buttonSlot0.GetComponent<Animator> ();
		animator0.runtimeAnimatorController = null;
		animator0.runtimeAnimatorController = animatorController0;
		textDestination0.text = labels0 [0];
		textDescription0.text = labels0 [1];

		Animator animator1 = buttonSlot1.GetComponent<Animator> ();
		animator1.runtimeAnimatorController = null;
		animator1.runtimeAnimatorController = animatorController1;
		textDestination1.text = labels1 [0];
		textDescription1.text = labels1 [1];

		// The distance array uses the same location indices as the slots, so offset 1 shows
		// distances[1] (apartment) and distances[2] (pill street).
		textDistance0.text = distances [scrollOffset];
		textDistance1.text = distances [scrollOffset + 1];
	}

	public void HandleScroll(bool direction)
	{
		
		// True moves forward, false moves back, and the offset is clamped to 0 and 1. For example,
		// ScrollUp at offset 1 gives 2, which is clamped back to 1, and the refresh still runs.
		if (direction) 
		{
			scrollOffset++;
			if (scrollOffset > 1)
			{
				scrollOffset = 1;
			}
		} 
		else 
		{
			scrollOffset--;
			if (scrollOffset < 0) 
			{
				scrollOffset = 0;
			}
		}
		RefreshGraphics ();
	}
	
	public string[] GetLocationLabels(int location)
	{
		// An index outside 0 to 2 leaves both labels null.
		string[] locationLabels = new string[2];
		switch (location) 
		{
		
		case 1: 
			//apartment
			locationLabels [0] = TranslationTools.GetTextString ("Label_Apartment0");
			locationLabels [1] = TranslationTools.GetTextString ("Label_Apartment1");
			break;
		case 2:
			//pillstreet
			locationLabels [0] = TranslationTools.GetTextString ("Label_PillStreet0");
			locationLabels [1] = TranslationTools.GetTextString ("Label_PillStreet1");
			break;
		case 0:
			//slums
			locationLabels [0] = TranslationTools.GetTextString ("Label_Slums0");
			locationLabels [1] = TranslationTools.GetTextString ("Label_Slums1");
			break;
		}

		return locationLabels;
	}



	RuntimeAnimatorController GetLocationAnimatorControllers (int location)
	{
		RuntimeAnimatorController animatorController;

		switch (location) 
		{
		
		case 1:
			//apartment
			animatorController = ApartmentAnimatorController;
			break;
		case 2:
			//pillstreet
			animatorController = PillStreetAnimatorController;
			break;
		case 0:
			//slums
			animatorController = SlumsAnimatorController;
			break;
		// Any unknown index falls back to the apartment animator.
		default:
			//apartment
			animatorController = ApartmentAnimatorController;
			break;
		}
		
		return animatorController;
	}

	public string[] GetDistanceFromCurrentLocation()
	{
		// The current place comes from AC global string 39. Any value other than the three cases
		// leaves every distance null.
		string currentLocation = GlobalVariables.GetStringValue (39, true, 0);
		// [slums, apartment, pillstreet]
		string[] distances = new string[3];

		switch (currentLocation) 
		{
			case "Bike":
				// At "Bike" the apartment is the nearest place, at 0.2km.
				distances [1] = "0.2km";
				distances [2] = "5.4km";
				distances [0] = "8.7km";
				break;
			case "PillStreet":
				distances [1] = "5.4km";
				distances [2] = "0.2km";
				distances [0] = "3.3km";
				break;
			case "Slums":
				distances [1] = "8.7km";
				distances [2] = "3.3km";
				distances [0] = "0.2km";
				break;
	
		}
		return distances;
	}

	public void GoToDestination0()
	{
		GotoDestination (true);
	}

	public void GoToDestination1()
	{
		GotoDestination (false);
	}

	public void GotoDestination(bool isButton0){
		// This matches the slot contents from RefreshGraphics. At offset 0, button 0 is slums and
		// button 1 is apartment; at offset 1, button 0 is apartment and button 1 is pill street.
		switch (scrollOffset) 
		{
		
		case 0:
			//SLUMS
			if (isButton0) 
			{
				//goto SLUMS
				LocalVariables.SetStringValue (0, "Slums");
			} 
			else 
			{
				//goto APARTMENT
				LocalVariables.SetStringValue (0, "Bike");
			}
			break;
		case 1:
			//PILL STREET
			if (isButton0) 
			{
				//goto APARTMENT
				LocalVariables.SetStringValue (0, "Bike");
			} 
			else 
			{
				//goto PILL STREET
				GlobalVariables.SetBooleanValue (32, true, true);
				// Choosing pill street also sets global boolean 32 to true before writing the
				// destination.
				LocalVariables.SetStringValue (0, "PillStreet");
			}
			break;
		}
		// The action list runs after the variable is written, and it still runs if the offset
		// matched no case.
		GoToDestinationActionList.Interact ();
	}
}
