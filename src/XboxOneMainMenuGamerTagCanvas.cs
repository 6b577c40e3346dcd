using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Rewired;
using System.Globalization;

/// <summary>
/// Picks greeting and prompt strings by the system culture. Any culture not listed gets English for
/// the greeting.
/// </summary>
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

	public string hello_label_en;
	public string hello_label_it;
	public string hello_label_fr;
	public string hello_label_es;
	public string hello_label_de;
	public string hello_label_pt;
	public string hello_label_ru;
	public string hello_label_zh;
	public string hello_label_jp;


	private string GetHelloString ()
	{
		SystemLanguage lang = Application.systemLanguage;
		// The locale comes from CultureInfo, not from Application.systemLanguage. Matching is
		// exact, except Chinese, where any name containing "zh" matches.
		string lang2 = CultureInfo.CurrentCulture.Name.ToString();

		if(lang2 == "it-IT")
		{
			return this.hello_label_it;
		}
		else if(lang2 == "fr-FR")
		{
			return this.hello_label_fr;
		}
		else if(lang2 == "es-ES")
		{
			return this.hello_label_es;
		}
		else if(lang2 == "de-DE")
		{
			return this.hello_label_de;
		}
		else if(lang2 == "pt-BR")
		{
			return this.hello_label_pt;
		}
		else if(lang2 == "ru-RU")
		{
			return this.hello_label_ru;
		}
		else if(lang2.Contains("zh"))
		{
			return this.hello_label_zh;
		}
		else if(lang2 == "ja-JP")
		{
			return this.hello_label_jp;
		}
		else
		{
			return this.hello_label_en;
		}
		
	}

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
	/// Unlike GetHelloString this has no English fallback, so an unlisted culture keeps the
	/// prompt's existing text.
	/// </summary>
	private void TranslatePressYLabel()
	{
		Text gt = (Text)this.GamerTagText.transform.GetComponent<Text>();
		Text py = (Text)this.PressYText.transform.GetComponent<Text>();

		SystemLanguage lang = Application.systemLanguage;	
		string lang2 = CultureInfo.CurrentCulture.Name.ToString();

		if(lang2 == "it-IT")
		{
			py.text = this.press_y_label_it;
		}
		else if(lang2 == "fr-FR")
		{
			py.text = this.press_y_label_fr;
		}
		else if(lang2 == "es-ES")
		{
			py.text = this.press_y_label_es;
		}
		else if(lang2 == "de-DE")
		{
			py.text = this.press_y_label_de;
		}
		else if(lang2 == "pt-BR")
		{
			py.text = this.press_y_label_pt;
		}
		else if(lang2 == "ru-RU")
		{
			py.text = this.press_y_label_ru;
		}
		else if(lang2.Contains("zh"))
		{
			py.text = this.press_y_label_zh;
		}
		else if(lang2 == "ja-JP")
		{
			py.text = this.press_y_label_jp;
		}
	}

	private void Start () 
	{
		// Gives the main menu's Start button focus before this canvas hides itself at startup.
		EventSystem.current.SetSelectedGameObject(GameObject.Find("ButtonStart"));
		this.transform.gameObject.SetActive(false);
	}

	private void Update() 
	{
	
	}
}
