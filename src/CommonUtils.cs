using System;
using System.Collections;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Parsing, dates, random numbers and value conversion shared by the whole game.
/// </summary>
public static class CommonUtils {

	/// <summary>
	/// The value under key, converted to T: numbers from their text, text from numbers, "1" or
	/// "true" for bool. A missing key, a null or an empty text gives default(T).
	/// </summary>
	public static T GetVal<T>(this Hashtable data, string key) {
		if (data == null || key == null || !data.ContainsKey(key)) return default(T);
		return ToValue<T>(data[key]);
	}

	public static T ToValue<T>(object v) {
		return (T)ToValue(v, typeof(T));
	}

	public static object ToValue(object v, Type t) {
		if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
		if (t.IsInstanceOfType(v)) return v;
		if (t == typeof(string)) return Convert.ToString(v, CultureInfo.InvariantCulture);
		string s = v as string;
		if (s != null) {
			s = s.Trim();
			if (s.Length == 0) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
			if (t == typeof(DateTime)) return DateParse(s);
			if (t == typeof(int)) return (int)double.Parse(s, CultureInfo.InvariantCulture);
			if (t == typeof(long)) return (long)double.Parse(s, CultureInfo.InvariantCulture);
		}
		if (t == typeof(bool) && !(v is bool)) return Convert.ToDouble(v, CultureInfo.InvariantCulture) != 0;
		if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt32(v, CultureInfo.InvariantCulture));
		return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A date as the server writes it ("yyyy-MM-dd HH:mm:ss"); an empty or unreadable text gives
	/// DateTime.MinValue.
	/// </summary>
	public static DateTime DateParse(string date) {
		DateTime d;
		if (string.IsNullOrEmpty(date)) return DateTime.MinValue;
		string[] formats = { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd H:mm:ss", "yyyy/MM/dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd" };
		if (DateTime.TryParseExact(date.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
		return DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : DateTime.MinValue;
	}

	// ---- text ----

	/// <summary>A null or empty text.</summary>
	public static bool IsEmpty(string s) {
		return string.IsNullOrEmpty(s);
	}

	/// <summary>True when the text holds anything but digits (an empty text is no number either).</summary>
	public static bool StrContainChar(string s) {
		if (string.IsNullOrEmpty(s)) return true;
		foreach (char c in s) {
			if (c < '0' || c > '9') return true;
		}
		return false;
	}

	/// <summary>A value's text as UTF-8 Base64 (names and texts go to the server so).</summary>
	public static string Base64Encode(object v) {
		string s = v == null ? string.Empty : Convert.ToString(v, CultureInfo.InvariantCulture);
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
	}

	/// <summary>A Base64 text from the server as UTF-8 text; a text that is no Base64 stays as it is.</summary>
	public static string Base64Decode(object v) {
		string s = v == null ? null : Convert.ToString(v, CultureInfo.InvariantCulture);
		if (string.IsNullOrEmpty(s)) return string.Empty;
		try {
			return Encoding.UTF8.GetString(Convert.FromBase64String(s.Trim()));
		} catch (FormatException) {
			return s;
		}
	}

	public static string URLDecode(string s) {
		if (string.IsNullOrEmpty(s)) return s;
		return Uri.UnescapeDataString(s.Replace('+', ' '));
	}

	// ---- numbers ----

	/// <summary>A decimal text as int; an empty or unreadable text gives 0.</summary>
	public static int ParseInt(string s) {
		if (string.IsNullOrEmpty(s)) return 0;
		s = s.Trim();
		int v;
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v)) return v;
		double d;
		if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return (int)d;
		return 0;
	}

	/// <summary>A hexadecimal text (item ids such as "70100602") as int; an unreadable text gives 0.</summary>
	public static int ParseInt16(string s) {
		if (string.IsNullOrEmpty(s)) return 0;
		s = s.Trim();
		if (s.StartsWith("0x") || s.StartsWith("0X")) s = s.Substring(2);
		uint v;
		if (uint.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v)) return unchecked((int)v);
		return 0;
	}

	/// <summary>A number in the given base (2, 8, 10 or 16; hex in small letters, as item ids are).</summary>
	public static string ToString(int value, int toBase) {
		return Convert.ToString(value, toBase);
	}

	public static float ParseFloat(string s) {
		if (string.IsNullOrEmpty(s)) return 0f;
		float v;
		return float.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
	}

	// ---- random ----

	private static System.Random rand = new System.Random();

	/// <summary>A whole number from 0 up to max (max excluded).</summary>
	public static int GetRandomInt(int max) {
		return GetRandomInt(0, max);
	}

	/// <summary>A whole number from min up to max (max excluded); min when the range is empty.</summary>
	public static int GetRandomInt(int min, int max) {
		if (max <= min) return min;
		return rand.Next(min, max);
	}

	/// <summary>A number from min to max.</summary>
	public static float GetRandom(float min, float max) {
		if (max <= min) return min;
		return min + (float)rand.NextDouble() * (max - min);
	}

	// ---- dates ----

	public static string GetFormatDate(DateTime date, string format) {
		return date.ToString(format, CultureInfo.InvariantCulture);
	}

	public static bool IsSameDay(DateTime a, DateTime b) {
		return a.Date == b.Date;
	}

} // CommonUtils
