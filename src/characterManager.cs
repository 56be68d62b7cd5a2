using UnityEngine;

/// <summary>
/// Keeps the chosen character and the saved coins and record across scene loads.
/// </summary>
public class characterManager : MonoBehaviour {

	public static characterManager manager;

	//nombre del prefab en Resources/Prefabs
	public string personaje;
	public int monedas;
	public int recorrido;

	void Awake(){
		if (manager == null) {
			manager = this;
			DontDestroyOnLoad (gameObject);
			monedas = PlayerPrefs.GetInt ("skyruncoins");
			recorrido = PlayerPrefs.GetInt ("skyrundistancia");
		} else
			Destroy (gameObject);
	}
}
