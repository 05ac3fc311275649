using System.Collections;

/// <summary>
/// The player's VIP state in money replies: a reply's user data ("upda") may raise the VIP value,
/// which can reach a new VIP level with its shop discount.
/// </summary>
public class MoneyAction {

	// "VIP {0}: ..." the description of a VIP level
	public const string MSG_VIP_DES = "10404";
	// "You reached VIP {0}!"
	public const string MSG_VIP_UP = "10405";

	/// <summary>
	/// Applies the reply's user data; a changed VIP level sets the shop's discount again, and a
	/// higher one is announced.
	/// </summary>
	public static void ChkVIP(JSONObject json) {
		if (json == null || !json.RecdHasKey("upda")) return;
		Hashtable upda = json.GetRecd<Hashtable>("upda");
		if (upda == null) return;
		UserData ud = DataFactory.MyUserData;
		int preLv = ud.vipLvl;
		UserDataAction.ParseUserPropData(ud, upda);
		if (ud.vipLvl == preLv) return;
		ShopMgr.i.UpdVipLv();
		if (ud.vipLvl > preLv) MsgConfirmUI.i.Alert(MSG_VIP_UP, ud.vipLvl.ToString());
	}

	/// <summary>Shows what a VIP level gives.</summary>
	public static void ShowVIPDes(int vipLv) {
		string content = MsgManager.GetMsgContent(MSG_VIP_DES, new string[] { vipLv.ToString() });
		TipDlg.i.AlertMsg(LocalLang.VIP + vipLv, content, LocalLang.OK);
	}
}
