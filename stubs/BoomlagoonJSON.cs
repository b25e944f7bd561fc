// Stand-in for the Boomlagoon.JSON library: a JSON object/array/value model parsed and written with System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	internal enum JSONValueType { String, Number, Object, Array, Boolean, Null }

	public class JSONValue
	{
		internal JSONValueType Type;
		public string Str { get; private set; }
		public double Number { get; private set; }
		internal JSONObject Obj;
		internal JSONArray Array;
		internal bool Boolean;

		internal JSONValue(JSONValueType type) { Type = type; }

		public static implicit operator JSONValue(string str) { return new JSONValue(JSONValueType.String) { Str = str }; }
		public static implicit operator JSONValue(double number) { return new JSONValue(JSONValueType.Number) { Number = number }; }
		/// <summary>
		/// This stub has no implicit conversions from bool or JSONObject, unlike Boomlagoon.JSON,
		/// which provides both.
		/// </summary>
		public static implicit operator JSONValue(JSONArray array) { return new JSONValue(JSONValueType.Array) { Array = array }; }

		internal static JSONValue From(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.GetDouble();
				case JsonValueKind.True: return new JSONValue(JSONValueType.Boolean) { Boolean = true };
				case JsonValueKind.False: return new JSONValue(JSONValueType.Boolean) { Boolean = false };
				case JsonValueKind.Object: return new JSONValue(JSONValueType.Object) { Obj = JSONObject.From(e) };
				case JsonValueKind.Array:
					var array = new JSONArray();
					foreach (var item in e.EnumerateArray()) array.Add(From(item));
					return array;
				default: return new JSONValue(JSONValueType.Null);
			}
		}

		internal void Write(Utf8JsonWriter w)
		{
			switch (Type)
			{
				case JSONValueType.String: if (Str == null) w.WriteNullValue(); else w.WriteStringValue(Str); break;
				case JSONValueType.Number: w.WriteNumberValue(Number); break;
				case JSONValueType.Object: Obj.Write(w); break;
				case JSONValueType.Array: Array.Write(w); break;
				case JSONValueType.Boolean: w.WriteBooleanValue(Boolean); break;
				default: w.WriteNullValue(); break;
			}
		}

		internal static string Text(System.Action<Utf8JsonWriter> write)
		{
			using var stream = new MemoryStream();
			using (var w = new Utf8JsonWriter(stream)) write(w);
			return Encoding.UTF8.GetString(stream.ToArray());
		}
	}

	public class JSONArray
	{
		private readonly List<JSONValue> values = new List<JSONValue>();

		public void Add(JSONValue value) { values.Add(value); }
		public int Length { get { return values.Count; } }
		public JSONValue this[int index] { get { return values[index]; } }

		internal void Write(Utf8JsonWriter w)
		{
			w.WriteStartArray();
			foreach (var v in values) v.Write(w);
			w.WriteEndArray();
		}

		public override string ToString() { return JSONValue.Text(Write); }
	}

	public class JSONObject : IEnumerable
	{
		private readonly Dictionary<string, JSONValue> values = new Dictionary<string, JSONValue>();

		public void Add(string key, JSONValue value) { values[key] = value; }
		public bool ContainsKey(string key) { return values.ContainsKey(key); }

		public JSONValue GetValue(string key)
		{
			values.TryGetValue(key, out var value);
			return value;
		}

		public string GetString(string key) { var v = GetValue(key); return v == null ? string.Empty : v.Str; }
		public double GetNumber(string key) { var v = GetValue(key); return v == null ? 0 : v.Number; }
		public bool GetBoolean(string key) { var v = GetValue(key); return v != null && v.Boolean; }
		public JSONObject GetObject(string key) { var v = GetValue(key); return v == null ? null : v.Obj; }
		public JSONArray GetArray(string key) { var v = GetValue(key); return v == null ? null : v.Array; }

		public static JSONObject Parse(string json)
		{
			try
			{
				using var doc = JsonDocument.Parse(json);
				return doc.RootElement.ValueKind == JsonValueKind.Object ? From(doc.RootElement) : null;
			}
			catch (System.Exception)
			{
				return null;
			}
		}

		internal static JSONObject From(JsonElement e)
		{
			var obj = new JSONObject();
			foreach (var p in e.EnumerateObject()) obj.Add(p.Name, JSONValue.From(p.Value));
			return obj;
		}

		internal void Write(Utf8JsonWriter w)
		{
			w.WriteStartObject();
			foreach (var pair in values)
			{
				w.WritePropertyName(pair.Key);
				pair.Value.Write(w);
			}
			w.WriteEndObject();
		}

		public override string ToString() { return JSONValue.Text(Write); }
		IEnumerator IEnumerable.GetEnumerator() { return values.GetEnumerator(); }
	}
}
