/*
 * Converts JSON text into Hashtable, ArrayList and primitive values and back, using
 * System.Text.Json. Decoding parses into a JsonDocument and turns its root element into objects
 * recursively through toObject before the document is disposed. Encoding walks the object graph
 * recursively through write into a memory stream and returns it as UTF-8 text.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

/// <summary>
/// JSON to and from Hashtable (object), ArrayList (array), string, int/long/double, bool and null.
/// A whole number comes back as int when it fits, else long; other numbers as double.
/// </summary>
public class MiniJSON
{
	/// <summary>
	/// Returns null for null or invalid text.
	/// </summary>
	public static object jsonDecode(string json) {
		try {
			using (JsonDocument doc = JsonDocument.Parse(json)) {
				return toObject(doc.RootElement);
			}
		} catch (Exception) {
			return null;
		}
	}

	public static string jsonEncode(object json) {
		MemoryStream stream = new MemoryStream();
		JsonWriterOptions options = new JsonWriterOptions();
		// Leaves non-ASCII letters and HTML-sensitive characters such as < and & unescaped in the
		// output.
		options.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
		// Disposing the writer flushes its buffered bytes into the stream, which must happen
		// before ToArray reads them.
		using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options)) {
			write(writer, json);
		}
		return Encoding.UTF8.GetString(stream.ToArray());
	}

	private static object toObject(JsonElement e) {
		switch (e.ValueKind) {
		case JsonValueKind.Object:
			Hashtable table = new Hashtable();
			foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = toObject(p.Value);
			return table;
		case JsonValueKind.Array:
			ArrayList list = new ArrayList();
			foreach (JsonElement item in e.EnumerateArray()) list.Add(toObject(item));
			return list;
		case JsonValueKind.String:
			return e.GetString();
		case JsonValueKind.Number:
			int i;
			long l;
			// Tried narrowest first: 5 comes back as int, 3000000000 as long, 2.5 as double.
			if (e.TryGetInt32(out i)) return i;
			if (e.TryGetInt64(out l)) return l;
			return e.GetDouble();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		}
		return null;
	}

	private static void write(Utf8JsonWriter w, object v) {
		if (v is IDictionary) {
			w.WriteStartObject();
			foreach (DictionaryEntry entry in (IDictionary)v) {
				w.WritePropertyName(entry.Key.ToString());
				write(w, entry.Value);
			}
			w.WriteEndObject();
			return;
		}
		if (v is IList) {
			w.WriteStartArray();
			foreach (object item in (IList)v) write(w, item);
			w.WriteEndArray();
			return;
		}
		// Null gives TypeCode.Empty and is written as null; strings, chars and any other type fall
		// through to their ToString as a JSON string.
		switch (Convert.GetTypeCode(v)) {
		case TypeCode.Empty:
		case TypeCode.DBNull:
			w.WriteNullValue();
			return;
		case TypeCode.Boolean:
			w.WriteBooleanValue((bool)v);
			return;
		case TypeCode.SByte:
		case TypeCode.Byte:
		case TypeCode.Int16:
		case TypeCode.UInt16:
		case TypeCode.Int32:
		case TypeCode.UInt32:
		case TypeCode.Int64:
			w.WriteNumberValue(Convert.ToInt64(v));
			return;
		// Kept apart because values above long.MaxValue would overflow Convert.ToInt64.
		case TypeCode.UInt64:
			w.WriteNumberValue((ulong)v);
			return;
		case TypeCode.Single:
			w.WriteNumberValue((float)v);
			return;
		case TypeCode.Double:
		case TypeCode.Decimal:
			w.WriteNumberValue(Convert.ToDouble(v));
			return;
		}
		w.WriteStringValue(v.ToString());
	}
}
