using System.Collections;
using UnityEngine;

/// <summary>
/// Bag ("b"): the replies of the bag messages. A use ("1": an item used on the player or a pet, a
/// chest opened, an egg cracked, a firework lit) takes the used item out of the bag, brings the
/// pet's data ("dd") and starts the egg screen's next round. Any reply may bring items ("bd"),
/// money ("md"), adoption cards ("dcd") and properties ("upda"): the player takes them over and
/// is told what came in. The Christmas tree's shake ("9") keeps the candy left ("candy_num") and
/// the candy spent falls from the tree; its gain ("10") and a worship of the God of Wealth ("11")
/// drop the coins won ("ttlm") where the item stands (the "p" kept with the message).
/// </summary>
public class BagAction : AbstractBaseAction {

	// special pills leave the bag before their use is sent (GameUtils.UseBagItem)
	const int SUB_SPECIAL_PILL = 0x30800000;

	public override void DoSuccess(JSONObject jo) {
		base.DoSuccess(jo);
		string cmd = jo.GetSend<string>(ProtocolConstants.MsgCmdData.CMD);
		if (cmd == ProtocolConstants.BagData.CMD_USE) Used(jo);
		string items = ParseGains(jo);
		switch (cmd) {
		case ProtocolConstants.BagData.CMD_USE:
			if (NActEgg.i != null) NActEgg.i.Fresh();
			break;
		case ProtocolConstants.BagData.CMD_SHAKE:
			Shaken(jo);
			break;
		case ProtocolConstants.BagData.CMD_HAVEST:
		case ProtocolConstants.BagData.CMD_MAMMON:
			DropCoins(jo);
			break;
		}
		if (!CommonUtils.IsEmpty(items)) TipDlg.i.AlertMsg(items);
	}

	/// <summary>What a reply brings the player: items, money, adoption cards, properties. Returns the items' text.</summary>
	public static string ParseGains(JSONObject jo) {
		UserData ud = DataFactory.MyUserData;
		string items = jo.RecdHasKey(ProtocolConstants.BagData.DATA) ? BagMgr.i.AddItems(jo.GetRecd<object>(ProtocolConstants.BagData.DATA)) : string.Empty;
		UserDataAction.ParseMoneyData(ud, jo.GetRecd<Hashtable>("md"));
		if (jo.RecdHasKey("dcd")) UserDataAction.ParseDogCardData(ud, jo.GetRecd<ArrayList>("dcd"));
		UserPropAction.ParseProps(jo);
		return items;
	}

	/// <summary>The used item leaves the bag (one of a stack); the pet it was used on takes its new data.</summary>
	static void Used(JSONObject jo) {
		BagItem item = jo.GetSend<BagItem>("BagItem");
		if (item != null && item.sub != SUB_SPECIAL_PILL) BagMgr.i.DelItem(item);
		Hashtable dd = jo.GetRecd<Hashtable>("dd");
		if (dd != null) {
			string owner = jo.GetSend<string>(ProtocolConstants.BagData.USE_TARGET);
			UserDataAction.AddDogData(DataFactory.GetData<UserData>(CommonUtils.IsEmpty(owner) ? DataFactory.MyUserId : owner), dd);
		}
	}

	/// <summary>The candy left is kept; the candy the shake spent falls from the tree.</summary>
	static void Shaken(JSONObject jo) {
		if (!jo.RecdHasKey(ProtocolConstants.ChildrenRegisterMsg.CANDY_NUM)) return;
		int before = ChildrenActivityMgr.i.christCandyNum;
		ChildrenActivityMgr.i.christCandyNum = jo.GetRecd<int>(ProtocolConstants.ChildrenRegisterMsg.CANDY_NUM);
		int spent = before - ChildrenActivityMgr.i.christCandyNum;
		ChristmasTree tree = jo.GetSend<ChristmasTree>("tree");
		if (spent > 0 && tree != null) tree.StartCoroutine(tree.DropCandy(spent, jo.GetSend<Vector3>("p")));
	}

	/// <summary>The coins won drop where the item stands: the owner's under its key, a visitor's as the pets' finds.</summary>
	static void DropCoins(JSONObject jo) {
		int val = jo.GetRecd<int>(ProtocolConstants.BagData.TOTAL_MONEY);
		if (val <= 0) return;
		string parName = Global.i.IsMyRoom ? jo.GetSend<string>(ProtocolConstants.BagData.ID) + "_" + jo.GetSend<string>(ProtocolConstants.BagData.IDX) : "dog";
		ItemFactory.DropCoin(jo.GetSend<Vector3>("p"), val, parName);
	}

} // BagAction
