using UnityEngine;

/// <summary>
/// The bridge to the platform the game runs on (its account, cookie, feed, friends and
/// achievements). This class is the desktop/editor platform; the platform classes that derive from
/// it add what their SDK does. Calls that only the platform's SDK answers go to the device
/// (PhoneDevice), web pages' calls through Native.JSCall.
/// </summary>
public class IPlatform {

	private static IPlatform plat;
	private static MyPlat platOf;

	/// <summary>The bridge of the current platform (Native.i.myPlat).</summary>
	public static IPlatform IPlat {
		get {
			if (plat == null || platOf != Native.i.myPlat) {
				platOf = Native.i.myPlat;
				plat = Create(platOf);
			}
			return plat;
		}
	}

	private static IPlatform Create(MyPlat p) {
		switch (p) {
		case MyPlat.WEB_SINA: return SinaPlatform.GetInstance();
		case MyPlat.ANDROID_OPPO: return AndroidOppoPlatform.GetInstance();
		case MyPlat.WEB_QQ:
		case MyPlat.ANDROID_QQ: return QQPlatform.GetInstance();
		}
		if (SwithPlat.IsMyCard()) return AndroidMyCardPlatform.GetInstance();
		if (SwithPlat.IsVivo()) return AndroidVivoPlatform.GetInstance();
		return new IPlatform();
	}

	public readonly PlatData PlatData = new PlatData();

	// the session cookie, and the player's id and token on the platform (login reply "pt_id", "pt_token")
	public string cookie;
	public string platId;
	public string platToken;

	/// <summary>Keeps the session cookie; a web page gets it too.</summary>
	public virtual void SetCookie(string cookie) {
		this.cookie = cookie;
		if (SwithPlat.IsShare()) Native.i.JSCall("SetCookie", cookie);
	}

	/// <summary>The platform's part of the login reply.</summary>
	public virtual void PlatformServerMsg(JSONObject jo) {
		if (jo.RecdHasKey("pt_id")) platId = jo.GetRecd<string>("pt_id");
		if (jo.RecdHasKey("pt_token")) platToken = jo.GetRecd<string>("pt_token");
		// the server's ad, shown on entering the game
		if (jo.RecdHasKey("img_url")) AdUi.setURL(jo);
		Debug.Log("[IPlatform.PlatformServerMsg] " + GetType().Name + " " + platId);
	}

	/// <summary>Publishes a story (a record, an achievement) on the platform's feed.</summary>
	public virtual void PublishFeed(string type, string[] msgs) {
		string[] args = new string[(msgs == null ? 0 : msgs.Length) + 1];
		args[0] = type;
		if (msgs != null) msgs.CopyTo(args, 1);
		if (SwithPlat.IsShare()) Native.i.JSCall("PublishFeed", args);
		else PhoneDevice.Call("publishFeed", args);
	}

	/// <summary>Asks the platform's SDK for the player's platform friends (into PlatData).</summary>
	public virtual void ChkPlatFrds() {
		PhoneDevice.Call("platFriends", SwithPlat.HandShake(), platId ?? string.Empty);
	}
}
