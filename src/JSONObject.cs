using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// One message to the server and its reply. Add puts a field into what is sent; JustAdd keeps a
/// value with the message on this side only (a callback, the item being bought) for the action
/// that handles the reply. The reply's fields are read with GetRecd. Parse reads a JSON text into
/// the received fields; GetField, HasField, list and n walk such a tree.
/// </summary>
public class JSONObject {

	private Hashtable send = new Hashtable();
	private Hashtable local = new Hashtable();
	private Hashtable recd = new Hashtable();

	/// <summary>Items of an array node (GetField of an array).</summary>
	public List<JSONObject> list = new List<JSONObject>();
	/// <summary>Value of a number node.</summary>
	public float n;
	/// <summary>Value of a text node.</summary>
	public string str;

	public JSONObject() {}

	public Hashtable SendData { get { return send; } }
	public Hashtable RecdData { get { return recd; } set { recd = value ?? new Hashtable(); } }

	public void Add(string key, object val) { send[key] = val; }
	public void JustAdd(string key, object val) { local[key] = val; }

	public bool SendHasKey(string key) { return send.ContainsKey(key) || local.ContainsKey(key); }
	public T GetSend<T>(string key) {
		if (local.ContainsKey(key)) return CommonUtils.GetVal<T>(local, key);
		return CommonUtils.GetVal<T>(send, key);
	}

	public bool RecdHasKey(string key) { return recd.ContainsKey(key); }
	public T GetRecd<T>(string key) { return CommonUtils.GetVal<T>(recd, key); }
	/// <summary>A received text field that the server sends Base64 encoded, as UTF-8 text.</summary>
	public string GetRecdBase64Decode(string key) {
		string v = GetRecd<string>(key);
		return string.IsNullOrEmpty(v) ? v : Encoding.UTF8.GetString(Convert.FromBase64String(v));
	}

	public bool HasField(string key) { return recd.ContainsKey(key); }
	public JSONObject GetField(string key) { return Wrap(recd[key]); }

	/// <summary>The sent fields as JSON (the JustAdd values stay out).</summary>
	public string SendDataJosn { get { return ToString(send); } }
	public string RecdDataJosn { get { return ToString(recd); } }

	public override string ToString() { return SendDataJosn; }

	/// <summary>Reads a JSON text into the received fields; a text that is not an object gives none.</summary>
	public static JSONObject Parse(string json) {
		JSONObject jo = new JSONObject();
		object v = ParseValue(json);
		if (v is Hashtable) jo.recd = (Hashtable)v;
		else if (v != null) jo = Wrap(v);
		return jo;
	}

	/// <summary>A JSON text as Hashtable, ArrayList, string, long, double, bool or null.</summary>
	public static object ParseValue(string json) {
		if (string.IsNullOrEmpty(json)) return null;
		try {
			using (JsonTextReader reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None }) {
				return FromToken(JToken.ReadFrom(reader));
			}
		} catch (JsonException e) {
			Debug.LogWarning("[JSONObject.Parse] " + e.Message);
			return null;
		}
	}

	private static object FromToken(JToken t) {
		switch (t.Type) {
		case JTokenType.Object:
			Hashtable h = new Hashtable();
			foreach (JProperty p in ((JObject)t).Properties()) h[p.Name] = FromToken(p.Value);
			return h;
		case JTokenType.Array:
			ArrayList a = new ArrayList();
			foreach (JToken c in (JArray)t) a.Add(FromToken(c));
			return a;
		case JTokenType.Integer: return t.Value<long>();
		case JTokenType.Float: return t.Value<double>();
		case JTokenType.Boolean: return t.Value<bool>();
		case JTokenType.Null:
		case JTokenType.Undefined: return null;
		default: return t.ToString();
		}
	}

	private static JSONObject Wrap(object v) {
		JSONObject jo = new JSONObject();
		if (v is Hashtable) jo.recd = (Hashtable)v;
		else if (v is ArrayList) foreach (object o in (ArrayList)v) jo.list.Add(Wrap(o));
		else if (v is string) {
			jo.str = (string)v;
			float.TryParse(jo.str, NumberStyles.Float, CultureInfo.InvariantCulture, out jo.n);
		}
		else if (v != null && !(v is bool)) jo.n = Convert.ToSingle(v, CultureInfo.InvariantCulture);
		return jo;
	}

	/// <summary>A value as JSON: tables as objects, lists as arrays, numbers as numbers, the rest as text.</summary>
	public static string ToString(object v) {
		StringBuilder sb = new StringBuilder();
		Write(sb, v);
		return sb.ToString();
	}

	private static void Write(StringBuilder sb, object v) {
		if (v == null) { sb.Append("null"); return; }
		if (v is IDictionary) {
			sb.Append('{');
			bool first = true;
			foreach (DictionaryEntry e in (IDictionary)v) {
				if (!first) sb.Append(',');
				first = false;
				sb.Append(JsonConvert.ToString(e.Key.ToString())).Append(':');
				Write(sb, e.Value);
			}
			sb.Append('}');
		} else if (v is IList) {
			sb.Append('[');
			bool first = true;
			foreach (object o in (IList)v) {
				if (!first) sb.Append(',');
				first = false;
				Write(sb, o);
			}
			sb.Append(']');
		} else if (v is bool) sb.Append((bool)v ? "true" : "false");
		else if (v is int || v is long || v is short || v is byte || v is float || v is double || v is decimal)
			sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture));
		else sb.Append(JsonConvert.ToString(Convert.ToString(v, CultureInfo.InvariantCulture)));
	}

} // JSONObject
