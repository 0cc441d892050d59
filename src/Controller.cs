/*
 * Runs one hangman round. Iniciar resets stars, flags, the miss counter and the animation, then
 * posts the selected language to a server. A coroutine waits for the reply, and Parsear reads the
 * JSON "palabra" field into the word and draws the letter slots. PresionaLetra handles each letter
 * button. A correct letter redraws the slots through ArmarCasilleros, which detects the win. A
 * wrong letter advances the hangman animation until the loss. Win and loss both open
 * ventanaGanaste only after their animations finish, through chained coroutines.
 */
using UnityEngine;
using SimpleJSON;
using System;
using System.Collections;

public class Controller : MonoBehaviour
{
/// <summary>
/// Suffix of the next miss animation, from 2 to 7. A miss at 2 plays "Take 002" and moves it to 3.
/// The sixth miss finds 7, plays "Take 007" and loses the round.
/// </summary>
private int indice = 2;
	public GameObject ahorcado;
public	GoogleMobileAdsDemoScript G;
		
	/// The animation.
	Animation animaciones;
	/// The error acum.
	int contadorErrores = 0;

	/// The casillero prefab.
	public GameObject CasilleroPrefab;
	public GameObject root;

	/// The ventana ganaste.
	public GameObject ventanaGanaste;
	/// The label casillero.
	public UILabel labelCasillero;

	/// <summary>
	/// Set on win or loss. It blocks PresionaLetra and keeps VentanaOff from hiding the result
	/// window.
	/// </summary>
	bool finPartida;
	bool palabraCargada;

	public GameObject estrella1;
	public GameObject estrella2;
	public GameObject estrella3;
	public UILabel lblPalabraFinal;

	public UILabel lblResultado;
	string palabraBuscada = "SANTIAGO";
	/// <summary>
	/// Holds correct letters, each once, because PresionaLetra rejects letters already in
	/// letrasPresionadas. Its length drives the star count.
	/// </summary>
	string letrasDescubiertas = string.Empty;
	string letrasPresionadas = string.Empty;
	AudioSource audioSource;

	// Use this for initialization
	void Start()
		{
			audioSource = GetComponent<AudioSource>();
		
			animaciones = ahorcado.GetComponent<Animation>();
			ventanaGanaste.SetActive(false);
			Iniciar();
		}
		
	public void Iniciar()
		{
			estrella1.SetActive(false);
			estrella2.SetActive(false);
			estrella3.SetActive(false);
			finPartida = false;
			SetEtiquetas(false);
		
			indice = 2;
			animaciones.CrossFade("Take 001");
			contadorErrores = 0;
			BuscarPalabra();
			G.RequestInterstitial();
		}

public void VentanaOut()
		{
			// Play(false) runs the panel's position tween backwards before the scene reloads.
			GameObject.Find(ventanaGanaste.name + "/fondo").GetComponent<TweenPosition>().Play(false);
			
			G.DestroyBanner();
			G.ShowInterstitial();
			// Reloading the scene restarts the whole round, including a new word request.
			Application.LoadLevel("Hangman");
		}
		
	public void VentanaOff()
		{
			if (!finPartida)
				ventanaGanaste.SetActive(false);
		}
		
	void SetEtiquetas(bool estado)
		{
			// Shows or hides the sprite of every object tagged "TagBtn". Iniciar hides them all.
			GameObject[] goBtns = GameObject.FindGameObjectsWithTag("TagBtn");
			for (int i = 0; i < goBtns.Length; i++)
				{
					UISprite spriteGo = goBtns[i].GetComponent<UISprite>();
					spriteGo.enabled = estado;
				}
		}
		
	void BuscarPalabra()
		{		   	
			Debug.Log("buscando palabra ");
			string buscarPalabrasURL = "http://www.hangman-words.example/ahorcado/get_3d.php";
			
			WWWForm form = new WWWForm();
			// The server picks the word by the language name stored in the singleton.
			form.AddField("idioma",MySingleton.Instance.idioma);
			
			WWW palabraWWW = new WWW(buscarPalabrasURL, form);
			Debug.Log("esta usando el idioma "+MySingleton.Instance.idioma);
			StartCoroutine(WaitForRequestPalabra(palabraWWW));	
		}
		
	IEnumerator WaitForRequestPalabra(WWW www)
		{
			// Waits for the request to finish. On error it only logs, so palabraCargada keeps its
			// previous value; on the first round it stays false and every letter press is ignored.
			yield return www;
			
			if (www.error == null) {			
				Debug.Log("WWW Ok!: " + www.text);		    
				Parsear (www.text);
			} else {			
				Debug.Log("WWW Error: "+ www.error);		       
			}
		}
		
	void Parsear(string archivo)
		{
			JSONNode jsonNodePalabra = JSONNode.Parse(archivo);	
			palabraBuscada = jsonNodePalabra["palabra"];	 					
			letrasDescubiertas = String.Empty;
			letrasPresionadas = String.Empty;

			Debug.Log("la palabra es "+palabraBuscada);
			palabraCargada = true;	
			lblPalabraFinal.text = palabraBuscada;
			// Drawn with no letters, so ArmarCasilleros shows only dashes and neither wins nor
			// plays a sound.
			ArmarCasilleros(palabraBuscada, letrasDescubiertas);	
		}

