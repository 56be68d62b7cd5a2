// Stand-in for the SmartLocalization library: reads the game's language files, src/idiomas/<code>.txt,
// one "key=text" a line.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace SmartLocalization {

	public class LanguageManager {
		public static LanguageManager Instance = new ();
		Dictionary<string, string> textos;

		static string archivo (string codigo) => Path.Combine (System.AppContext.BaseDirectory, "src", "idiomas", codigo + ".txt");

		/// <summary>
		/// Gives the system code even when unsupported; the library returns an empty code then.
		/// </summary>
		public string GetSupportedSystemLanguageCode () => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

		public bool IsLanguageSupported (string codigo) => File.Exists (archivo (codigo));

		public void ChangeLanguage (string codigo){
			textos = File.ReadLines (archivo (codigo)).Select (l => l.Split ('=', 2)).ToDictionary (p => p [0], p => p [1]);
		}

		public string GetTextValue (string clave) => textos [clave];
	}
}
