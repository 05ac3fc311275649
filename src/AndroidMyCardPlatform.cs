using UnityEngine;

/// <summary>
/// The MyCard payment channel (Taiwan): a bone purchase gets a MyCard trade from the server
/// ("p" cmd "13"), the phone's MyCard view takes the payment, and a paid trade is confirmed to the
/// server ("p" cmd "14"), which then sends the bones.
/// </summary>
public class AndroidMyCardPlatform : IPlatform {

	private static AndroidMyCardPlatform _i;
	public static AndroidMyCardPlatform GetInstance() {
		if (_i == null) _i = new AndroidMyCardPlatform();
		return _i;
	}

	// the item being paid
	private ShopItem payItem;

	public void DoBuy(ShopItem item) {
		payItem = item;
		JSONObject jo = new JSONObject();
		jo.Add("m", "p");
		jo.Add("cmd", "13");
		jo.Add("i", item.sId);
		jo.JustAdd("ShopItem", item);
		GameUtils.SendMsg(jo);
	}

	/// <summary>
	/// Opens MyCard's payment for the trade (its auth code and the shop's trade number); only a
	/// paid trade is confirmed. isSandbox "true" uses MyCard's test service.
	/// </summary>
	public void StartPay(string authCode, string facTradeSeq, string isSandbox) {
		string product = payItem != null ? payItem.sId : authCode;
		PhoneDevice.Call("mycard", authCode, facTradeSeq, isSandbox);
		bool paid = PhoneDevice.Buy(product);
		Debug.Log("[AndroidMyCardPlatform.StartPay] " + facTradeSeq + " paid=" + paid);
		if (!paid) {
			MsgConfirmUI.i.Alert("10029");
			return;
		}
		JSONObject jo = new JSONObject();
		jo.Add("m", "p");
		jo.Add("cmd", "14");
		jo.Add("AuthCode", authCode);
		jo.Add("FacTradeSeq", facTradeSeq);
		GameUtils.SendMsg(jo);
	}
}
