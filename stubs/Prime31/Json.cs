// Stand-in for the Prime31 plugins' Json helper: encoding is handed to System.Text.Json.
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Prime31
{
	public static class Json
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		/// <summary>Hashtable / Dictionary as objects, ArrayList / List as arrays, primitives as themselves.</summary>
		public static string encode(object obj)
		{
			return JsonSerializer.Serialize(obj, options);
		}
	}
}
