// Stand-in for Boomlagoon's JSON library: parsing is handed on to System.Text.Json.
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public class JSONObject
	{
		readonly JsonElement root;

		JSONObject( JsonElement root ) { this.root = root; }

		/// <summary>
		/// Returns null for text that is not a JSON object.
		/// </summary>
		public static JSONObject Parse( string text )
		{
			try {
				JsonElement e = JsonDocument.Parse( text ).RootElement;
				return e.ValueKind == JsonValueKind.Object ? new JSONObject( e ) : null;
			}
			catch( JsonException ) {
				return null;
			}
		}

		public string GetString( string key )
		{
			return root.TryGetProperty( key, out JsonElement v ) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
		}

		public double GetNumber( string key )
		{
			return root.TryGetProperty( key, out JsonElement v ) && v.ValueKind == JsonValueKind.Number ? v.GetDouble() : 0;
		}
	}
}
