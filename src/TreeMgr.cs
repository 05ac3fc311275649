using System.Collections;
using UnityEngine;

/// <summary>
/// The trees of the player and of the visited player: keeps their data for the tree panel and sends
/// the water, shake and fruit requests ("tree" messages, answered in TreeAction).
/// </summary>
public class TreeMgr {
	private static TreeMgr _i;
	public static TreeMgr i {
		get {
			if (_i == null) _i = new TreeMgr();
			return _i;
		}
	}

	/// <summary>The player's tree, as the user data keeps it (UserDataAction.ParseTreeData fills it from the login data on).</summary>
	public TreeData m_myTreeData {
		get { return DataFactory.MyUserData != null ? DataFactory.MyUserData.treeData : null; }
	}

	/// <summary>The visited player's tree, null when nobody is visited.</summary>
	public TreeData m_friendTreeData {
		get { return DataFactory.OUserData != null ? DataFactory.OUserData.treeData : null; }
	}

	/// <summary>
	/// The user data now holds new tree data (UserDataAction.ParseTreeData): the tree panel shows it
	/// when that is open.
	/// </summary>
	public void SetOwnerTreeData() {
		RefreshPanel();
	}

	/// <summary>The owner of the tree on screen: the player at home, else the visited player.</summary>
	private string TreeOwnerId {
		get { return Global.i.IsMyRoom ? DataFactory.MyUserId : DataFactory.VisitUserId; }
	}

	/// <summary>The tree on screen: the player's at home, else the visited player's.</summary>
	public TreeData m_screenTreeData {
		get { return Global.i.IsMyRoom ? m_myTreeData : m_friendTreeData; }
	}

	/// <summary>Waters the tree on screen (answered with its new counts).</summary>
	public void SendWaterRQ() {
		GameUtils.SendMsg(ProtocolConstants.TreeAttr.MSG_VAL, ProtocolConstants.TreeAttr.CMD_WATER,
			ProtocolConstants.TreeAttr.WATER_TARGET_ID, TreeOwnerId);
	}

	/// <summary>
	/// Shakes the ripe tree paying bones: type says which stage's shake (4..6), cost the bones it takes.
	/// </summary>
	public void SendShakeTreeRQ(int shakeType, int cost) {
		if (DataFactory.MyUserData.allRMB < cost) {
			TipDlg.i.AlertMsg(LocalLang.TreeConst.BONE_NOT_ENOUGH);
			return;
		}
		GameUtils.SendMsg(ProtocolConstants.TreeAttr.MSG_VAL, ProtocolConstants.TreeAttr.CMD_SHAKE,
			ProtocolConstants.TreeAttr.SHAKED_TREE_OWNER_ID, TreeOwnerId,
			ProtocolConstants.TreeAttr.SHAKE_TREE_TYPE, shakeType,
			ProtocolConstants.TreeAttr.SHAKE_COST_BONE_TIMES, cost);
	}

	/// <summary>Picks the fruit of the given kind from the tree on screen.</summary>
	public void SendPickFruitRQ(int fruitType) {
		GameUtils.SendMsg(ProtocolConstants.TreeAttr.MSG_VAL, ProtocolConstants.TreeAttr.CMD_PICK_FRUIT,
			ProtocolConstants.TreeAttr.FRUIT_OWNER_ID, TreeOwnerId,
			ProtocolConstants.TreeAttr.FRUIT_TYPE, fruitType);
	}

	/// <summary>
	/// A shake went through: the money left, the shake count and the things that fell ("sga") go to
	/// the player, and the panel shows the new counts.
	/// </summary>
	public void DealShakeTreeRS(JSONObject json) {
		SetMoney(json);
		string ownerId = json.GetSend<string>(ProtocolConstants.TreeAttr.SHAKED_TREE_OWNER_ID);
		TreeData data = ownerId == DataFactory.MyUserId ? m_myTreeData : m_friendTreeData;
		if (data != null) {
			if (json.RecdHasKey(ProtocolConstants.TreeAttr.SHAKE_TREE_TIMES))
				data.m_shakeTreeData.m_nMyShakeTimes = json.GetRecd<int>(ProtocolConstants.TreeAttr.SHAKE_TREE_TIMES);
			else
				data.m_shakeTreeData.m_nMyShakeTimes++;
		}
		string items = AddItems(json, ProtocolConstants.TreeAttr.SHAKE_GET_ARRAY);
		if (!CommonUtils.IsEmpty(items))
			TipDlg.i.AlertMsg(items);
		RefreshPanel();
	}

	/// <summary>The picked fruit ("bd") goes into the bag and is named to the player.</summary>
	public void DealFruitRS(JSONObject json) {
		SetMoney(json);
		string items = AddItems(json, "bd");
		if (!CommonUtils.IsEmpty(items))
			TipDlg.i.AlertMsg(items);
		RefreshPanel();
	}

	/// <summary>The player's money after the request ("md": gm, rmb).</summary>
	private void SetMoney(JSONObject json) {
		Hashtable md = json.RecdHasKey("md") ? json.GetRecd<object>("md") as Hashtable : null;
		if (md == null) return;
		if (md.ContainsKey("gm")) DataFactory.MyUserData.gameMoney = md.GetVal<int>("gm");
		if (md.ContainsKey("rmb")) DataFactory.MyUserData.rmbMoney = md.GetVal<int>("rmb");
	}

	/// <summary>
	/// Puts the items under key into the bag, each "n" the count now (BagMgr.AddItems). Gives the
	/// "count name" text of what came in.
	/// </summary>
	private string AddItems(JSONObject json, string key) {
		return json.RecdHasKey(key) ? BagMgr.i.AddItems(json.GetRecd<object>(key)) : string.Empty;
	}

	private void RefreshPanel() {
		if (TreeInfoUI.i == null || !TreeInfoUI.i.gameObject.activeInHierarchy) return;
		if (m_screenTreeData != null) TreeInfoUI.i.UpdateTreeInfo();
	}
}
