/*
 * Drives the Xbox One gamer tag canvas: on Start it selects ButtonStart and then deactivates its
 * own object. Two helpers choose localized strings from the current culture name. GetHelloString
 * returns a hello label and falls back to English, while TranslatePressYLabel writes a press-Y
 * label into PressYText and leaves it unchanged for unmatched cultures.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Rewired;
using System.Globalization;

public class XboxOneMainMenuGamerTagCanvas : MonoBehaviour
{
    public GameObject GamerTagText;
    public GameObject PressYText;

    public GameObject XboxOneStorageManager;

    private Player player;
    public int playerId = 0;

    public GameObject MainMenuCanvas;
    public GameObject PlayerTagCanvas;
    public GameObject MainMenuController;

	/// <summary>
	/// Hello labels per language, set in the inspector and picked by GetHelloString.
	/// </summary>
	public string hello_label_en;
	public string hello_label_it;
	public string hello_label_fr;
	public string hello_label_es;
	public string hello_label_de;
	public string hello_label_pt;
	public string hello_label_ru;
	public string hello_label_zh;
	public string hello_label_jp;


	/// <summary>
	/// Matches whole culture names except for Chinese, so "fr-CA" gets the English label while both
	/// "zh-CN" and "zh-TW" match through Contains("zh").
	/// </summary>
	private string GetHelloString ()
	{
		SystemLanguage lang = Application.systemLanguage;
		string cultureName = CultureInfo.CurrentCulture.Name;

		if(cultureName == "it-IT")
		{
			return this.hello_label_it;
		}
		else if(cultureName == "fr-FR")
		{
			return this.hello_label_fr;
		}
		else if(cultureName == "es-ES")
		{
			return this.hello_label_es;
		}
		else if(cultureName == "de-DE")
		{
			return this.hello_label_de;
		}
		else if(cultureName == "pt-BR")
		{
			return this.hello_label_pt;
		}
		else if(cultureName == "ru-RU")
		{
			return this.hello_label_ru;
		}
		else if(cultureName.Contains("zh"))
		{
			return this.hello_label_zh;
		}
		else if(cultureName == "ja-JP")
		{
			return this.hello_label_jp;
		}
		else
		{
			return this.hello_label_en;
		}
		
	}

	/// <summary>
	/// Press-Y labels per language, chosen by TranslatePressYLabel.
	/// </summary>
	public string press_y_label_en;
	public string press_y_label_it;
	public string press_y_label_fr;
	public string press_y_label_es;
	public string press_y_label_de;
	public string press_y_label_pt;
	public string press_y_label_ru;
	public string press_y_label_zh;
	public string press_y_label_jp;

	/// <summary>
	/// Has no English branch: for "en-US" or any other unmatched culture, PressYText keeps its
	/// current text.
	/// </summary>
	private void TranslatePressYLabel()
	{
		Text gamerTagText = this.GamerTagText.transform.GetComponent<Text>();
		Text pressYText = this.PressYText.transform.GetComponent<Text>();

		SystemLanguage lang = Application.systemLanguage;	
		string cultureName = CultureInfo.CurrentCulture.Name;

		if(cultureName == "it-IT")
		{
			pressYText.text = this.press_y_label_it;
		}
		else if(cultureName == "fr-FR")
		{
			pressYText.text = this.press_y_label_fr;
		}
		else if(cultureName == "es-ES")
		{
			pressYText.text = this.press_y_label_es;
		}
		else if(cultureName == "de-DE")
		{
			pressYText.text = this.press_y_label_de;
		}
		else if(cultureName == "pt-BR")
		{
			pressYText.text = this.press_y_label_pt;
		}
		else if(cultureName == "ru-RU")
		{
			pressYText.text = this.press_y_label_ru;
		}
		else if(cultureName.Contains("zh"))
		{
			pressYText.text = this.press_y_label_zh;
		}
		else if(cultureName == "ja-JP")
		{
			pressYText.text = this.press_y_label_jp;
		}
	}

	/// <summary>
	/// Start runs only once, so the selection is set just before the object deactivates itself, and
	/// re-enabling the object does not set it again.
	/// </summary>
	private void Start () 
	{
		EventSystem.current.SetSelectedGameObject(GameObject.Find("ButtonStart"));
		this.transform.gameObject.SetActive(false);
	}

	private void Update() 
	{
	
	}
}
