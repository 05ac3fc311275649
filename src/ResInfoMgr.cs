using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The original sizes of the interface pictures, by path, read once from the pictures in the
/// game's data; the GUITexture screens size and place their pieces by them.
/// </summary>
public class ResInfoMgr {

	private static ResInfoMgr _i;
	public static ResInfoMgr i { get { if (_i == null) _i = new ResInfoMgr(); return _i; } }

	private readonly Dictionary<string, ResInfo> infos = new Dictionary<string, ResInfo>();

	/// <summary>The picture at path: its name, path and original width (h) and height (v).</summary>
	public ResInfo GetPic(string path) {
		if (path == null) path = string.Empty;
		ResInfo info;
		if (infos.TryGetValue(path, out info)) return info;
		string resPath = path.StartsWith("Resources/") ? path.Substring("Resources/".Length) : path;
		Texture2D tt = Store.i.GetRes<Texture2D>(resPath);
		info = new ResInfo();
		info.name = Path.GetFileName(resPath);
		info.path = resPath;
		info.type = "Texture2D";
		if (tt != null) {
			info.h = tt.width;
			info.v = tt.height;
			info.isPow2 = IsPow2(tt.width) && IsPow2(tt.height);
			info.isAlpha = tt.format == TextureFormat.ARGB32 || tt.format == TextureFormat.RGBA32 || tt.format == TextureFormat.ARGB4444 || tt.format == TextureFormat.Alpha8;
		}
		infos[path] = info;
		return info;
	}

	private static bool IsPow2(int n) { return n > 0 && (n & (n - 1)) == 0; }

} // ResInfoMgr
