/*
 * Routes AC's button and axis queries through remappable keyboard bindings and a Rewired player,
 * and stores those bindings in PlayerPrefs. Awake keeps the object across scenes, installs only
 * the button-down delegate and loads the saved keys. After each scene load, all four delegates are
 * installed, except on Xbox One. Button-down combines the mapped KeyCode with Rewired, and the
 * other queries use Rewired in Direct movement mode and AC's own input otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class InputManagerOverride : MonoBehaviour
{
	public int playerId;

	private Rewired.Player player;

	public IDictionary<string, List<string>> keys;

	public InputManagerOverride()
	{
		// Each entry holds the current key, then the default key, then the input name. GetKey
		// falls back to the default, and CustomGetButtonDown parses the current key as a KeyCode
		// name.
		keys = new Dictionary<string, List<string>>
		{
			{
				"Inventory",
				new List<string> { "I", "I", "Inventory" }
			},
			{
				"Journal",
				new List<string> { "J", "J", "Journal" }
			},
			{
				"JournalPreviousEntry",
				new List<string> { "A", "A", "JournalPreviousEntry" }
			},
			{
				"JournalNextEntry",
				new List<string> { "Q", "Q", "JournalNextEntry" }
			},
			{
				"EndCutscene",
				new List<string> { "X", "X", "EndCutscene" }
			},
			{
				"Map",
				new List<string> { "M", "M", "Map" }
			}
		};
	}

	private void Start()
	{
		player = Rewired.ReInput.players.GetPlayer(playerId);
	}

	public void RefreshKeys()
	{
		// Runs Awake again: the object is marked persistent again, the button-down delegate is
		// reinstalled and the bindings are reloaded from PlayerPrefs.
		Awake();
	}

	private void OnEnable()
	{
		// Because of this subscription, OnSceneLoaded runs after every later scene load while the
		// object persists.
		SceneManager.sceneLoaded += OnSceneLoaded;
		// OnEnable runs before Start, so the Rewired player is first fetched here.
		if (player == null)
		{
			player = Rewired.ReInput.players.GetPlayer(playerId);
		}
	}

	public void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		// On Xbox One, AC's own handlers stay in place. On every other platform, all four query
		// delegates are replaced.
		if (!PlatformTools.IsXboxOne())
		{
			AC.KickStarter.playerInput.InputGetButtonDownDelegate = CustomGetButtonDown;
			AC.KickStarter.playerInput.InputGetButtonUpDelegate = CustomGetButtonUp;
			AC.KickStarter.playerInput.InputGetButtonDelegate = CustomGetButton;
			AC.KickStarter.playerInput.InputGetAxisDelegate = CustomGetAxis;
		}
	}

	private void Awake()
	{
		// Keeps this object, its bindings and its sceneLoaded subscription alive across scene
		// loads.
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		// If AC's player input is not available yet, nothing is installed here. OnSceneLoaded
		// installs the delegates later, but the bindings keep their in-code values until LoadKeys
		// runs.
		if (AC.KickStarter.playerInput != null)
		{
			AC.KickStarter.playerInput.InputGetButtonDownDelegate = CustomGetButtonDown;
			LoadKeys();
		}
	}

	private bool CustomGetButtonDown(string buttonName)
	{
		// On any console platform, every button reads as not pressed.
		if (PlatformTools.IsConsole())
		{
			return false;
		}
		// Names that are not in keys fall through to Unity's Input Manager at the end.
		if (keys.ContainsKey(buttonName))
		{
			try
			{
				// The current key is parsed as a KeyCode name, so "I" becomes KeyCode.I. An
				// unknown name throws ArgumentException, which the catch below logs before
				// returning false.
				bool keyDown = Input.GetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), keys[buttonName][0]));
				bool rewiredButtonDown = false;
				// Rewired presses count only in Direct movement mode and once the player is set.
				// The two results are OR-ed.
				if (AC.KickStarter.settingsManager.movementMethod == AC.MovementMethod.Direct && player != null)
				{
					rewiredButtonDown = player.GetButtonDown(buttonName);
				}
				return keyDown || rewiredButtonDown;
			}
			catch (ArgumentException ex)
			{
				Debug.Log(ex.Message);
				return false;
			}
		}
		return Input.GetButtonDown(buttonName);
	}

	private float CustomGetAxis(string AxisName)
	{
		// In Direct movement mode the axis comes from the Rewired player. Otherwise AC's own
		// InputGetAxis is called with isXboxControllerRequired set to true.
		if (AC.KickStarter.settingsManager.movementMethod == AC.MovementMethod.Direct)
		{
			return player.GetAxis(AxisName);
		}
		return AC.KickStarter.playerInput.InputGetAxis(AxisName, isXboxControllerRequired: true);
	}

	private bool CustomGetButton(string buttonName)
	{
		if (PlatformTools.IsConsole())
		{
			return false;
		}
		// Follows the same Direct-mode split as CustomGetAxis, and the button-up check below does
		// the same.
		if (AC.KickStarter.settingsManager.movementMethod == AC.MovementMethod.Direct)
		{
			return player.GetButton(buttonName);
		}
		return AC.KickStarter.playerInput.InputGetButton(buttonName, isXboxControllerRequired: true);
	}

	private bool CustomGetButtonUp(string buttonName)
	{
		if (PlatformTools.IsConsole())
		{
			return false;
		}
		if (AC.KickStarter.settingsManager.movementMethod == AC.MovementMethod.Direct)
		{
			return player.GetButtonUp(buttonName);
		}
		return AC.KickStarter.playerInput.InputGetButtonUp(buttonName, isXboxControllerRequired: true);
	}

	public void LoadKeys()
	{
		foreach (KeyValuePair<string, List<string>> binding in keys)
		{
			// The label object is looked up by name; for "Inventory" that name is
			// "RedefineInventoryKeyText".
			string labelName = "Redefine" + binding.Key + "KeyText";
			string boundKey = GetKey(binding.Key);
			// Writes the saved or default key into the current slot without saving it again.
			SetKey(binding.Key, boundKey, save: false);
			GameObject label = GameObject.Find(labelName);
			if (label != null)
			{
				label.transform.GetComponent<UnityEngine.UI.Text>().text = boundKey;
			}
		}
		Debug.Log("Key bindings loaded");
	}

	public string GetKey(string InputName)
	{
		if (keys.ContainsKey(InputName))
		{
			// The key is stored under "Input" plus the name, for example "InputMap". When nothing
			// is saved, the default is returned, and unknown names give an empty string.
			return PlayerPrefs.GetString("Input" + InputName, keys[InputName][1]);
		}
		return "";
	}

	public bool KeyAlreadyAssigned(string InputName, string AssignedKey)
	{
		foreach (KeyValuePair<string, List<string>> binding in keys)
		{
			// Only the current keys of other inputs are compared, so choosing an input's own key
			// again is not a clash. The comparison is exact and case-sensitive.
			if (binding.Key != InputName && binding.Value[0] == AssignedKey)
			{
				return true;
			}
		}
		return false;
	}

	public bool SetKey(string InputName, string AssignedKey, bool save = true)
	{
		if (keys.ContainsKey(InputName))
		{
			keys[InputName][0] = AssignedKey;
			// When save is false, as LoadKeys passes, only the in-memory current key changes.
			if (save)
			{
				SaveKey(InputName, AssignedKey);
			}
			return true;
		}
		Debug.Log("Cannot find input" + InputName + " for key assignment");
		return false;
	}

	public void SaveKey(string InputName, string AssignedKey)
	{
		// PlayerPrefs.SetString keeps the value in memory; Unity writes it to disk on quit or on
		// PlayerPrefs.Save.
		PlayerPrefs.SetString("Input" + InputName, AssignedKey);
	}

	public void ResetToDefault()
	{
		foreach (KeyValuePair<string, List<string>> binding in keys)
		{
			// Copies each default into the current slot and saves it. LoadKeys then reads those
			// saved values back and refreshes the labels.
			binding.Value[0] = binding.Value[1];
			SaveKey(binding.Key, binding.Value[0]);
		}
		LoadKeys();
	}
}
