using UnityEngine;

public class suelo : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		// The player entering the tile names its kind, allows one tap and counts it.
		gameManager.manager.baldosa = gameObject.name;
		gameManager.manager.accion = true;
		gameManager.manager.tocado = false;
		gameManager.manager.baldosasTotales++;
	}
}
