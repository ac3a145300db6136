// Stand-in for the Facebook SDK, a sign-in service that cannot be had here: login always succeeds
// on this machine and "/me" answers a first name. Json hands on to System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public delegate void FacebookDelegate (FBResult result);

public class FBResult
{
	public string Text;
	public FBResult (string text) { Text = text; }
}

public static class FB
{
	public static bool IsLoggedIn { get; private set; }

	public static void Login (string scope, FacebookDelegate callback)
	{
		IsLoggedIn = true;
		callback (new FBResult ("{\"logged_in\":true}"));
	}

	public static void Logout () { IsLoggedIn = false; }

	public static void API (string query, Facebook.HttpMethod method, FacebookDelegate callback)
	{
		callback (new FBResult (IsLoggedIn && query.StartsWith ("/me") ? "{\"first_name\":\"Player\"}" : "{}"));
	}
}

namespace Facebook
{
	public enum HttpMethod { GET, POST, DELETE }
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		// Objects become Dictionary<string, object>, arrays List<object>; null when it is no JSON.
		public static object Deserialize (string json)
		{
			try {
				return Value (JsonDocument.Parse (json).RootElement);
			} catch (JsonException) {
				return null;
			}
		}

		static object Value (JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Object: return e.EnumerateObject ().ToDictionary (p => p.Name, p => Value (p.Value));
			case JsonValueKind.Array: return e.EnumerateArray ().Select (Value).ToList ();
			case JsonValueKind.String: return e.GetString ();
			case JsonValueKind.Number: return e.TryGetInt64 (out long l) ? l : (object)e.GetDouble ();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
			}
		}
	}
}
