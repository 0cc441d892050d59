/*
 * Runs the game's scene through Inicio while a local listener answers each HTTP request with
 * status estado and the word in palabra, keeping the request body in pedido. The static
 * constructor starts that listener, registers the levels and captures console output. Each test
 * calls Jugar, which reloads the menu, picks English and clicks the listed buttons. It then checks
 * the board text, the result window, the stars and the Si/No marks.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time over the static scene.
public class Pruebas
{
	static string palabra, pedido;
	/// <summary>
	/// Status for the next replies. Jugar sets it back to 200 after its clicks, so a test that sets
	/// 500 affects only its own round.
	/// </summary>
	static int estado = 200;
	static readonly StringWriter log = new();

	static Pruebas()
	{
		var servidor = new HttpListener();
		servidor.Prefixes.Add("http://+:8137/");
		servidor.Start();
		// HttpClient requests that use the default proxy go to this listener, whatever host they
		// name.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:8137");
		Task.Run(() =>
		{
			while (true)
			{
				var c = servidor.GetContext();
				pedido = new StreamReader(c.Request.InputStream).ReadToEnd();
				c.Response.StatusCode = estado;
				c.Response.OutputStream.Write(Encoding.UTF8.GetBytes("{\"palabra\":\"" + palabra + "\"}"));
				c.Response.Close();
			}
		});
		Inicio.Registrar();
		// From here on console output goes to log; Registro returns and empties it, so each check
		// sees only lines written since the previous call.
		Console.SetOut(log);
	}

	static string Registro()
	{
		var texto = log.ToString();
		log.GetStringBuilder().Clear();
		return texto;
	}

	static void Jugar(string word, params string[] botones)
	{
		palabra = word;
		Registro();
		Application.LoadLevel(0);
		Inicio.Clic("English");
		foreach (var b in botones)
			Inicio.Clic(b);
		estado = 200;
	}

	static bool Activo(string objeto) => GameObject.Find(objeto).activeSelf;
	static bool Marca(string ruta) => GameObject.Find(ruta).GetComponent<UISprite>().enabled;
	static string Tablero => Inicio.Texto("tablero");

	[Fact]
	public void ElegirIdioma()
	{
		Jugar("GATO");
		Assert.Equal("idioma=English", pedido);
		Assert.NotNull(GameObject.Find("tablero"));
	}

	[Fact]
	public void EmpezarRonda()
	{
		Jugar("GATO", "G", "B");
		Jugar("GATO");
		// The second Jugar, with no clicks, must show a fresh GATO board: one dash per letter,
		// each padded by spaces, with no marks left from the earlier G and B.
		Assert.Equal(" -  -  -  - ", Tablero);
		Assert.Equal("GATO", Inicio.Texto("palabra"));
		Assert.Equal(0, Inicio.Estrellas());
		Assert.False(Marca("G/Si") || Marca("B/No") || Activo("ventanaGanaste"));
	}

	[Fact]
	public void LetraAcertada()
	{
		Jugar("ANA", "A");
		Assert.Equal(" A  -  A ", Tablero);
		Assert.True(Marca("A/Si"));
	}

	[Fact]
	public void LetraErrada()
	{
		Jugar("GATO", "B", "B");
		Assert.True(Marca("B/No"));
		var registro = Registro();
		Assert.Contains("CrossFade Take 002", registro);
		Assert.DoesNotContain("Take 003", registro);
	}

	[Fact]
	public void Ganar()
	{
		Jugar("GATO", "B", "C", "G", "A", "T", "O");
		Assert.Equal("¡NICE!", Inicio.Texto("resultado"));
		Assert.True(Activo("ventanaGanaste"));
		Assert.Equal(3, Inicio.Estrellas());
	}

	[Fact]
	public void Perder()
	{
		Jugar("GATO", "B", "C", "D", "E", "F", "H", "G");
		Assert.Equal("¡Buuu!", Inicio.Texto("resultado"));
		Assert.True(Activo("ventanaGanaste"));
		Assert.Equal(" -  -  -  - ", Tablero);
		Assert.False(Marca("G/Si"));
	}

	[Fact]
	public void JugarOtraVez()
	{
		Jugar("GATO", "G", "A", "T", "O");
		var antes = GameObject.Find("tablero");
		palabra = "PERRO";
		Inicio.Clic("VentanaOut");
		Assert.NotSame(antes, GameObject.Find("tablero"));
		Assert.Equal(" -  -  -  -  - ", Tablero);
		Assert.False(Activo("ventanaGanaste"));
	}

	[Fact]
	public void RondaEnSitio()
	{
		// After VentanaOff the window stays active; Iniciar then starts PERRO, and the test
		// expects the stars and marks to be reset.
		Jugar("GATO", "B", "C", "G", "A", "T", "O", "VentanaOff");
		Assert.True(Activo("ventanaGanaste"));
		palabra = "PERRO";
		Inicio.Clic("Iniciar");
		Assert.Equal(" -  -  -  -  - ", Tablero);
		Assert.Equal(0, Inicio.Estrellas());
		Assert.False(Marca("G/Si"));
		Inicio.Clic("VentanaOff");
		Assert.False(Activo("ventanaGanaste"));
		Registro();
		Inicio.Clic("B");
		Assert.Contains("CrossFade Take 002", Registro());
	}

	[Fact]
	public void VolverAlMenu()
	{
		Jugar("GATO", "VolverHome");
		Assert.Null(GameObject.Find("tablero"));
		Assert.NotNull(GameObject.Find("English"));
	}

	[Fact]
	public void PedidoFallido()
	{
		estado = 500;
		Jugar("GATO", "G");
		Assert.False(Marca("G/Si"));
		Assert.Empty(Tablero ?? "");
	}

	[Theory]
	[InlineData("GATO", 2)]
	[InlineData("GATOS", 1)]
	public void Estrellas(string word, int estrellas)
	{
		// For GATO the clicks are B C D G G A T O. B, C and D miss in both rows, yet the data
		// expects 2 stars for GATO and 1 for GATOS.
		Jugar(word, "BCDG".Concat(word).Select(l => l.ToString()).ToArray());
		Assert.Equal(estrellas, Inicio.Estrellas());
	}
}
