/*
 * Runs one play session: on start it spawns the chosen character prefab, loads the ads, localizes
 * the UI and applies the saved sound setting. Other scripts drive it through its public fields:
 * the player script sets sigueCamara and adds to monedas, and a child collider sets muere. Update
 * reacts to those flags each frame and runs the end-of-run saving once per death. The button
 * methods pause, reload or leave the scene, destroying the interstitial before each load.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class gameManager : MonoBehaviour {

	/// <summary>
	/// Static handle for other scripts; Awake fills it only while null, so the first instance keeps
	/// it.
	/// </summary>
	public static gameManager manager;
	public Camera camara;
	public Toggle sonidoToggle;

	public GameObject muerte;

	public bool sigueCamara;
	public bool ponBaldosa;
	public bool accion;
	public string baldosa;
	public bool tocado;

	public float velocidad;
	public Vector3 salto;
	public bool muere;

	public int baldosasTotales;
	public int monedas;

	public Text monedasText;
	public Text baldosasText;

	public Text irAMenu;
	public Text continuar;
	public Text monedasTextMuere;
	public Text baldosasTextMuere;
	public Text recordMuere;
	public Text juegaOtraMuere;
	public Text atrasMuere;
	public Text atrasPausa;
	public Text miraVideo;
	public Text videotext;
	public Button botonVideo;
	public GameObject puntosGanados;

	private GameObject player;

	private SmartLocalization.LanguageManager language;
	private string idiomaSistema;
	private InterstitialAd intersticial;

	public bool pausa;
	/// <summary>
	/// Gates the end-of-run block in Update so saving happens once per death.
	/// </summary>
	public bool soloUnaVez;
	/// <summary>
	/// Captured in Start, after Awake forced the scale to 1, and restored by Pausar.
	/// </summary>
	public float timescale;

	public GameObject panelAtras;
	public GameObject panelContinuar;
	public GameObject panelMuere;

	void Awake(){
		if (manager == null) 
		{
			manager = this;
		}

		// Time.timeScale is global and survives scene loads, so leaving while paused would
		// otherwise start this scene frozen.
		Time.timeScale = 1;
	}

	void Start(){
		RequestInterstitial ();

		//Configurar el callback para los creditos gratis
		AdColony.OnV4VCResult = OnV4VCResult;

		AdColony.Configure ("version:1.0,store:google", "YOUR_ADCOLONY_APP_ID", "YOUR_ADCOLONY_ZONE_ID");

		// The prefab comes from characterManager's stored character name; muerte is parented to it
		// so it moves with the player.
		player = Instantiate (Resources.Load<GameObject> ("Prefabs/" + characterManager.manager.personaje));
		player.name = "Player";
		muerte.transform.SetParent (player.transform);

		sigueCamara = false;
		ponBaldosa = false;
		accion = false;
		tocado = false;
		muere = false;
		monedas = 0;
		pausa = false;
		soloUnaVez = true;
		timescale = Time.timeScale;

		language = LanguageManager.Instance;
		idiomaSistema = language.GetSupportedSystemLanguageCode ();
		if (language.IsLanguageSupported (idiomaSistema)) {
			language.ChangeLanguage (idiomaSistema);
		} else
			language.ChangeLanguage ("en");

		irAMenu.text = language.GetTextValue ("atras");
		atrasMuere.text = language.GetTextValue ("atras");
		continuar.text = language.GetTextValue ("continuar");
		juegaOtraMuere.text = language.GetTextValue ("otravez");
		miraVideo.text = language.GetTextValue ("textovideo");
		videotext.text = language.GetTextValue ("video");
		recordMuere.text = language.GetTextValue ("record");

		//musica manager
		if (PlayerPrefs.HasKey ("skyrunsound")) {
			// A stored 0 means muted, shown as the toggle on; any other value enables sound and
			// starts game music if silent. With no key, nothing changes.
			if (PlayerPrefs.GetInt ("skyrunsound") == 0) {
				sonidoToggle.isOn = true;
				musicaManager.Instance.suena = false;
			}
			else {
				sonidoToggle.isOn = false;
				musicaManager.Instance.suena = true;
				if (!musicaManager.Instance.juego.isPlaying) {
					musicaManager.Instance.musicastop ();
					musicaManager.Instance.musicajuego ();
				}
			}
		}
	}

	//Aqui introducimos las cosas a realizar en cada frame
	void Update() 
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			destruyePubli ();
			Resources.UnloadUnusedAssets ();
			Application.LoadLevel ("characters");
		}

		//Hacemos que la camara siga al jugador
		if (sigueCamara == true) 
		{
			// Cleared first so the reparenting runs once; afterwards the camera moves as the
			// player's child.
			sigueCamara = false;
			camara.transform.SetParent (player.transform); //esto hace que el padre de la camara sea el objecto player
		}

		monedasText.text = monedas.ToString();
		baldosasText.text = baldosasTotales.ToString ();

		if (muere == true && soloUnaVez == true) {
			monedasText.enabled = false;
			baldosasText.enabled = false;
			monedasTextMuere.text = monedas.ToString ();
			baldosasTextMuere.text = baldosasTotales.ToString ();

			// Saved before the in-memory total grows, so both end at old total plus this run: 40
			// saved plus 15 earned stores 55.
			PlayerPrefs.SetInt ("skyruncoins", monedas + characterManager.manager.monedas);
			PlayerPrefs.Save ();
			characterManager.manager.monedas = characterManager.manager.monedas + monedas;

			// Only a strictly greater tile count is a record; a tie saves and submits nothing.
			if (baldosasTotales > characterManager.manager.recorrido) {
				recordMuere.gameObject.SetActive (true);
				PlayerPrefs.SetInt ("skyrundistancia", baldosasTotales);
				PlayerPrefs.Save ();
				characterManager.manager.recorrido = baldosasTotales;
				PlayS.Instance.enviaRanking (baldosasTotales);
			}

			//contabilizacion veces muertes para mostrar publi
			if (PlayerPrefs.HasKey ("skyrunnv")) {
				int nv = PlayerPrefs.GetInt ("skyrunnv");
				if (nv == 5) {
					muestraPubli ();
					PlayerPrefs.SetInt ("skyrunnv", 1);
					PlayerPrefs.Save ();
				} else {
					PlayerPrefs.SetInt ("skyrunnv", nv+1);
					PlayerPrefs.Save ();
				}
			} else {
				PlayerPrefs.SetInt ("skyrunnv", 1);
				PlayerPrefs.Save ();
			}

			panelMuere.SetActive (true);

			soloUnaVez = false;
		}
	}

	public void Pausar(){
		suenaBoton ();
		// Ignored after death; otherwise each call flips between scale 0 with pause panels shown
		// and the saved scale with them hidden.
		if (!muere) {
			pausa = !pausa;

			if (pausa) {
				Time.timeScale = 0;
				panelAtras.SetActive (true);
				panelContinuar.SetActive (true);
			} else {
				Time.timeScale = timescale;
				panelAtras.SetActive (false);
				panelContinuar.SetActive (false);
			}
		}
	}

	public void juegaOtraVez(){
		suenaBoton ();
		destruyePubli ();
		Resources.UnloadUnusedAssets ();
		Application.LoadLevel ("game");
	}

	public void Atras(){
		suenaBoton ();
		destruyePubli ();
		Resources.UnloadUnusedAssets ();
		Application.LoadLevel ("characters");
	}

	/// <summary>
	/// Toggle on means muted and stores 0; off stores 1 and starts game music, matching how Start
	/// reads the key.
	/// </summary>
	public void sonido(){
		if (sonidoToggle.isOn) {
			PlayerPrefs.SetInt ("skyrunsound", 0);
			PlayerPrefs.Save ();
			musicaManager.Instance.suena = false;
            musicaManager.Instance.musicastop();
		} else {
			PlayerPrefs.SetInt ("skyrunsound", 1);
			PlayerPrefs.Save ();
			musicaManager.Instance.suena = true;
			musicaManager.Instance.musicajuego();
		}
	}

	public void suenaBoton(){
		if (musicaManager.Instance.suena) {
			musicaManager.Instance.musicaboton ();
		}
	}

	public void RequestInterstitial(){
		string IdPublicidadIntersticial = "YOUR_ADMOB_INTERSTITIAL_ID";
		intersticial = new InterstitialAd (IdPublicidadIntersticial);

		AdRequest request = new AdRequest.Builder ().Build ();
		intersticial.LoadAd (request);
	}

	private void muestraPubli(){
		if (intersticial.IsLoaded ()) {
			intersticial.Show ();
		}
	}

	public void destruyePubli(){
		intersticial.Destroy ();
	}

	void OnV4VCResult(bool success, string name, int amount)
	{
		if (success) {
			// A completed video adds 100 coins to this run and to the saved total, then hides the
			// button so it is not offered again.
			monedas = monedas + 100;
			monedasTextMuere.text = monedas.ToString ();
			characterManager.manager.monedas = characterManager.manager.monedas + 100;
			PlayerPrefs.SetInt ("skyruncoins", characterManager.manager.monedas);
			PlayerPrefs.Save ();
			botonVideo.gameObject.SetActive (false);
			miraVideo.text = language.GetTextValue ("hasganado");
			puntosGanados.SetActive (true);
		}
	}

	public void veVideo(){
		suenaBoton ();
		AdColony.ShowV4VC (false, "YOUR_ADCOLONY_ZONE_ID");
	}

	public void ranking(){
		suenaBoton ();
		PlayS.Instance.ranking ();
	}
}
