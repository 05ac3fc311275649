using System.Text;
using UnityEngine;

/// <summary>
/// One downloadable image or model: where it is on the file server (HeadUrl, ImgVer), where its
/// file of this version is kept on the device, what was loaded from it, and how many tries are left.
/// </summary>
public class ImgData {
	/// <summary>The key HeadImgManager keeps it by (a user id, "family_head_" + id, "item_" + path...).</summary>
	public string key;
	/// <summary>The file's path on the file server, or a full address.</summary>
	public string HeadUrl;
	public int ImgVer;
	/// <summary>The picture once loaded.</summary>
	public Texture2D HeadTt;
	/// <summary>A model once loaded.</summary>
	public GameObject go;
	/// <summary>Tries left to download it; 0 stops further loads.</summary>
	public int LoadCnt = 3;
	/// <summary>A resource file (model, texture) rather than a text reply.</summary>
	public bool asset;
	public bool audio;
	/// <summary>Gets the whole download data when the local file has been read.</summary>
	public DownCallBack callback;

	/// <summary>The file of this version on the device; null without a HeadUrl.</summary>
	public string GetImgNativePath() {
		return NativePath(ImgVer);
	}
	/// <summary>The file of the previous version on the device, to be removed; null when there is none.</summary>
	public string GetPreVerImgNativePath() {
		return ImgVer > 0 ? NativePath(ImgVer - 1) : null;
	}
	/// <summary>The address to download from.</summary>
	public string GetNetPath() {
		if (CommonUtils.IsEmpty(HeadUrl)) return null;
		if (HeadUrl.StartsWith("http://") || HeadUrl.StartsWith("https://") || HeadUrl.StartsWith("file://")) return HeadUrl;
		return UrlMgr.downServer + HeadUrl.TrimStart('/');
	}

	private string NativePath(int ver) {
		if (CommonUtils.IsEmpty(HeadUrl)) return null;
		return Native.i.rwPath + "img/" + FileName(HeadUrl) + "_" + ver;
	}
	// the url as one file name
	private static string FileName(string url) {
		int q = url.IndexOf('?');
		if (q >= 0) url = url.Substring(0, q);
		int s = url.IndexOf("://");
		if (s >= 0) url = url.Substring(s + 3);
		StringBuilder sb = new StringBuilder();
		foreach (char c in url) sb.Append(char.IsLetterOrDigit(c) || c == '.' || c == '-' ? c : '_');
		return sb.ToString();
	}
}
