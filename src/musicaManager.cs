using UnityEngine;

/// <summary>
/// Plays the music and the sound effects; kept across scene loads.
/// </summary>
public class musicaManager : MonoBehaviour {

	public static musicaManager Instance;

	public bool suena;

	//musica
	public AudioSource menu;
	public AudioSource juego;

	//efectos
	public AudioSource boton;
	public AudioSource baldosa;
	public AudioSource moneda;

	void Awake(){
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (gameObject);
		} else
			Destroy (gameObject);
	}

	public void musicamenu(){
		menu.Play ();
	}

	public void musicajuego(){
		juego.Play ();
	}

	public void musicastop(){
		menu.Stop ();
		juego.Stop ();
	}

	public void musicaboton(){
		boton.Play ();
	}

	public void musicabaldosa(){
		baldosa.Play ();
	}

	public void musicamoneda(){
		moneda.Play ();
	}
}
