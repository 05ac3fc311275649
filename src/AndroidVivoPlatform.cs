/// <summary>
/// The Vivo store channel: a bone purchase first gets a Vivo order from the server ("p" cmd "12");
/// PayAction hands the order to the phone's Vivo payment.
/// </summary>
public class AndroidVivoPlatform : IPlatform {

	private static AndroidVivoPlatform _i;
	public static AndroidVivoPlatform GetInstance() {
		if (_i == null) _i = new AndroidVivoPlatform();
		return _i;
	}

	public void DoBuy(ShopItem item) {
		JSONObject jo = new JSONObject();
		jo.Add("m", "p");
		jo.Add("cmd", "12");
		jo.Add("i", item.sId);
		jo.JustAdd("ShopItem", item);
		GameUtils.SendMsg(jo);
	}
}
