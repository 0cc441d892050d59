// Stand-in for the Unity engine, which is not rebuilt here: only the members that the scripts and
// the start call, running the scripts in a console. Coroutines run to their end at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class GameObject
	{
		internal static List<GameObject> escena = new();
		internal List<Component> componentes = new();
		public string name, tag;
		public GameObject parent;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name, GameObject parent = null, string tag = null)
		{
			this.name = name;
			this.parent = parent;
			this.tag = tag;
			escena.Add(this);
		}

		public void SetActive(bool valor) => activeSelf = valor;
		public T GetComponent<T>() where T : Component => componentes.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			componentes.Add(c);
			return c;
		}

		string Ruta => parent == null ? name : parent.Ruta + "/" + name;
		public static GameObject Find(string ruta) => escena.FirstOrDefault(o => ("/" + o.Ruta).EndsWith("/" + ruta));
		public static GameObject[] FindGameObjectsWithTag(string tag) => escena.Where(o => o.tag == tag).ToArray();
	}

	public class Component
	{
		public GameObject gameObject;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator rutina)
		{
			while (rutina.MoveNext())
				(rutina.Current as WWW)?.pedido.Wait();
		}
	}

	public class WaitForSeconds
	{
		/// <summary>
		/// The seconds are dropped and no time passes here, unlike Unity, which resumes the
		/// coroutine only after that delay.
		/// </summary>
		public WaitForSeconds(float segundos) { }
	}

	public class AnimationState
	{
		public float length;
	}

	// The hangman model's clips are art that is not here: each is blank and only logged.
	public class Animation : Behaviour
	{
		public AnimationState this[string clip] => new AnimationState();
		public void CrossFade(string clip) => Debug.Log("Animation.CrossFade " + clip);
		public void PlayQueued(string clip) => Debug.Log("Animation.PlayQueued " + clip);
	}

	public class AudioClip
	{
		public string name;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() => Debug.Log("AudioSource.Play " + clip?.name);
	}

	public static class Resources
	{
		/// <summary>
		/// Only a .wav file beside the program is found, and it always returns an AudioClip, unlike
		/// Unity, which loads any asset type from Resources folders.
		/// </summary>
		public static object Load(string path) =>
			File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav")) ? new AudioClip { name = path } : null;
	}

	public static class Debug
	{
		public static void Log(object mensaje) => Console.WriteLine(mensaje);
	}

	public static class Application
	{
		static readonly Dictionary<object, Action> niveles = new();

		public static void Registrar(Action escena, params object[] claves)
		{
			foreach (var clave in claves)
				niveles[clave] = escena;
		}

		public static void LoadLevel(int nivel) => Cargar(nivel);
		public static void LoadLevel(string nombre) => Cargar(nombre);

		static void Cargar(object clave)
		{
			GameObject.escena.Clear();
			niveles[clave]();
			// Only a non-public Start is looked up and it runs inside this call, unlike Unity,
			// which also calls a public Start, and does so later.
			foreach (var c in GameObject.escena.ToList().SelectMany(o => o.componentes))
				c.GetType().GetMethod("Start", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.Invoke(c, null);
		}
	}

	public class WWWForm
	{
		internal Dictionary<string, string> campos = new();
		public void AddField(string campo, string valor) => campos[campo] = valor;
	}

	public class WWW
	{
		public string text, error;
		internal Task pedido;

		public WWW(string url, WWWForm form) => pedido = Pedir(url, form);

		async Task Pedir(string url, WWWForm form)
		{
			try
			{
				using var cliente = new HttpClient();
				var respuesta = await cliente.PostAsync(url, new FormUrlEncodedContent(form.campos));
				text = await respuesta.Content.ReadAsStringAsync();
				if (!respuesta.IsSuccessStatusCode)
					error = (int)respuesta.StatusCode + " " + respuesta.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}
}
