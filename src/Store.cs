using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Loads the game's resources: config texts, textures, materials and models from the game's
/// data (Resources), and what the device lacks from the file server, by version; keeps what it
/// loaded, and the level objects fetched before a scene opens.
/// </summary>
public class Store {

	private static Store _i;
	public static Store i { get { if (_i == null) _i = new Store(); return _i; } }

	/// <summary>Loaded resources by type and path.</summary>
	private readonly Dictionary<string, object> cache = new Dictionary<string, object>();
	/// <summary>Level objects by level name, kept until the level is up.</summary>
	private readonly Dictionary<string, Object> levelObjs = new Dictionary<string, Object>();

	// ---- resources ----

	/// <summary>The resource at path: a string gives the text of a text file (null when there is none).</summary>
	public T GetRes<T>(string path) {
		if (CommonUtils.IsEmpty(path)) return default(T);
		path = Clean(path);
		string key = typeof(T).Name + ":" + path;
		object o;
		if (cache.TryGetValue(key, out o) && Alive(o)) return (T)o;
		if (typeof(T) == typeof(string)) {
			TextAsset ta = Resources.Load<TextAsset>(path);
			o = ta == null ? null : ta.text;
		} else {
			Type t = typeof(T) == typeof(Object) ? typeof(GameObject) : typeof(T);
			o = Resources.Load(path, t);
		}
		if (o == null) return default(T);
		cache[key] = o;
		return (T)o;
	}

	/// <summary>
	/// The resource at path for callback: from the game's data when there, else downloaded (file
	/// server path url, version ver) and kept on the device. A model is given as a copy when inst.
	/// </summary>
	public void GetRes<T>(string path, string url, int ver, ResCallback callback, object param, bool inst) {
		CallBackData cbd = new CallBackData(callback, param, path, CommonUtils.IsEmpty(url) ? path : url, ver, inst, typeof(T));
		T res = GetRes<T>(path);
		if (res != null) {
			Give(cbd, res);
			return;
		}
		// not in the game's data: from the device, or from the file server
		ImgData imgData = HeadImgManager.GetImgData("res_" + path);
		if (imgData.HeadUrl != cbd.netPath || imgData.ImgVer != ver) imgData = HeadImgManager.AddData("res_" + path, cbd.netPath, ver);
		imgData.asset = true;
		cbd.imgData = imgData;
		GameUtils.GetWWW(imgData, new LoadCallback(ResLoaded), cbd);
	}
	public void GetRes<T>(string path, int ver, ResCallback callback, object param, bool inst) {
		GetRes<T>(path, null, ver, callback, param, inst);
	}
	/// <summary>The resource at path for callback, at the version the resource list gives.</summary>
	public void GetRes<T>(string path, ResCallback callback, object param) {
		GetRes<T>(path, null, ListVer(ResourceData.GetResourceKey(path, ResourceType.paint)), callback, param, false);
	}

	public void GetRes<T>(string path, ResCallback callback) {
		GetRes<T>(path, callback, null);
	}

	// a downloaded (or device) file turned into the asked resource
	private void ResLoaded(WWW www, object param) {
		CallBackData cbd = (CallBackData)param;
		object res = null;
		if (www != null && CommonUtils.IsEmpty(www.error)) {
			if (cbd.type == typeof(string)) res = www.text;
			else if (typeof(Texture).IsAssignableFrom(cbd.type)) {
				Texture2D tt = Tool.WWWTexture(www);
				if (tt != null) tt.name = Path.GetFileName(cbd.path);
				res = tt;
			} else if (cbd.type == typeof(TextAsset)) res = new TextAsset(www.bytes);
			else Debug.LogWarning("[Store.ResLoaded] a " + cbd.type.Name + " cannot be made from a file: " + cbd.path);
		} else {
			Debug.LogWarning("[Store.ResLoaded] " + cbd.path + ": " + (www == null ? "no file" : www.error));
		}
		if (res != null) {
			cache[cbd.type.Name + ":" + Clean(cbd.path)] = res;
			cbd.imgData.LoadCnt = 0;
		}
		Give(cbd, res);
	}

