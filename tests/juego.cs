/*
 * Runs the built console program as a child process, once per test, each in a new temporary folder
 * seeded with its own playerprefs.txt and a chosen LC_ALL. Commands go in on standard input, and
 * the output is split into printed scenes. e[0] is the scene after start-up and e[k] the scene
 * after the k-th command, including lines such as "suena ..." printed during that command's
 * frames.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

// Each test runs the start in a fresh folder, types its commands and reads the scenes it prints.
public class juego {

	const string aJugar = "click jugar\nload game\n";
	const string cincoMonedas = "touch Coin1\ntouch Coin2\ntouch Coin3\ntouch Coin4\ntouch Coin5\n";

	// The printed scenes, one a command; prefs is the playerprefs.txt of earlier runs.
	static string[] corre (string ordenes, string prefs = "", string idioma = "en_US.UTF-8"){
		// PlayerPrefs reads and writes playerprefs.txt in the working folder, so each run starts
		// from exactly the prefs given here; an empty string gives no keys.
		var carpeta = Directory.CreateTempSubdirectory ().FullName;
		File.WriteAllText (Path.Combine (carpeta, "playerprefs.txt"), prefs);
		var info = new ProcessStartInfo ("dotnet", typeof (menu).Assembly.Location) { WorkingDirectory = carpeta, RedirectStandardInput = true, RedirectStandardOutput = true };
		// Sets the system culture, whose two-letter code picks the language file: es_ES gives
		// "es".
		info.Environment ["LC_ALL"] = idioma;
		var p = Process.Start (info);
		p.StandardInput.Write (ordenes);
		// Closing input makes ReadLine return null after the last command, so the program ends
		// even without Quit.
		p.StandardInput.Close ();
		var salida = p.StandardOutput.ReadToEnd ();
		p.WaitForExit ();
		// Each scene ends with an empty line, so "\n\n" separates them; after a quit the last
		// piece is "fin\n".
		return salida.Split ("\n\n");
	}

	[Fact]
	public void menuArrancaConSonidoYSesion (){
		var e = corre ("");
		Assert.Contains ("menu/toca: Tap to start", e [0]);
		Assert.Contains ("suena menu", e [0]);
		Assert.Contains ("sesion iniciada", e [0]);
		Assert.Contains ("prefs: skyrunsound=1", e [0]);
		// A saved skyrunsound=0 keeps the menu music from starting.
		Assert.DoesNotContain ("suena menu", corre ("", "skyrunsound=0") [0]);
	}

	[Fact]
	public void jugarYSalir (){
		var e = corre ("click jugar\n");
		Assert.Contains ("suena boton", e [1]);
		Assert.Contains ("characterManager", e [1]);
		// Quitting stops the loop before "load characters" is read, so e[2] holds only "fin".
		Assert.Equal ("fin\n", corre ("click salir\nload characters\n") [2]);
		Assert.Equal ("fin\n", corre ("escape\nload characters\n") [2]);
	}

	[Fact]
	public void partidaArrancaEnElIdiomaDelSistema (){
		var e = corre (aJugar, "skyrunsound=1", "es_ES.UTF-8") [2];
		Assert.Contains ("Player/cuerpo", e);
		Assert.Contains ("musica: juego", e);
		Assert.Contains ("gameManager/panelMuere/atrasMuere: Atrás", corre (aJugar + "touch Muerte\n", "", "es_ES.UTF-8") [3]);
		// With de_DE the test expects the English text.
		Assert.Contains ("gameManager/panelMuere/atrasMuere: Back", corre (aJugar + "touch Muerte\n", "", "de_DE.UTF-8") [3]);
	}

	[Fact]
	public void correMedioPorFrameYNadaEnPausa (){
		// Four frames at 0.5 each give z=2. Pause takes effect before the frame of its own
		// command, so four more frames leave z at 2.
		var e = corre (aJugar + "run 4\nclick Pausar\nrun 4\n");
		Assert.Contains ("Player (0, 0, 2)", e [3]);
		Assert.Contains ("Player (0, 0, 2)", e [5]);
	}

	[Fact]
	public void monedaValeCinco (){
		var e = corre (aJugar + "touch Coin1\n") [3];
		Assert.Contains ("monedasText: 5", e);
		Assert.Contains ("suena moneda", e);
		Assert.DoesNotContain ("Coin1", e);
	}

	[Fact]
	public void camaraSigueAlJugador (){
		Assert.Contains ("Player/camara", corre (aJugar + "touch trigger\n") [3]);
	}

	[Fact]
	public void baldosasGiranSaltanYCuentan (){
		var e = corre (aJugar + "touch suelo10\ntap\ntap\ntouch suelo8\ntap\ntouch suelo12\ntap\n");
		Assert.Contains ("suena baldosa", e [4]);
		// The second tap on the same tile leaves rumbo at 90, since entering a tile allows one
		// tap.
		Assert.Contains ("Player (0.5, 0, 0.5) rumbo 90 salto 0", e [4]);
		Assert.Contains ("Player (1, 0, 0.5) rumbo 90", e [5]);
		Assert.Contains ("Player (1.5, 0, 1) rumbo 0", e [7]);
		Assert.Contains ("salto 265", e [9]);
		Assert.Contains ("baldosasText: 3", e [9]);
	}

	[Fact]
	public void muerteGuardaLasMonedasUnaVez (){
		// Five coins at 5 each add 25, so the saved 300 becomes 325 in e[9], one command after
		// death.
		var e = corre (aJugar + cincoMonedas + "touch Muerte\nrun 3\n", "skyruncoins=300\nskyrunnv=5");
		Assert.Contains ("intersticial mostrado", e [8]);
		Assert.DoesNotContain ("gameManager/monedasText:", e [8]);
		Assert.DoesNotContain ("Player/cuerpo", e [8]);
		Assert.Contains ("panelMuere/monedasTextMuere: 25", e [8]);
		Assert.DoesNotContain ("recordMuere", e [8]);
		Assert.Contains ("prefs: skyruncoins=325 skyrunnv=1", e [9]);
	}

	[Fact]
	public void pausaAbreYCierraYNoTrasMorir (){
		// e[3] pause opens, e[4] closes, e[6] after death it stays shut.
		var e = corre (aJugar + "click Pausar\nclick Pausar\ntouch Muerte\nclick Pausar\n");
		Assert.Contains ("panelAtras/irAMenu: Back", e [3]);
		Assert.DoesNotContain ("panelAtras", e [4]);
		Assert.DoesNotContain ("panelAtras", e [6]);
	}

	[Fact]
	public void sonidoSeGuardaYParaLaMusica (){
		var e = corre (aJugar + "click sonido\nclick Pausar\ntouch Coin1\nclick sonido\n");
		Assert.Contains ("musica:\n", e [3]);
		Assert.Contains ("skyrunsound=0", e [3]);
		Assert.DoesNotContain ("suena", e [4] + e [5]);
		Assert.Contains ("suena juego", e [6]);
		Assert.Contains ("skyrunsound=1", e [6]);
	}

	[Fact]
	public void otraVezAtrasYEscape (){
		var e = corre (aJugar + "touch Coin1\nclick juegaOtraVez\nclick Atras\n");
		Assert.Contains ("Coin1", e [4]);
		Assert.Contains ("Player (0, 0, 0)", e [4]);
		Assert.DoesNotContain ("gameManager", e [5]);
		Assert.Contains ("characterManager", e [5]);
		Assert.DoesNotContain ("gameManager", corre (aJugar + "escape\n") [3]);
	}

	[Fact]
	public void videoDaCienMonedasQueSeGuardan (){
		// The video adds 100 to the 25 collected: 125, and 300+125=425 saved. A second death with
		// no coins keeps 425.
		var e = corre (aJugar + cincoMonedas + "touch Muerte\nclick veVideo\nclick juegaOtraVez\ntouch Muerte\n", "skyruncoins=300");
		Assert.Contains ("panelMuere/monedasTextMuere: 125", e [9]);
		Assert.Contains ("miraVideo: You won 100 coins!", e [9]);
		Assert.Contains ("panelMuere/puntosGanados", e [9]);
		Assert.DoesNotContain ("botonVideo", e [9]);
		Assert.Contains ("skyruncoins=425", e [9]);
		Assert.Contains ("skyruncoins=425", e [11]);
	}

	[Fact]
	public void recordSoloAlBatirloYEnElRanking (){
		// Three tiles before the first death set the record; two before the second do not, and the
		// leaderboard keeps 3.
		var e = corre (aJugar + "touch suelo8\ntouch suelo9\ntouch suelo8\ntouch Muerte\nclick ranking\nclick juegaOtraVez\ntouch suelo8\ntouch suelo9\ntouch Muerte\n");
		Assert.Contains ("recordMuere: New record!", e [6]);
		Assert.Contains ("ranking: skyrundistancia=3", e [7]);
		Assert.DoesNotContain ("recordMuere", e [11]);
		Assert.Contains ("skyrundistancia=3", e [11]);
	}
}