	//Arma el casillado para la cantidad de letras
	void ArmarCasilleros(string palabraBuscada, string letras)
		{
			int acumGuiones = 0;
			labelCasillero.text = String.Empty;
		
			int letraxPalabra = palabraBuscada.Length;
		
			for (int i = 0; i < letraxPalabra; i++) {

				// A case-sensitive match against the revealed letters. For "SOL" with letters "S",
				// the label becomes " S  -  - " with two dashes.
				if (letras.Contains(palabraBuscada[i].ToString())) {
								labelCasillero.text += " " + palabraBuscada[i] + " ";
				} else {
						labelCasillero.text += " - ";
						acumGuiones++;
				}
			}
			
			// The letters check keeps a first drawing with nothing pressed from counting as a win.
			if (acumGuiones == 0 && letras.Length>0) {			
				GanaPartida ();
					lblResultado.text="¡NICE!";
				//calculo cuantas estrellas otorgo como premio
				//ganaste con una palabra de x letras
					int sizeLetrasPalabra = palabraBuscada.Length;
				//letras que seleccione
					int sizeLetrasElegistes = letrasDescubiertas.Length;
			

			Debug.Log("Termino " + sizeLetrasPalabra + "  -   " + sizeLetrasElegistes);
			
				// Three stars for at most two misses. Otherwise two stars if at most four distinct
				// correct letters were found, else one.
				if (contadorErrores <= 2) {
					estrella1.SetActive(true);
					estrella2.SetActive(true);
					estrella3.SetActive(true);
				
				} else if (sizeLetrasElegistes <= 4) {

			estrella1.SetActive(true);
					estrella2.SetActive(true);
					estrella3.SetActive(false);
				} else {
					estrella1.SetActive(true);
					estrella2.SetActive(false);
					estrella3.SetActive(false);
				}
			
				finPartida = true;

				Sonar("ganaste");

			} else if(letras.Length>0){
				Sonar("tecla_ok");
		}
		
		}
	
		
		
	// cada vez que presiona una letra, esta se compara con la palabra buscada generando un evento de descubrimiento o error
	public void PresionaLetra(GameObject go)
		{
			// Input is ignored until the server word is parsed, after the round ends and for a
			// letter already pressed.
			if (!finPartida && palabraCargada) {														
				
				// The letter comes from the button's child "Label" text, so it must match the
				// word's characters exactly.
				string letra = GameObject.Find(go.name + "/Label").GetComponent<UILabel>().text;
				if (letrasPresionadas.Contains(letra))
					return;
				letrasPresionadas += letra;
			
				//Si la letr contiene el sonido de tecla OK y la mustro en el casillero
				if (palabraBuscada.Contains(letra)) {
					
					letrasDescubiertas += letra;
					ArmarCasilleros(palabraBuscada, letrasDescubiertas);
					
					UISprite spriteGo = GameObject.Find(go.name + "/Si").GetComponent<UISprite>();
			
					spriteGo.enabled = true;
				} else {
               	//si la palabra no esta descubierta se va armado el ahorcado
				

					string animacion = "Take 00" + indice;
					UISprite spriteGo = GameObject.Find(go.name + "/No").GetComponent<UISprite>();
					spriteGo.enabled = true;
					
						Sonar ("tecla_mal");
				
					if (indice < 7) {
						indice++;
						contadorErrores++;
						animaciones.CrossFade(animacion);
						// Once the miss animation has run its length, "Take 008" is queued after
						// it.
						Esperar(animacion, "Take 008");
					}
					else{
					finPartida=true;
					
					lblResultado.text="¡Buuu!";
					
					animaciones.CrossFade(animacion);
							// The loss opens the result window after "Take 007" ends. It skips the
							// win chain of "Take 010" and "Take 009".
							StartCoroutine(WaitRestaurar (animaciones [animacion].length));

							Sonar ("perdiste");
					}
				}
			}
					
		}
		
	void Esperar(string animacionActual, string nextAnimacion)
		{
			StartCoroutine(WaitAndCallback(animaciones[animacionActual].length, nextAnimacion));
					
		}

	IEnumerator WaitAndCallback(float waitTime,string nextAnimation) {
				yield return new WaitForSeconds(waitTime);
				animaciones.PlayQueued(nextAnimation);
			
	        }

	public void GanaPartida(){		
				string animacionActual = "Take 010";
				// Queued so it starts after any animation already playing. WaitGanar then queues
				// "Take 009" and, after that, opens the window.
				animaciones.PlayQueued(animacionActual);
				StartCoroutine (WaitGanar(animaciones [animacionActual].length));
		}

		//LUEGO de que espera termino la animacion de ganar, se ejecuta la animacion final
		IEnumerator WaitGanar(float waitTime)
		{
		
			yield return new WaitForSeconds(waitTime);
		
			string animacionFinal = "Take 009";
			animaciones.PlayQueued(animacionFinal);
			StartCoroutine(WaitRestaurar(animaciones[animacionFinal].length));

		}
		
		//Luego que termino la animacion, se activa la ventana donde dice ganaste
		IEnumerator WaitRestaurar(float waitTime)
		{		
			yield return new WaitForSeconds(waitTime);		
			ventanaGanaste.SetActive(true);
			GameObject.Find(ventanaGanaste.name + "/fondo").GetComponent<TweenPosition>().Play(true);
			
		}
		
	void Sonar(string archivo)
		{
		  Debug.Log("va a sonar "+ archivo);
			// Loads the clip by name from Resources and plays it through the object's single
			// AudioSource, cutting off any clip still playing.
			AudioClip clip = Resources.Load(archivo) as AudioClip;
			
			audioSource.clip = clip;
			audioSource.Play();
			}

	public void VolverHome()
		{
			Application.LoadLevel(0);
		}
}
