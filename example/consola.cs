// The start: plays the engine's part in a console. It builds the scenes "menu", "characters" and
// "game" and the player prefab, runs frames, and reads commands, one a line (see README).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class consola {

	static Dictionary<string, Action> escenas = new Dictionary<string, Action> {
		["menu"] = () => {
			crea<menu> ("menu");
			crea<musicaManager> ("musicaManager");
			crea<PlayS> ("PlayS");
		},
		["characters"] = () => crea<characterManager> ("characterManager").personaje = "corredor",
		["game"] = () => {
			crea<gameManager> ("gameManager").muerte.name = "Muerte";
			foreach (var p in new [] { "panelAtras:irAMenu atrasPausa", "panelContinuar:continuar", "botonVideo:videotext",
				"panelMuere:monedasTextMuere baldosasTextMuere recordMuere juegaOtraMuere atrasMuere miraVideo botonVideo puntosGanados" })
				foreach (var h in p.Split (':') [1].Split (' '))
					GameObject.Find (h).transform.SetParent (GameObject.Find (p.Split (':') [0]).transform);
			foreach (var h in "recordMuere puntosGanados panelAtras panelContinuar panelMuere".Split (' '))
				GameObject.Find (h).SetActive (false);
			foreach (var n in "trigger Coin1 Coin2 Coin3 Coin4 Coin5".Split (' '))
				new GameObject (n);
			for (int i = 8; i <= 12; i++)
				new GameObject ("suelo" + i).AddComponent<suelo> ();
		},
	};

	static void Main (){
		// The player prefab: jugador on the root, the body as child 0, the particles hidden.
		var prefab = new GameObject ("corredor");
		var cuerpo = new GameObject ("cuerpo");
		cuerpo.transform.SetParent (prefab.transform);
		cuerpo.AddComponent<jugadorHijo> ();
		cuerpo.AddComponent<Rigidbody> ();
		rellena (prefab.AddComponent<jugador> ());
		prefab.GetComponent<jugador> ().particulas.SetActive (false);
		Resources.cosas ["Prefabs/corredor"] = prefab;
		prefab.arbol ().ForEach (g => GameObject.todos.Remove (g));

		Application.LoadLevel ("menu");
		frame ();
		muestra ();
		string linea;
		while (!Application.salir && (linea = Console.ReadLine ()) != null) {
			var orden = linea.Trim ().Split (' ', 2);
			var arg = orden.Length > 1 ? orden [1] : "";
			int frames = 1;
			switch (orden [0]) {
			case "run": int.TryParse (arg, out frames); break;
			case "tap": Input.toque = true; break;
			case "escape": Input.tecla = KeyCode.Escape; break;
			case "touch": toca (arg); break;
			case "click": pulsa (arg); break;
			case "load": Application.LoadLevel (arg); break;
			default: Console.WriteLine ("?"); continue;
			}
			for (; frames > 0 && !Application.salir; frames--) frame ();
			muestra ();
		}
		if (Application.salir) Console.WriteLine ("fin");
	}

	// A new object with the script, and an object below it for each object field the script names.
	static T crea<T> (string nombre) where T : MonoBehaviour {
		var s = new GameObject (nombre).AddComponent<T> ();
		if (s != null) rellena (s);
		return s;
	}

	static void rellena (MonoBehaviour s){
		foreach (var f in s.GetType ().GetFields ().Where (f => !f.IsStatic && f.DeclaringType == s.GetType () && typeof (UnityEngine.Object).IsAssignableFrom (f.FieldType))) {
			var g = new GameObject (f.Name);
			g.transform.SetParent (s.transform);
			f.SetValue (s, f.FieldType == typeof (GameObject) ? g : typeof (GameObject).GetMethod ("AddComponent").MakeGenericMethod (f.FieldType).Invoke (g, null));
		}
	}

	static List<MonoBehaviour> activos () => GameObject.todos.Where (g => g.activeInHierarchy).SelectMany (g => g.componentes.OfType<MonoBehaviour> ()).ToList ();

	static void arranca (MonoBehaviour m){
		if (!m.iniciado) {
			m.iniciado = true;
			UnityEngine.Object.invoca (m, "Start");
		}
	}

	// One frame: Start where due, then Update; a level load ends the scene and starts the next.
	static void frame (){
		foreach (var m in activos ().Where (m => m != null)) {
			arranca (m);
			UnityEngine.Object.invoca (m, "Update");
		}
		Input.toque = false;
		Input.tecla = null;
		if (Application.nivel != null) {
			GameObject.todos.Where (g => !g.conservar && g.transform.parent == null).ToList ().ForEach (UnityEngine.Object.Destroy);
			escenas [Application.nivel] ();
			Application.nivel = null;
			activos ().ForEach (arranca);
		}
	}

	// The player touches an object: each side gets OnTriggerEnter, as physics would send it.
	static void toca (string nombre){
		GameObject otro = GameObject.Find (nombre), p = GameObject.Find ("Player");
		if (otro == null || p == null) return;
		p.arbol ().ForEach (g => g.SendMessage ("OnTriggerEnter", colisor (otro)));
		otro.SendMessage ("OnTriggerEnter", colisor (p));
	}

	static Collider colisor (GameObject g) => g.GetComponent<Collider> () ?? g.AddComponent<Collider> ();

	// A button calls its handler by name; the sound toggle flips before it calls sonido.
	static void pulsa (string metodo){
		if (metodo == "sonido") gameManager.manager.sonidoToggle.isOn ^= true;
		activos ().FirstOrDefault (m => m.GetType ().GetMethod (metodo) != null)?.gameObject.SendMessage (metodo);
	}

	static string ruta (Transform t) => (t.parent == null ? "" : ruta (t.parent) + "/") + t.gameObject.name;

	// The scene as text: active objects and their texts, the player, the music and the saved prefs.
	static void muestra (){
		foreach (var g in GameObject.todos.Where (g => g.activeInHierarchy)) {
			var t = g.GetComponent<Text> ();
			if (t == null || t.enabled) Console.WriteLine (ruta (g.transform) + (t == null ? "" : ": " + t.text));
		}
		var p = GameObject.Find ("Player");
		if (p != null) {
			var c = p.transform.GetChild (0);
			Console.WriteLine ("Player " + p.transform.position + " rumbo " + c.eulerAngles.y + " salto " + c.GetComponent<Rigidbody> ()?.fuerza.y);
		}
		var m = musicaManager.Instance;
		Console.WriteLine ("musica:" + (m.menu.isPlaying ? " menu" : "") + (m.juego.isPlaying ? " juego" : ""));
		Console.WriteLine ("prefs:" + string.Concat (PlayerPrefs.datos.Select (d => " " + d.Key + "=" + d.Value)));
		Console.WriteLine ();
	}
}
