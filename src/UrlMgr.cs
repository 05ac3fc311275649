using UnityEngine;

/// <summary>
/// The server addresses. They are a setting: the start gives the game server's address, and the
/// file server is the "down/" path under it.
/// </summary>
public class UrlMgr {

	/// <summary>The game server's base address, ending with "/"; messages are posted to it.</summary>
	public static string server = "";
	/// <summary>Where images and files are uploaded to and downloaded from.</summary>
	public static string downServer = "";

	public static void SetServer(string address) {
		server = address.EndsWith("/") ? address : address + "/";
		downServer = server + "down/";
		Debug.Log("[UrlMgr.SetServer] " + server);
	}

} // UrlMgr
