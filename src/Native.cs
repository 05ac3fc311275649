using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bridge to the phone: its id, the platform, scene loading, the saved account, and the
/// native calls, views and purchases, which go to the phone (PhoneDevice).
/// </summary>
public class Native {

	private static Native _i;
	public static Native i { get { if (_i == null) _i = new Native(); return _i; } }

	public MyPlat myPlat = MyPlat.EDITOR;
	/// <summary>The platform command of the last handshake, sent with login and registration.</summary>
	public string platCmd = "";
	public NetSettings NetSetting;
	/// <summary>Characters a line in item descriptions.</summary>
	public int desLen = 16;
	/// <summary>Items this platform leaves out of the shop and the bag, and those it leaves out online.</summary>
	public readonly HashSet<string> ignoreItems = new HashSet<string>();
	public readonly HashSet<string> ignoreOnlineItems = new HashSet<string>();

	/// <summary>Where downloaded resources are written and read, ending with "/".</summary>
	public string rwPath { get { return Application.persistentDataPath + "/"; } }

	public string UniqueId() { return PhoneDevice.UniqueId(); }

	/// <summary>Loads a scene on top of what is shown.</summary>
	public void LoadLv(string scene) {
		Debug.Log("[Native.LoadLv] " + scene);
		Application.LoadLevelAdditive(scene);
	}

	/// <summary>Keeps the account that logged in, for the next start.</summary>
	public void SaveIdPw(string id, string pw) {
		Tool.SetPrefs("id", id);
		Tool.SetPrefs("pw", pw);
		LoadMgr.i.uId = id;
		LoadMgr.i.uPw = pw;
	}

	/// <summary>A failed login: the message shows on the login screen, which stays.</summary>
	public void LoginErr(string msg) {
		Debug.Log("[Native.LoginErr] " + msg);
		if (LoginUi.i != null) LoginUi.i.ShowMsg(msg);
		else TipDlg.i.AlertMsg(msg);
	}

	/// <summary>Leaves the game for the login screen, from a confirmation dialog.</summary>
	public void Logout(object param) { Logout(true); }
	public void Logout(bool toLogin) {
		Debug.Log("[Native.Logout] " + toLogin);
		Global.i.Logout();
	}

	public void CallNative(string name, params object[] args) {
		string[] s = new string[args.Length];
		for (int n = 0; n < args.Length; n++) s[n] = Convert.ToString(args[n]);
		PhoneDevice.Call(name, s);
	}
	/// <summary>Pays for an item whose payJson (the channel's order) is set in the phone's store, as BuyItem does.</summary>
	public void CallNative(ShopItem item) { BuyItem("BuyReceiveMsg", item); }

	/// <summary>
	/// Buys an item in the phone's store; the store's answer comes back through the named
	/// callback (BuyReceiveMsg).
	/// </summary>
	public void BuyItem(string callback, ShopItem item) {
		bool paid = PhoneDevice.Buy(item.sId);
		if (callback == "BuyReceiveMsg") BuyReceiveMsg(paid, item);
	}
	public void DoOppoBuy(string amount, string serverUrl, string orderId, string product, string name, string count, string type) {
		bool paid = PhoneDevice.Buy(product);
		if (!paid) TipDlg.i.AlertMsg(LocalLang.BUY_NOT_PAID);
	}
	/// <summary>The store's answer: a paid item is confirmed with the server, an unpaid one is reported.</summary>
	public void BuyReceiveMsg(bool paid, ShopItem item) {
		Debug.Log("[Native.BuyReceiveMsg] " + item.sId + " paid=" + paid);
		if (!paid) {
			TipDlg.i.AlertMsg(LocalLang.BUY_NOT_PAID);
			return;
		}
		JSONObject jo = new JSONObject();
		jo.Add("m", ProtocolConstants.ActType.ACTTYPE_MONEY);
		jo.Add("cmd", "2");
		jo.Add("pm", item.sId);
		jo.JustAdd("ShopItem", item);
		GameUtils.SendMsg(jo);
	}

	public void JSCall(string fn, params string[] args) { PhoneDevice.Call(fn, args); }

	public void InviteFrd(string view, OkFunction callback) { PhoneDevice.Call("invite", view); }
	public void InviteFrd(User frd) { PhoneDevice.Call("invite", frd.sId); }
	/// <summary>Asks the phone for a picture for a photo frame; the phone's picker answers none.</summary>
	public void ChooseImg(Transform tf, BagItem item) { PhoneDevice.Call("chooseImg", tf.name, item.sId); }
	public void ActView(string view, OkFunction callback) { PhoneDevice.Call("view", view); }
	public void AboutUs() { PhoneDevice.Call("view", "AboutUs"); }

	public bool IgnoreItem(string sId) { return ignoreItems.Contains(sId); }
	public bool IgnoreOnlineItem(string sId) { return ignoreOnlineItems.Contains(sId); }

	/// <summary>Native text fields: the text typed into the named field, at most len characters.</summary>
	public string NumField(string name, Rect rect, string current, bool password, int len) {
		string s = PhoneDevice.Field(name, current) ?? "";
		return s.Length > len ? s.Substring(0, len) : s;
	}
	public bool IsFieldFocus(string name) { return PhoneDevice.HasField(name); }
	public void GuiTxSetting() { PhoneDevice.Call("keyboard", "show"); }
	public void UnactKb() { PhoneDevice.Call("keyboard", "hide"); }


} // Native