	private void Give(CallBackData cbd, object res) {
		if (cbd.instance && res is GameObject) {
			GameObject src = (GameObject)res;
			GameObject go = (GameObject)Object.Instantiate(src);
			go.name = src.name;
			res = go;
		}
		if (cbd.cb != null) cbd.cb(cbd.path, res, cbd.param);
	}

	// ---- models ----

	/// <summary>A copy of the model at path.</summary>
	public GameObject GetGo(string path) {
		GameObject res = GetRes<GameObject>(path);
		if (res == null) return null;
		GameObject go = (GameObject)Object.Instantiate(res);
		go.name = res.name;
		return go;
	}
	/// <summary>A copy of the model at path under parent.</summary>
	public GameObject GetGo(string path, Component parent) {
		GameObject go = GetGo(path);
		if (go != null && parent != null) {
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
		}
		return go;
	}
	/// <summary>A copy of the model at path under parent, on layer (children too).</summary>
	public GameObject GetGo(string path, Component parent, int layer) {
		GameObject go = GetGo(path, parent);
		if (go != null) GameUtils.SetLayerRecursively(go.transform, layer);
		return go;
	}
	/// <summary>A copy of an item's model from the game's data; null when the game's data lacks it.</summary>
	public GameObject GetItemGoRes(string itemId) {
		string path = GameUtils.GetResModelById(itemId);
		if (CommonUtils.IsEmpty(path) || !InData(path)) return null;
		return GetGo(path);
	}

	// ---- textures ----

	/// <summary>An item's icon.</summary>
	public Texture2D GetIconTt(string iconId) {
		return GetRes<Texture2D>(ResourceData.GetResourceKey(iconId, ResourceType.icon));
	}
	/// <summary>An item's icon for callback, downloaded when the device lacks it.</summary>
	public void GetIconTt(string iconId, ResCallback callback, object param) {
		string key = ResourceData.GetResourceKey(iconId, ResourceType.icon);
		ResourceData data = null;
		LoadMgr.i.ResourceDic.TryGetValue(key, out data);
		GetRes<Texture2D>(key, data != null ? data.URL : null, data != null ? data.version : 1, callback, param, false);
	}
	public void GetIconTt(string iconId, ResCallback callback) {
		GetIconTt(iconId, callback, null);
	}
	/// <summary>An item's icon as a GUITexture at (x, y) under parent.</summary>
	public GUITexture GetIcon(string iconId, float x, float y, Component parent) {
		return Tool.BldGuiTt(GetIconTt(iconId), x, y, parent);
	}
	/// <summary>A picture of the festival dress of the scenes.</summary>
	public Texture2D GetFestTt(string path) {
		return GetRes<Texture2D>("Fest/" + path);
	}

	// ---- levels ----

	/// <summary>Fetches the object a level needs (path "level/Name") and keeps it until UnLoadLevelObject; then callback.</summary>
	public void GetLevelObject(string path, ResCallback callback, object param) {
		string name = Path.GetFileName(path);
		Object obj;
		if (!levelObjs.TryGetValue(name, out obj) || obj == null) {
			obj = Resources.Load(Clean(path), typeof(GameObject));
			levelObjs[name] = obj;
		}
		if (callback != null) callback(path, obj, param);
	}
	/// <summary>Lets go of a level's object once the level is up.</summary>
	public void UnLoadLevelObject(string name) {
		if (name == null || !levelObjs.Remove(name)) return;
		Resources.UnloadUnusedAssets();
	}

	/// <summary>Forgets the loaded resources so their memory can go.</summary>
	public void ClearRes() {
		cache.Clear();
		Resources.UnloadUnusedAssets();
	}

	// ---- inner ----

	private static string Clean(string path) {
		path = path.Replace('\\', '/');
		if (path.StartsWith("Resources/")) path = path.Substring("Resources/".Length);
		return path;
	}
	private static bool Alive(object o) {
		Object uo = o as Object;
		return o != null && (!(o is Object) || uo != null);
	}
	// whether the game's data holds a file for path
	private static bool InData(string path) {
		string dir = Path.GetDirectoryName(Path.Combine(Resources.root, Clean(path)));
		return Directory.Exists(dir) && Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Length > 0;
	}
	private static int ListVer(string key) {
		ResourceData data;
		return LoadMgr.i.ResourceDic.TryGetValue(key, out data) ? data.version : 1;
	}

} // Store
