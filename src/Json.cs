/// <summary>
/// The second JSON entry point of the scripts; same rules as MiniJSON.
/// </summary>
public class Json
{
	public static object Deserialize(string json) {
		return MiniJSON.jsonDecode(json);
	}

	public static string Serialize(object obj) {
		return MiniJSON.jsonEncode(obj);
	}
}
