using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Coins and experience picked up in the scene, and the coin icons (MoneyOpt) over furniture
/// that earns money. Picked coins and experience are added locally at once and told to the
/// server in batches ("c"/"2", "e"/"2") a few seconds after the last pick, or when the player
/// leaves. Replies of the settle messages ("st") come back here through SettleAction.
/// </summary>
public class MoneyManager : MonoBehaviour {

	/// <summary>Seconds after the last pick before the batch is sent.</summary>
	const float SEND_DELAY = 3f;

	/// <summary>Coins picked and not told to the server yet: from furniture, and from pets.</summary>
	public static int collectMoney;
	public static int collectMoneyDog;
	public static DateTime preMoneySendTime = DateTime.Now;

	/// <summary>Experience picked and not told to the server yet, by pet id (0 for the player).</summary>
	public static Dictionary<int, int> cltExpDict = new Dictionary<int, int>();
	public static DateTime preExpSendTime = DateTime.Now;

	static MoneyManager _instance;

	/// <summary>Made on first use, kept across scenes.</summary>
	public static MoneyManager Instance {
		get {
			if (_instance == null) {
				GameObject go = new GameObject("MoneyManager");
				DontDestroyOnLoad(go);
				go.AddComponent<MoneyManager>();
			}
			return _instance;
		}
	}

	// coin icons by furniture key
	Dictionary<string, MoneyOpt> icons = new Dictionary<string, MoneyOpt>();
	float preMinTime;

	void Awake() {
		_instance = this;
	}

	void Update() {
		bool perMin = Time.time - preMinTime >= 60;
		if (perMin) preMinTime = Time.time;
		foreach (MoneyOpt opt in new List<MoneyOpt>(icons.Values)) {
			if (opt == null || opt.itemData == null) continue;
			opt.UpdateFunc();
			opt.UpdateCoinVisible();
			opt.UpdateHideTag();
			if (perMin) opt.UpdatePerMin();
		}
		if ((collectMoney > 0 || collectMoneyDog > 0) && (DateTime.Now - preMoneySendTime).TotalSeconds >= SEND_DELAY)
			SendMoney();
		if (HasExp() && (DateTime.Now - preExpSendTime).TotalSeconds >= SEND_DELAY)
			SendExp();
	}

	#region picks

	public static void AddCltExp(int dogId, int val) {
		int old;
		cltExpDict.TryGetValue(dogId, out old);
		cltExpDict[dogId] = old + val;
	}

	/// <summary>
	/// Adds the player's money as the client sees it to a buying message, with the picked coins
	/// not yet told ("sgm"), which it then counts as told.
	/// </summary>
	public static void AddMoneyInMsg(JSONObject jo) {
		UserData ud = DataFactory.MyUserData;
		jo.Add("gm", ud.gameMoney);
		jo.Add("rmb", ud.rmbMoney);
		jo.Add("sgm", collectMoney + collectMoneyDog);
		collectMoney = 0;
		collectMoneyDog = 0;
	}

	static bool HasExp() {
		foreach (int v in cltExpDict.Values) if (v > 0) return true;
		return false;
	}

	/// <summary>Tells the server the coins picked: "v" from furniture, "item_name_dog" from pets, "u" whose place.</summary>
	static void SendMoney() {
		string owner = Global.i != null && !Global.i.IsMyRoom ? DataFactory.VisitUserId : DataFactory.MyUserId;
		GameUtils.SendMsg("c", "2", "v", collectMoney, "item_name_dog", collectMoneyDog, "u", owner);
		collectMoney = 0;
		collectMoneyDog = 0;
		preMoneySendTime = DateTime.Now;
	}

	/// <summary>Tells the server the experience picked, one message a pet (as Exp does on a level-up).</summary>
	static void SendExp() {
		foreach (int dogId in new List<int>(cltExpDict.Keys)) {
			int val = cltExpDict[dogId];
			if (val <= 0) continue;
			GameUtils.SendMsg("e", "2", "v", val, "di", dogId);
			cltExpDict[dogId] = 0;
		}
		preExpSendTime = DateTime.Now;
	}

	#endregion

	#region coin icons

	/// <summary>Puts a coin icon over a piece of furniture that earns money (it has settle types).</summary>
	public void NewMoneyIcon(Transform goTf, BagItem item) {
		if (item.std == null || item.std.settleTypes == null || item.std.settleTypes.Length == 0) return;
		GC(item.key);
		GameObject go = Store.i.GetGo("other/find_coin", goTf);
		go.name = "money";
		go.transform.position = goTf.position + Vector3.up * 50;
		go.GetComponent<BoxCollider>().size = new Vector3(20, 20, 2);
		MoneyOpt opt = go.GetComponent<MoneyOpt>();
		if (opt == null) opt = go.AddComponent<MoneyOpt>();
		opt.itemData = item;
		icons[item.key] = opt;
		SetState(opt);
		opt.SetTimePos();
	}

