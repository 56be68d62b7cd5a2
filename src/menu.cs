/*
 * Drives the title screen: it picks the system language or English, localizes the tap prompt,
 * applies or creates the saved sound setting and calls PlayS's silent login. The play button opens
 * the character scene; Escape or the exit button quits.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class menu : MonoBehaviour {

	public Text toca;

	private SmartLocalization.LanguageManager language;
	private string idiomaSistema;

	void Awake(){
		// Resets the global time scale in case a paused game was left for this scene.
		Time.timeScale = 1;
	}

	// Use this for initialization
	void Start () {

		language = LanguageManager.Instance;
		idiomaSistema = language.GetSupportedSystemLanguageCode ();

		if (language.IsLanguageSupported (idiomaSistema)) {
			language.ChangeLanguage (idiomaSistema);
		} else
			language.ChangeLanguage ("en");

		toca.text = language.GetTextValue ("toca");

		//musica manager
		if (PlayerPrefs.HasKey ("skyrunsound")) {
			if (PlayerPrefs.GetInt ("skyrunsound") == 0) {
				musicaManager.Instance.suena = false;
			} else {
				musicaManager.Instance.suena = true;
				if (!musicaManager.Instance.menu.isPlaying) {
					musicaManager.Instance.musicamenu ();
				}
			}
		} else {
			// First run creates the setting as 1, sound on; music starts only when not already
			// playing, so it carries on across scenes.
			PlayerPrefs.SetInt ("skyrunsound", 1);
			PlayerPrefs.Save ();
			musicaManager.Instance.suena = true;
			if (!musicaManager.Instance.menu.isPlaying) {
				musicaManager.Instance.musicamenu ();
			}
		}

		//log silencioso de playservices
		PlayS.Instance.LogeaEnPlayServicesSilencio ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Resources.UnloadUnusedAssets ();
			Application.Quit ();
		}
	}

	public void salir(){
		Resources.UnloadUnusedAssets ();
		Application.Quit ();
	}

	public void jugar(){
		if (musicaManager.Instance.suena) {
			musicaManager.Instance.musicaboton ();
		}
		Resources.UnloadUnusedAssets ();
		Application.LoadLevel ("characters");
	}
}
