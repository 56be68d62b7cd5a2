using UnityEngine;

public class jugadorHijo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		// The child's collider hitting "Muerte" marks the death, and gameManager handles it once.
		if (other.gameObject.name == "Muerte") {
			gameManager.manager.muere = true;
		}
	}
}