	/// <summary>The icon's state from its item: no run, a run going on, or coins ready.</summary>
	static void SetState(MoneyOpt opt) {
		BagItem item = opt.itemData;
		if (item.settleType == 0)
			opt.NowType = MoneyOpt.MONEY_TYPE_START;
		else if (DateTime.Now.Subtract(item.settleNow).TotalSeconds < item.settleLeft)
			opt.NowType = MoneyOpt.MONEY_TYPE_PROCESS;
		else
			opt.NowType = MoneyOpt.MONEY_TYPE_COLLECT;
	}

	MoneyOpt GetOpt(string key) {
		MoneyOpt opt;
		if (key == null || !icons.TryGetValue(key, out opt)) return null;
		return opt;
	}

	/// <summary>Shows or hides the icon of a piece of furniture (hidden while it is being moved).</summary>
	public void ActTarget(string key, bool flag) {
		MoneyOpt opt = GetOpt(key);
		if (opt != null) opt.ActTarget(flag);
	}

	public int GetMoneyNowType(string key) {
		MoneyOpt opt = GetOpt(key);
		return opt != null ? opt.NowType : MoneyOpt.MONEY_TYPE_NONE;
	}

	/// <summary>
	/// The furniture itself was clicked: a run going on shows its time, otherwise the click works
	/// as one on the shown icon.
	/// </summary>
	public void ClickPaint(Transform tf) {
		MoneyOpt opt = GetOpt(tf.name);
		if (opt == null || opt.itemData == null) return;
		if (opt.NowType == MoneyOpt.MONEY_TYPE_PROCESS) opt.ShowProcessTime();
		else if (opt.gameObject.activeInHierarchy) opt.FingerTouchEnd(null);
	}

	/// <summary>The furniture with this key left the scene: its icon goes too.</summary>
	public void GC(string key) {
		MoneyOpt opt = GetOpt(key);
		icons.Remove(key);
		if (opt != null) opt.GC();
	}

	/// <summary>The player leaves the room: picks are told now, icons are forgotten.</summary>
	public void OutRoom() {
		if (collectMoney > 0 || collectMoneyDog > 0) SendMoney();
		if (HasExp()) SendExp();
		icons.Clear();
	}

	#endregion

	#region settle replies

	public void RetSuccess(JSONObject jo) {
		string cmd = jo.GetSend<string>("cmd");
		if (cmd == "4") {
			UpdSettle(jo);
			return;
		}
		MoneyOpt opt = GetOpt(jo.GetSend<string>("i") + "_" + jo.GetSend<string>("idx"));
		if (opt == null) return;
		if (jo.RecdHasKey("rt")) {
			RetType(opt, jo.GetRecd<string>("rt"));
			return;
		}
		switch (cmd) {
			case "1": opt.Started(jo); break;
			case "3": opt.GenCoins(); break;
			case "6": opt.CltNow(jo); break;
		}
	}

	public void RetFail(JSONObject jo) {
		MoneyOpt opt = GetOpt(jo.GetSend<string>("i") + "_" + jo.GetSend<string>("idx"));
		if (opt == null || !jo.RecdHasKey("rt")) return;
		RetType(opt, jo.GetRecd<string>("rt"));
	}

	/// <summary>The server refused (SettleData.RET_TYPE_*): the icon is put right and the player told.</summary>
	static void RetType(MoneyOpt opt, string rt) {
		switch (rt) {
			case "1": opt.Collected(); break;
			case "2": opt.TimeNoReched(); break;
			case "3": GameUtils.AlertPower("10013", DataFactory.MyGameData.Name); break;
			case "4": GameUtils.AlertMoney(); break;
			case "5": opt.NowType = MoneyOpt.MONEY_TYPE_TIMEOUT; break;
			case "8": GameUtils.AlertExpire(opt.itemData); break;
			default: SetState(opt); break;
		}
	}

	/// <summary>The settle states of a room's furniture ("stled": i, idx, st, sl) are taken over by the icons.</summary>
	void UpdSettle(JSONObject jo) {
		if (!jo.RecdHasKey("stled")) return;
		foreach (System.Collections.Hashtable ht in jo.GetRecd<System.Collections.ArrayList>("stled")) {
			MoneyOpt opt = GetOpt(CommonUtils.GetVal<string>(ht, "i") + "_" + CommonUtils.GetVal<string>(ht, "idx"));
			if (opt == null || opt.itemData == null) continue;
			opt.itemData.settleType = CommonUtils.GetVal<int>(ht, "st");
			opt.itemData.settleLeft = CommonUtils.GetVal<float>(ht, "sl");
			opt.itemData.settleNow = DateTime.Now;
			SetState(opt);
		}
	}

	#endregion
}
