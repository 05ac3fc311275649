using System.Collections;
using UnityEngine;

/// <summary>
/// Coins ("c"): the reply to the coins picked up ("2") carries the player's money as the server
/// counted it ("md"). It replaces the money the picks added on the client, plus the coins picked
/// since then, which the next message tells.
/// </summary>
public class CoinAction : AbstractBaseAction {

	public override void DoSuccess(JSONObject jo) {
		base.DoSuccess(jo);
		Hashtable md = jo.GetRecd<Hashtable>("md");
		if (md == null) return;
		UserData ud = DataFactory.MyUserData;
		UserDataAction.ParseMoneyData(ud, md);
		if (md.ContainsKey("gm")) ud.gameMoney += MoneyManager.collectMoney + MoneyManager.collectMoneyDog;
	}

} // CoinAction
