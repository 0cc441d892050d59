// Replacement for SimpleJSON, which NuGet does not serve: the members that Controller.Parsear uses,
// handed on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		JsonElement valor;

		public static JSONNode Parse(string json) => new JSONNode { valor = JsonDocument.Parse(json).RootElement };
		public JSONNode this[string clave] => new JSONNode { valor = valor.GetProperty(clave) };
		public static implicit operator string(JSONNode n) => n.valor.ValueKind == JsonValueKind.String ? n.valor.GetString() : n.valor.ToString();
	}
}
