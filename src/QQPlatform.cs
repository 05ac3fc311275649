/// <summary>
/// QQ (web Qzone and the QQ Android build): the login reply carries the player's QQ keys, which
/// QQ payments send back.
/// </summary>
public class QQPlatform : IPlatform {

	private static QQPlatform _i;
	public static QQPlatform GetInstance() {
		if (_i == null) _i = new QQPlatform();
		return _i;
	}

	public string openid;
	public string openkey;
	public string pf;
	public string pfkey;

	public override void PlatformServerMsg(JSONObject jo) {
		base.PlatformServerMsg(jo);
		if (jo.RecdHasKey("openid")) openid = jo.GetRecd<string>("openid");
		if (jo.RecdHasKey("openkey")) openkey = jo.GetRecd<string>("openkey");
		if (jo.RecdHasKey("pf")) pf = jo.GetRecd<string>("pf");
		if (jo.RecdHasKey("pfkey")) pfkey = jo.GetRecd<string>("pfkey");
	}
}
