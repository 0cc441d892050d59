// The start: does Unity's part for the two scripts. It builds the language menu (level 0) and the
// Hangman scene (level 1), loads level 0, and clicks the button that each typed line names.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Inicio
{
	/// <summary>
	/// Maps each typed button name to the click it performs. Menu and Hangman clear it before
	/// adding their own buttons, so only the loaded level's buttons answer, and a repeated name
	/// replaces the earlier entry.
	/// </summary>
	static readonly Dictionary<string, Action> botones = new();

	public static void Main()
	{
		Registrar();
		Application.LoadLevel(0);
		// Starts from an empty line, which names no button, so the state is printed once before
		// any input; the loop ends when ReadLine returns null at end of input.
		for (var linea = ""; linea != null; linea = Console.ReadLine())
		{
			Clic(linea.Trim());
			var tablero = GameObject.Find("tablero");
			if (tablero != null)
				Console.WriteLine("Board: " + tablero.GetComponent<UILabel>().text);
			else
				Console.WriteLine("Languages: " + string.Join(" ", botones.Keys));
			// On the menu level there is no such object, so the null-conditional yields null and
			// the comparison with true is false.
			if (GameObject.Find("ventanaGanaste")?.activeSelf == true)
				Console.WriteLine(Texto("resultado") + " The word was " + Texto("palabra") + ". Stars: " + Estrellas());
		}
	}

	public static void Registrar()
	{
		Application.Registrar(Menu, 0);
		Application.Registrar(Hangman, 1, "Hangman");
	}

	public static void Clic(string boton)
	{
		// Unknown names do nothing, so a mistyped line only reprints the state.
		if (botones.TryGetValue(boton, out var clic))
			clic();
	}

	public static string Texto(string objeto) => GameObject.Find(objeto).GetComponent<UILabel>().text;
	/// <summary>
	/// Counts the active objects among estrella1 to estrella3, so the result runs from 0 to 3.
	/// </summary>
	public static int Estrellas() => new[] { 1, 2, 3 }.Count(i => GameObject.Find("estrella" + i).activeSelf);

	static GameObject Boton(string nombre, Action<GameObject> clic, GameObject padre = null)
	{
		var boton = new GameObject(nombre, padre);
		// The lambda captures the new object, so a click hands the handler the button itself;
		// letter G passes the object named G.
		botones[nombre] = () => clic(boton);
		return boton;
	}

	static void Menu()
	{
		botones.Clear();
		var menu = new GameObject("menu").AddComponent<ControladoIdioma>();
		Boton("Spanish", menu.SeleccionarIdioma);
		Boton("English", menu.SeleccionarIdioma);
	}

	static void Hangman()
	{
		botones.Clear();
		var juego = new GameObject("juego");
		juego.AddComponent<AudioSource>();
		var c = juego.AddComponent<Controller>();
		c.G = juego.AddComponent<GoogleMobileAdsDemoScript>();
		c.ahorcado = new GameObject("ahorcado");
		c.ahorcado.AddComponent<Animation>();
		var v = c.ventanaGanaste = new GameObject("ventanaGanaste");
		new GameObject("fondo", v).AddComponent<TweenPosition>();
		c.lblResultado = new GameObject("resultado", v).AddComponent<UILabel>();
		c.lblPalabraFinal = new GameObject("palabra", v).AddComponent<UILabel>();
		c.estrella1 = new GameObject("estrella1", v);
		c.estrella2 = new GameObject("estrella2", v);
		c.estrella3 = new GameObject("estrella3", v);
		c.labelCasillero = new GameObject("tablero").AddComponent<UILabel>();
		// Each letter A to Z gets a button with a Label child showing the letter and Si and No
		// children, which the tests reach by paths like G/Si.
		for (char letra = 'A'; letra <= 'Z'; letra++)
		{
			var boton = Boton(letra.ToString(), c.PresionaLetra);
			new GameObject("Label", boton).AddComponent<UILabel>().text = boton.name;
			new GameObject("Si", boton, "TagBtn").AddComponent<UISprite>();
			new GameObject("No", boton, "TagBtn").AddComponent<UISprite>();
		}
		Boton("Iniciar", _ => c.Iniciar(), v);
		Boton("VentanaOut", _ => c.VentanaOut(), v);
		Boton("VentanaOff", _ => c.VentanaOff(), v);
		Boton("VolverHome", _ => c.VolverHome());
	}
}
