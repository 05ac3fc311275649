using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// The load stage of the start: the saved account, the list of downloadable resources and the
/// config tables (items, shop, settlement, events), read from the game's data files.
/// </summary>
public class LoadMgr {

	private static LoadMgr _i;
	public static LoadMgr i { get { if (_i == null) _i = new LoadMgr(); return _i; } }

	/// <summary>The saved account id and password; empty for a player who logs in by device.</summary>
	public string uId;
	public string uPw;
	/// <summary>The downloadable resources by key.</summary>
	public Dictionary<string, ResourceData> ResourceDic = new Dictionary<string, ResourceData>();
	private readonly HashSet<string> loadedRes = new HashSet<string>();

	private LoadMgr() {
		uId = Tool.GetStrPrefs("id");
		uPw = Tool.GetStrPrefs("pw");
	}

	/// <summary>Reads the resource list and the config tables, then passes the load stage.</summary>
	public void Load() {
		ReadResourceList();
		PreParseXml();
		Checker.i.LoadOk();
	}

	/// <summary>Parses the config tables the game's managers read.</summary>
	public void PreParseXml() {
		Global.InitMap();
		ItemMgr.i.coreXml = Store.i.GetRes<string>("xml/item");
		ItemMgr.i.desXml = Store.i.GetRes<string>("xml/lang/item_des");
		ShopMgr.i.xml = Store.i.GetRes<string>("xml/shop");
		SettleMgr.xml = Store.i.GetRes<string>("xml/settle");
		NActivityMgr.xml = Store.i.GetRes<string>("xml/nactivity");
	}

	/// <summary>
	/// The resource list: one "res" element a resource (key, name, type, url, version, priority).
	/// A resource counts as loaded once its file of that version is on the device.
	/// </summary>
	private void ReadResourceList() {
		ResourceDic.Clear();
		loadedRes.Clear();
		string xml = Store.i.GetRes<string>("xml/resource");
		if (string.IsNullOrEmpty(xml)) return;
		XmlNode root = XMLFactory.ParseXML(xml);
		foreach (XmlNode node in root.ChildNodes) {
			if (node.Attributes == null) continue;
			ResourceData data = new ResourceData();
			data.key = node.Attributes["key"].Value;
			data.name = node.Attributes["name"].Value;
			data.type = (ResourceModule)System.Enum.Parse(typeof(ResourceModule), node.Attributes["type"].Value);
			data.URL = node.Attributes["url"].Value;
			data.version = CommonUtils.ParseInt(node.Attributes["version"].Value);
			data.priority = CommonUtils.ParseInt(node.Attributes["priority"].Value);
			ResourceDic[data.key] = data;
			if (File.Exists(data.GetNativePath()) || InGameData(data.URL)) loadedRes.Add(data.key);
		}
	}

	// a resource shipped with the game's data files
	private static bool InGameData(string url) {
		string dir = Path.GetDirectoryName(Path.Combine(Resources.root, url));
		return Directory.Exists(dir) && Directory.GetFiles(dir, Path.GetFileName(url) + ".*").Length > 0;
	}

	/// <summary>Whether every resource of a module is loaded.</summary>
	public bool IsLoadResourceComplete(ResourceModule module) {
		foreach (ResourceData data in ResourceDic.Values)
			if (data.type == module && !loadedRes.Contains(data.key)) return false;
		return true;
	}

	public static void LogoutGC() { _i = null; }

} // LoadMgr
