using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Payments not yet confirmed by the server, kept in files per store ("iPhone", "android", "kr")
/// until the server confirms them: one record (the store's receipt) a line.
/// </summary>
public class PayFileOpt {

	public const string IPHONE = "iPhone";
	public const string ANDROID = "android";
	public const string KR = "kr";

	private static PayFileOpt _i;
	public static PayFileOpt i { get { if (_i == null) _i = new PayFileOpt(); return _i; } }

	private readonly Dictionary<string, List<string>> records = new Dictionary<string, List<string>>();

	private PayFileOpt() {
		Load(IPHONE);
		Load(ANDROID);
		Load(KR);
	}

	private static string FilePath(string store) {
		return Path.Combine(Application.persistentDataPath, "pay_" + store + ".txt");
	}

	private void Load(string store) {
		List<string> l = new List<string>();
		string f = FilePath(store);
		if (File.Exists(f)) {
			foreach (string line in File.ReadAllLines(f)) {
				if (line.Length > 0) l.Add(line);
			}
		}
		records[store] = l;
	}

	private void Save(string store) {
		string f = FilePath(store);
		Directory.CreateDirectory(Path.GetDirectoryName(f));
		File.WriteAllLines(f, records[store].ToArray());
	}

	/// <summary>Drops a record the server has confirmed (saved by the Save call that follows).</summary>
	public void Remove(string store, string record) {
		List<string> l;
		if (record == null || !records.TryGetValue(store, out l)) return;
		l.Remove(record);
	}

	/// <summary>Writes the App Store records.</summary>
	public void SaveFileOpt() { Save(IPHONE); }
	/// <summary>Writes the Google Play records.</summary>
	public void SaveGGOpt() { Save(ANDROID); }
	/// <summary>Writes the Korean store records.</summary>
	public void SaveKROpt() { Save(KR); }
}
