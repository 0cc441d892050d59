// Stand-in for the game's word server, which is not rebuilt here: on port 8080 it reads the form
// field idioma and answers {"palabra":"..."} with a word of that language, or 404.
using System.Net;
using System.Text;
using System.Web;

var palabras = new Dictionary<string, string[]>
{
	["Spanish"] = ["SANTIAGO", "GATO", "CABALLO", "MANZANA"],
	["English"] = ["HOUSE", "GARDEN", "WINDOW", "APPLE"],
};
var servidor = new HttpListener();
servidor.Prefixes.Add("http://+:8080/");
servidor.Start();
Console.WriteLine("Word server listening on port 8080");
while (true)
{
	var c = servidor.GetContext();
	var idioma = HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd())["idioma"];
	Console.WriteLine("idioma: " + idioma);
	if (idioma != null && palabras.TryGetValue(idioma, out var lista))
		c.Response.OutputStream.Write(Encoding.UTF8.GetBytes("{\"palabra\":\"" + lista[Random.Shared.Next(lista.Length)] + "\"}"));
	else
		c.Response.StatusCode = 404;
	c.Response.Close();
}
