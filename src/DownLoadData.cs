using UnityEngine;

/// <summary>
/// One file download or local file load in GameUtils' queue: from where, into which file, and
/// whom to tell; then what came back.
/// </summary>
public class DownLoadData {
	public string url;
	public string savePath;
	/// <summary>The older way to be told: the WWW of the loaded file and param.</summary>
	public LoadCallback callback;
	/// <summary>Told when the download itself ends; without it the file is loaded from disk afterwards.</summary>
	public DownCallBack downCallback;
	public object param;
	public ImgData imgData;
	/// <summary>The file is already on the device.</summary>
	public bool isNative;

	/// <summary>The load of the file, once started.</summary>
	public WWW www;
	/// <summary>Why it failed; empty when it did not.</summary>
	public string error;

	public string wwwError { get { return www == null ? null : www.error; } }
	public string wwwText { get { return www == null ? null : www.text; } }

	/// <summary>Lets go of the finished load.</summary>
	public void Gc() {
		if (www != null) www.Dispose();
		www = null;
	}
}
