using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the images of users, families, photos and item models by key, so each is downloaded
/// once and found again.
/// </summary>
public static class HeadImgManager {

	private static readonly Dictionary<string, ImgData> datas = new Dictionary<string, ImgData>();

	/// <summary>The image kept under key; a new empty one when there is none yet.</summary>
	public static ImgData GetImgData(string key) {
		if (key == null) key = string.Empty;
		ImgData data;
		if (!datas.TryGetValue(key, out data)) {
			data = new ImgData() { key = key };
			datas[key] = data;
		}
		return data;
	}

	/// <summary>Records where key's image is; a new address or version drops what was loaded, to be loaded again.</summary>
	public static ImgData AddData(string key, string url, int ver) {
		ImgData data = GetImgData(key);
		if (data.HeadUrl != url || data.ImgVer != ver) {
			if (data.HeadTt != null) Object.Destroy(data.HeadTt);
			data.HeadTt = null;
			data.go = null;
			data.LoadCnt = 3;
		}
		data.HeadUrl = url;
		data.ImgVer = ver;
		return data;
	}

	/// <summary>Forgets key's image and frees its texture.</summary>
	public static void DelData(string key) {
		if (key == null) return;
		ImgData data;
		if (!datas.TryGetValue(key, out data)) return;
		if (data.HeadTt != null) Object.Destroy(data.HeadTt);
		datas.Remove(key);
	}

	/// <summary>The player's own head image.</summary>
	public static ImgData MyImgData { get { return GetImgData(DataFactory.MyUserId); } }

} // HeadImgManager
