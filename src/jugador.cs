/*
 * Moves the player root each frame and, on a tap, performs what the tile named in
 * gameManager.baldosa allows: straighten, turn right, turn left or jump. It also reports camera
 * and coin triggers to gameManager and plays the death effect once muere is set.
 */
using UnityEngine;

public class jugador : MonoBehaviour {

	private Vector3 dir;
	/// <summary>
	/// Remembers the last turn so a straightening tile can undo it: 1 follows a -90° turn, 2 a +90°
	/// turn.
	/// </summary>
	private int direccion;
	//0 delante
	//1 izquierda
	//2 derecha

	private float movimiento;

	private bool haMuerto;

	public GameObject particulas;

	// Use this for initialization
	void Start () {
		dir = Vector3.forward;
		gameManager.manager.velocidad = 30.0f;
		gameManager.manager.salto = new Vector3 (0.0f, 265.0f, 0.0f);
		direccion = 0;
		haMuerto = false;
	}

	//Aqui introducimos las cosas a realizar en cada frame
	void Update() 
	{
		if (gameManager.manager.muere) 
		{
			// haMuerto keeps the particles and the removal of the first child to a single time.
			if (!haMuerto) {
				haMuerto = true;
				particulas.SetActive (true);
				Destroy (transform.GetChild (0).gameObject);
			}
		}
		else
		{
			if(Input.touchCount >= 1 || Input.GetMouseButtonDown(0) || Input.anyKeyDown)
			{
				// Any touch, click or key counts, but only while gameManager has set accion and
				// tocado is still false; both flags are then consumed.
				if (gameManager.manager.accion && !gameManager.manager.tocado) {
					gameManager.manager.accion = false;	
					gameManager.manager.tocado = true;
					if (gameManager.manager.baldosa == "suelo8" || gameManager.manager.baldosa == "suelo9") {
						if (musicaManager.Instance.suena) {
							musicaManager.Instance.musicabaldosa ();
						}
						dir = Vector3.forward;
						// Only the child is rotated, so this reverses the previous turn; the
						// root's motion comes from dir alone.
						if (direccion == 1) {
							transform.GetChild (0).transform.Rotate (new Vector3 (0.0f, 90.0f, 0.0f));	
						}
						if (direccion == 2) {
							transform.GetChild (0).transform.Rotate (new Vector3 (0.0f, -90.0f, 0.0f));	
						}
						direccion = 0;
					}
					if (gameManager.manager.baldosa == "suelo10") {
						if (musicaManager.Instance.suena) {
							musicaManager.Instance.musicabaldosa ();
						}
						dir = Vector3.right;
						direccion = 2;
						transform.GetChild (0).transform.Rotate (new Vector3 (0.0f, 90.0f, 0.0f));	
					}
					if (gameManager.manager.baldosa == "suelo11") {
						if (musicaManager.Instance.suena) {
							musicaManager.Instance.musicabaldosa ();
						}
						dir = Vector3.left;
						direccion = 1;
						transform.GetChild (0).transform.Rotate (new Vector3 (0.0f, -90.0f, 0.0f));	
					}
					if (gameManager.manager.baldosa == "suelo12") {
						if (musicaManager.Instance.suena) {
							musicaManager.Instance.musicabaldosa ();
						}
						transform.GetChild (0).GetComponent<Rigidbody> ().AddForce (gameManager.manager.salto);	
					} 
				}
			}
			//fijamos el movimiento
			movimiento = gameManager.manager.velocidad * Time.deltaTime;
			//el transform es el padre(objeto principal) y con el .translate lo desplazamos de manera absoluta
			transform.Translate(dir * movimiento);
		}
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.name == "trigger") {
			gameManager.manager.sigueCamara = true;
		}
		if (other.gameObject.name.Contains ("Coin")) {
			if (musicaManager.Instance.suena) {
				musicaManager.Instance.musicamoneda ();
			}
			Destroy (other.gameObject);
			gameManager.manager.monedas += 5;
		}
	}
}
