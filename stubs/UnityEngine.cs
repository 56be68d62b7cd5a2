// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): not the engine, only the members the
// scripts call, so that the start (example/) can build scenes and run frames in a console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destruido;

		// A destroyed object compares equal to null, as in the engine.
		static bool vivo (Object o) => !(o is null) && !o.destruido;
		public static bool operator == (Object a, Object b) => vivo (a) ? ReferenceEquals (a, b) : !vivo (b);
		public static bool operator != (Object a, Object b) => !(a == b);

		// Calls a script's method by name, private ones too, as the engine's messages do.
		internal static void invoca (object o, string metodo, object valor = null){
			o.GetType ().GetMethod (metodo, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke (o, valor == null ? null : new [] { valor });
		}

		public static void Destroy (Object o){
			foreach (var g in ((GameObject) o).arbol ()) {
				g.destruido = true;
				g.componentes.ForEach (c => c.destruido = true);
				GameObject.todos.Remove (g);
			}
			((GameObject) o).transform.SetParent (null);
		}

		public static void DontDestroyOnLoad (Object o) => ((GameObject) o).conservar = true;

		// Copies a prefab with its children and components; references into the prefab point
		// into the copy.
		public static T Instantiate<T> (T original) where T : Object {
			var copia = new Dictionary<Object, Object> ();
			foreach (var g in ((GameObject) (Object) original).arbol ()) {
				var c = new GameObject (g.name) { activo = g.activo };
				copia [g] = c;
				if (g.transform.parent != null)
					c.transform.SetParent (((GameObject) copia [g.transform.parent.gameObject]).transform);
				foreach (var k in g.componentes) {
					var kc = (Component) k.MemberwiseClone ();
					kc.gameObject = c;
					c.componentes.Add (kc);
					copia [k] = kc;
				}
			}
			foreach (var k in copia.Values.OfType<Component> ())
				foreach (var f in k.GetType ().GetFields (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
					if (f.GetValue (k) is Object v && copia.ContainsKey (v))
						f.SetValue (k, copia [v]);
			return (T) copia [original];
		}
	}

	public class GameObject : Object {
		// The objects of the running scene.
		internal static List<GameObject> todos = new ();
		public Transform transform;
		internal List<Component> componentes = new ();
		internal bool activo = true, conservar;

		public GameObject (string nombre){
			name = nombre;
			transform = new Transform { gameObject = this };
			todos.Add (this);
		}

		public bool activeInHierarchy => activo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool a) => activo = a;

		// Awake runs when a component is added.
		public T AddComponent<T> () where T : Component {
			var c = (T) Activator.CreateInstance (typeof (T));
			c.gameObject = this;
			componentes.Add (c);
			invoca (c, "Awake");
			return c;
		}

		public T GetComponent<T> () => componentes.OfType<T> ().FirstOrDefault ();
		public void SendMessage (string metodo, object valor = null) => componentes.ToList ().ForEach (c => invoca (c, metodo, valor));
		public static GameObject Find (string nombre) => todos.FirstOrDefault (g => g.name == nombre && g.activeInHierarchy);

		// This object and all below it.
		internal List<GameObject> arbol () => transform.hijos.SelectMany (h => h.gameObject.arbol ()).Prepend (this).ToList ();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 eulerAngles;
		public Transform parent;
		internal List<Transform> hijos = new ();
		public Transform GetChild (int i) => hijos [i];

		public void SetParent (Transform p){
			parent?.hijos.Remove (this);
			parent = p;
			p?.hijos.Add (this);
		}

		public void Translate (Vector3 v) => position = position + v;
		public void Rotate (Vector3 v) => eulerAngles = eulerAngles + v;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool iniciado;
	}

	public class Camera : Behaviour {}

	public class Collider : Component {}

	public class Rigidbody : Component {
		public Vector3 fuerza;
		public void AddForce (Vector3 f) => fuerza = fuerza + f;
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;

		public void Play (){
			isPlaying = true;
			Console.WriteLine ("suena " + gameObject.name);
		}

		public void Stop () => isPlaying = false;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3 (a.x * f, a.y * f, a.z * f);
		public override string ToString () => FormattableString.Invariant ($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	public static class Time {
		public static float timeScale = 1;
		// One frame is 1/60 s.
		public static float deltaTime => timeScale / 60;
	}

	public enum KeyCode { Escape }

	// What the start types for the next frame: a tap, or a key.
	public static class Input {
		internal static bool toque;
		internal static KeyCode? tecla;
		public static int touchCount => toque ? 1 : 0;
		public static bool anyKeyDown => tecla != null;
		public static bool GetMouseButtonDown (int boton) => toque;
		public static bool GetKeyDown (KeyCode k) => tecla == k;
	}

	// Ints by key, written to playerprefs.txt in the working folder.
	public static class PlayerPrefs {
		const string archivo = "playerprefs.txt";
		internal static SortedDictionary<string, int> datos = new SortedDictionary<string, int> (File.Exists (archivo) ?
			File.ReadLines (archivo).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ());
		public static bool HasKey (string clave) => datos.ContainsKey (clave);
		public static int GetInt (string clave) => datos.GetValueOrDefault (clave);
		public static void SetInt (string clave, int valor) => datos [clave] = valor;
		public static void Save () => File.WriteAllLines (archivo, datos.Select (d => d.Key + "=" + d.Value));
	}

	public static class Resources {
		// The prefabs, by path, that the start makes.
		internal static Dictionary<string, Object> cosas = new ();
		public static T Load<T> (string ruta) where T : Object => (T) cosas [ruta];
		public static void UnloadUnusedAssets (){}
	}

	// LoadLevel and Quit take effect at the end of the frame that the start runs.
	public static class Application {
		internal static string nivel;
		internal static bool salir;
		public static void LoadLevel (string escena) => nivel = escena;
		public static void Quit () => salir = true;
	}

	// Stand-in for the sign-in and leaderboard service: keeps the best score of each leaderboard.
	public static class Social {
		public static LocalUser localUser = new ();
		static Dictionary<string, long> tablas = new ();

		public static void ReportScore (long puntos, string tabla, Action<bool> hecho){
			tablas [tabla] = Math.Max (puntos, tablas.GetValueOrDefault (tabla));
			hecho (true);
		}

		public static void ShowLeaderboardUI () => Console.WriteLine ("ranking:" + string.Concat (tablas.Select (t => " " + t.Key + "=" + t.Value)));
	}

	public class LocalUser {
		public void Authenticate (Action<bool> hecho){
			Console.WriteLine ("sesion iniciada");
			hecho (true);
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}

	public class Toggle : Behaviour {
		public bool isOn;
	}

	public class Button : Behaviour {}
}
