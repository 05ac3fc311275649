using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads users and pets from the server. As the action of "ud" it takes the reply the login asks
/// for: the server's clock and activities, the player ("d"), money ("md"), properties ("upda"),
/// pets ("dd"), cared pets ("dcared"), adoption cards ("dcd"), babies ("bbd") and bag ("bd"); then
/// it tells Checker the data is parsed. Its Parse methods also read the same parts of other
/// replies (visits, shop, pay, storage).
/// </summary>
public class UserDataAction : AbstractBaseAction {

	public override void DoSuccess(JSONObject json) {
		base.DoSuccess(json);
		ParseServerData(json);

		Hashtable userInfo = json.GetRecd<Hashtable>("d");
		string id = CommonUtils.GetVal<string>(userInfo, "i");
		if (CommonUtils.IsEmpty(id)) id = json.GetRecd<string>("ui");
		if (CommonUtils.IsEmpty(id)) id = DataFactory.MyUserId;
		DataFactory.MyUserId = id;
		UserData uData = DataFactory.MyUserData;

		ParseVisitUserData(uData, userInfo);
		ParseMoneyData(uData, json.GetRecd<Hashtable>("md"));
		Hashtable upda = json.GetRecd<Hashtable>("upda");
		ParseUserPropData(uData, upda);
		ParseTreeData(uData, upda);
		if (json.RecdHasKey("dd")) ParseDogData(uData, ToList(json.GetRecd<object>("dd")));
		ParseCareDogData(uData, json.GetRecd<ArrayList>("dcared"));
		if (json.RecdHasKey("dcd")) ParseDogCardData(uData, json.GetRecd<ArrayList>("dcd"));
		if (json.RecdHasKey("bbd")) uData.babyList = ParseBabyData(json.GetRecd<ArrayList>("bbd"));
		if (json.RecdHasKey("idm")) uData.butyMax = json.GetRecd<int>("idm");
		// notes wait unread in the player's note box: the house shows it on the box
		if (json.RecdHasKey(ProtocolConstants.EmailConst.HAS_NEW_EMAIL)) EmailMng.i.HasNewEmailData = json.GetRecd<int>(ProtocolConstants.EmailConst.HAS_NEW_EMAIL) > 0;

		// The bag reads its part itself, as for a visit.
		BagMgr.i.waitData = json.GetRecd<ArrayList>("bd");
		BagMgr.i.ParseData(id);

		Checker.i.ParseOk();
	}

	public override void DoFail(JSONObject json) {
		base.DoFail(json);
		Native.i.LoginErr(LocalLang.LoginAct.loginErr);
	}

	// ================= server =================

	/// <summary>The server's clock, weather and activity switches that come with the user data.</summary>
	private static void ParseServerData(JSONObject json) {
		if (json.RecdHasKey("now_server_time")) {
			DateTime now = CommonUtils.DateParse(json.GetRecd<string>("now_server_time"));
			if (now != DateTime.MinValue) {
				BaseData.nowServerDateTime = now;
				Global.i.isDay = Global.IsDayTime(now);
			}
		}
		if (json.RecdHasKey("act_start_time")) BaseData.actStartTime = json.GetRecd<string>("act_start_time");
		if (json.RecdHasKey("act_end_time")) BaseData.actEndTime = json.GetRecd<string>("act_end_time");
		if (json.RecdHasKey("act_limit_start")) BaseData.actLimitStartTime = json.GetRecd<string>("act_limit_start");
		if (json.RecdHasKey("act_limit_end")) BaseData.actLimitEndTime = json.GetRecd<string>("act_limit_end");
		if (json.RecdHasKey("act_lottery")) BaseData.actLottery = json.GetRecd<string>("act_lottery") == ProtocolConstants.MsgCmdData.ACT_LOTTERY_YES;
		if (json.RecdHasKey("act_package")) BaseData.actPackage = json.GetRecd<string>("act_package") == ProtocolConstants.MsgCmdData.ACT_PACKAGE_YES;
		if (json.RecdHasKey("bty_new")) BaseData.IsBtyNew = json.GetRecd<int>("bty_new") == ProtocolConstants.MsgCmdData.BTY_NEW_YES;
		if (json.RecdHasKey("cb_open")) BaseData.FreeBoneVisible = json.GetRecd<int>("cb_open") == ProtocolConstants.MsgCmdData.CHARTBOOST_OPEN_YES;
		if (json.RecdHasKey("weather")) BaseData.isSnowing = json.GetRecd<int>("weather") == ProtocolConstants.MsgCmdData.WEATHER_SNOWING;
	}

	// ================= users =================

	/// <summary>A sex field: "1" (or true) is a boy, "2" a girl.</summary>
	private static bool IsBoyVal(Hashtable ht, string key) {
		string v = CommonUtils.GetVal<string>(ht, key);
		return v == "1" || string.Equals(v, "true", StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>A table field the server may send as a table or as JSON text.</summary>
	private static Hashtable SubTable(Hashtable ht, string key) {
		if (ht == null || !ht.ContainsKey(key)) return null;
		object v = ht[key];
		if (v is Hashtable) return (Hashtable)v;
		string s = v as string;
		return CommonUtils.IsEmpty(s) ? null : JSONObject.ParseValue(s) as Hashtable;
	}

	/// <summary>A list field sent as a list, or as a table of entries.</summary>
	private static ArrayList ToList(object v) {
		if (v is ArrayList) return (ArrayList)v;
		ArrayList list = new ArrayList();
		Hashtable ht = v as Hashtable;
		if (ht != null) list.AddRange(ht.Values);
		return list;
	}

	/// <summary>A user's profile ("d" of the login data and of a visit).</summary>
	public static void ParseVisitUserData(UserData uData, Hashtable data) {
		if (uData == null || data == null) return;
		if (data.ContainsKey("n")) uData.NickName = CommonUtils.Base64Decode(data["n"]);
		if (data.ContainsKey("us")) uData.IsBoy = IsBoyVal(data, "us");
		if (data.ContainsKey("lvl")) uData.level = data.GetVal<int>("lvl");
		if (data.ContainsKey("r")) uData.roomType = data.GetVal<int>("r");
		if (data.ContainsKey("p_n")) uData.plate = data.GetVal<int>("p_n");
		if (data.ContainsKey("black")) uData.black = data.GetVal<string>("black") ?? string.Empty;
		if (data.ContainsKey("lt")) {
			DateTime lt = CommonUtils.DateParse(data.GetVal<string>("lt"));
			if (lt != DateTime.MinValue) uData.LoginTime = lt;
		}
		Hashtable family = SubTable(data, "familyListData");
		if (family != null) uData.familyName = CommonUtils.Base64Decode(family.GetVal<string>("name"));
		Hashtable dataJson = SubTable(data, "data_json");
		if (dataJson != null) ParseDataJson(uData, dataJson);
		if (data.ContainsKey("img")) HeadImgManager.AddData(uData.ID, data.GetVal<string>("img"), data.GetVal<int>("iv"));
		uData.isDB = true;
	}

	/// <summary>The short user entry of lists and base-info replies.</summary>
	public static void ParseUserBase(UserData uData, Hashtable se) {
		if (uData == null || se == null) return;
		if (se.ContainsKey("n")) uData.NickName = CommonUtils.Base64Decode(se["n"]);
		if (se.ContainsKey("us")) uData.IsBoy = IsBoyVal(se, "us");
		if (se.ContainsKey("lvl")) uData.level = se.GetVal<int>("lvl");
		if (se.ContainsKey("img")) HeadImgManager.AddData(uData.ID, se.GetVal<string>("img"), se.GetVal<int>("iv"));
		uData.isDB = true;
	}

	/// <summary>Money ("md"): game money, bones, bound bones.</summary>
	public static void ParseMoneyData(UserData uData, Hashtable md) {
		if (uData == null || md == null) return;
		if (md.ContainsKey("gm")) uData.gameMoney = md.GetVal<int>("gm");
		if (md.ContainsKey("rmb")) uData.rmbMoney = md.GetVal<int>("rmb");
		if (md.ContainsKey("bind_rmb")) uData.bindRMB = md.GetVal<int>("bind_rmb");
	}

	/// <summary>Fields kept in the user's extra JSON ("data_json").</summary>
	private static void ParseDataJson(UserData uData, Hashtable dataJson) {
		if (dataJson.ContainsKey("month_vip_expire_time")) {
			string t = dataJson.GetVal<string>("month_vip_expire_time");
			uData.monthVipExpireTime = CommonUtils.IsEmpty(t) ? BaseData.nowServerDateTime : CommonUtils.DateParse(t);
		}
		if (dataJson.ContainsKey("tickets")) uData.allBeautyParkTickets = dataJson.GetVal<int>("tickets");
		if (dataJson.ContainsKey("package")) uData.newPackage = dataJson.GetVal<string>("package") ?? string.Empty;
	}

	/// <summary>
	/// User properties ("upda"): level, experience, power, VIP, cards, family, storage, beauty
	/// votes and the extras of UserProp. Only the fields the table holds change.
	/// </summary>
	public static void ParseUserPropData(UserData uData, Hashtable upda) {
		if (uData == null || upda == null) return;
		if (upda.ContainsKey("lvl")) uData.level = upda.GetVal<int>("lvl");
		if (upda.ContainsKey("exp")) uData.exp = upda.GetVal<int>("exp");
		if (upda.ContainsKey("me")) uData.levelExp = upda.GetVal<int>("me");
		else if (upda.ContainsKey("lvl")) uData.levelExp = UserData.ExpSpan(uData.level);
		if (upda.ContainsKey("p")) uData.power = upda.GetVal<int>("p");
		if (upda.ContainsKey("mp")) uData.maxPower = upda.GetVal<int>("mp");
		if (upda.ContainsKey("md")) uData.mainDogId = upda.GetVal<int>("md");
		if (upda.ContainsKey("p_n")) uData.plate = upda.GetVal<int>("p_n");
		if (upda.ContainsKey("b_n")) uData.butyNum = upda.GetVal<int>("b_n");

		if (upda.ContainsKey("vipv")) uData.vipVal = upda.GetVal<int>("vipv");
		if (upda.ContainsKey("viptl")) uData.vipTestLvl = upda.GetVal<int>("viptl");
		if (upda.ContainsKey("vipte")) uData.vipTestExpire = upda.GetVal<string>("vipte") ?? string.Empty;

		if (upda.ContainsKey("cfe")) {
			uData.cardFrdExpire = upda.GetVal<string>("cfe") ?? string.Empty;
			uData.preChkExp = 0;
		}
		if (upda.ContainsKey("cexpe")) uData.cardExpExpire = upda.GetVal<string>("cexpe") ?? string.Empty;
		if (upda.ContainsKey("cexpt")) uData.cardExpType = upda.GetVal<int>("cexpt");
		if (upda.ContainsKey("cexpl")) uData.cardExpLft = upda.GetVal<int>("cexpl");

		if (upda.ContainsKey("love")) uData.love = upda.GetVal<int>("love");
		if (upda.ContainsKey("star")) uData.star = upda.GetVal<int>("star");
		if (upda.ContainsKey("beauty_cnt")) uData.beautyCnt = upda.GetVal<int>("beauty_cnt");
		if (upda.ContainsKey("all_bty_vote_cnt")) uData.allBtyVoteCnt = upda.GetVal<int>("all_bty_vote_cnt");
		if (upda.ContainsKey("b_t")) uData.allBtyTickets = upda.GetVal<int>("b_t");

		if (upda.ContainsKey("family_id")) uData.family_id = upda.GetVal<int>("family_id");
		if (upda.ContainsKey("family_name")) uData.familyName = CommonUtils.Base64Decode(upda["family_name"]);
		if (upda.ContainsKey("post")) uData.family_post = upda.GetVal<int>("post");
		if (upda.ContainsKey("store_lvl")) uData.storage_maxdogs = upda.GetVal<int>("store_lvl");
		if (upda.ContainsKey("guard_dog_id")) {
			int guard = upda.GetVal<int>("guard_dog_id");
			uData.userBattleData.defenceCat = guard > 0 ? new CatID(uData.ID, guard) : new CatID();
		}

		Hashtable dataJson = SubTable(upda, "data_json");
		if (dataJson != null) ParseDataJson(uData, dataJson);
		uData.prop.Parse(upda);
	}

	/// <summary>The tree's counts and the colour leaves, which come with the user properties.</summary>
	public static void ParseTreeData(UserData uData, Hashtable upda) {
		if (uData == null || upda == null) return;
		uData.treeData.Parse(upda);
		if (upda.ContainsKey("cl")) uData.m_nLeaf = upda.GetVal<int>("cl");
	}

	/// <summary>
	/// Adoption cards ("dcd", each {u, i, e}): a card without expiry is kept for ever; every card
	/// still valid lets one more pet live at home beside the first two.
	/// </summary>
	public static void ParseDogCardData(UserData uData, ArrayList cards) {
		if (uData == null) return;
		int forever = 0, live = 0;
		if (cards != null) {
			foreach (object o in cards) {
				Hashtable card = o as Hashtable;
				if (card == null) continue;
				string expire = card.GetVal<string>("e");
				if (CommonUtils.IsEmpty(expire)) {
					forever++;
					live++;
				} else if (CommonUtils.DateParse(expire) > BaseData.nowServerDateTime) {
					live++;
				}
			}
		}
		uData.foreverCardCnt = forever;
		uData.liveDogCnt = 2 + live;
	}

	/// <summary>Breeding pairs ("bbd").</summary>
	public static ArrayList ParseBabyData(ArrayList bbds) {
		ArrayList list = new ArrayList();
		if (bbds == null) return list;
		foreach (object o in bbds) {
			Hashtable ht = o as Hashtable;
			if (ht == null) continue;
			BabyData bd = new BabyData();
			bd.userId = ht.GetVal<string>("u");
			bd.dogId = ht.GetVal<int>("di");
			bd.tUserId = ht.GetVal<string>("tu");
			bd.tDogId = ht.GetVal<int>("tdi");
			list.Add(bd);
		}
		return list;
	}

	// ================= pets =================

	/// <summary>A new pet's needs start full, at level 1, grown up.</summary>
	public static void InitGameVal(GameData data) {
		if (data == null) return;
		data.Hunger = GameData.MAX_VAL;
		data.Water = GameData.MAX_VAL;
		data.Clean = GameData.MAX_VAL;
		data.Joyful = GameData.MAX_VAL;
		data.Health = GameData.MAX_VAL;
		data.Level = 1;
		data.DogExp = 0;
		data.MaxExp = UserData.ExpSpan(1);
		data.babyTime = ProtocolConstants.DogData.BABY_NONE_VAL;
	}

	/// <summary>All of a user's pets ("dd"): the list replaces the pets kept before.</summary>
	public static void ParseDogData(UserData uData, ArrayList dogs) {
		if (uData == null || dogs == null) return;
		List<GameData> old = new List<GameData>(uData.dogDict.Values);
		uData.dogDict.Clear();
		foreach (object o in dogs) {
			Hashtable ht = o as Hashtable;
			if (ht == null) continue;
			int dogId = ht.GetVal<int>("di");
			GameData gd = null;
			foreach (GameData d in old) {
				if (d.dogId == dogId) { gd = d; break; }
			}
			if (gd == null) {
				gd = new GameData();
				gd.dogId = dogId;
				InitGameVal(gd);
			}
			gd.Init(uData.ID);
			ParseDogData(gd, ht);
			uData.AddGameData(gd);
		}
		uData.SetDogLayer();
	}

	/// <summary>One pet of the user (a storage or adoption reply): added, or its data renewed.</summary>
	public static void AddDogData(UserData uData, Hashtable pd) {
		if (uData == null || pd == null) return;
		GameData gd = uData.GetGameData(pd.GetVal<int>("di"));
		ParseDogData(gd, pd);
		uData.AddGameData(gd);
	}

	/// <summary>Other users' pets the user cares for ("dcared").</summary>
	public static void ParseCareDogData(UserData uData, ArrayList careArr) {
		if (uData == null || careArr == null) return;
		uData.careDogDict.Clear();
		foreach (object o in careArr) {
			Hashtable ht = o as Hashtable;
			if (ht == null) continue;
			string owner = ht.GetVal<string>("ui");
			if (CommonUtils.IsEmpty(owner)) continue;
			GameData gd = DataFactory.GetData<UserData>(owner).GetGameData(ht.GetVal<int>("di"));
			ParseDogData(gd, ht);
			uData.careDogDict[gd.key] = gd;
		}
	}

	/// <summary>The short pet entry of base-info replies.</summary>
	public static void ParseDogBase(GameData gd, Hashtable se) {
		if (gd == null || se == null) return;
		if (se.ContainsKey("di")) gd.dogId = se.GetVal<int>("di");
		if (se.ContainsKey("name")) gd.Name = CommonUtils.Base64Decode(se["name"]);
		if (se.ContainsKey("s")) gd.IsBoy = IsBoyVal(se, "s");
		if (se.ContainsKey("t")) gd.type = se.GetVal<int>("t");
		if (se.ContainsKey("lv")) gd.Level = se.GetVal<int>("lv");
	}

	/// <summary>A pet's data (DogData keys). Only the fields the table holds change.</summary>
	public static void ParseDogData(GameData gd, Hashtable ht) {
		if (gd == null || ht == null) return;
		string uid = ht.GetVal<string>("ui");
		if (!CommonUtils.IsEmpty(uid)) gd.UserId = uid;
		if (ht.ContainsKey("di")) gd.dogId = ht.GetVal<int>("di");
		if (ht.ContainsKey("name")) gd.Name = CommonUtils.Base64Decode(ht["name"]);
		if (ht.ContainsKey("t")) gd.type = ht.GetVal<int>("t");
		if (CommonUtils.IsEmpty(gd.TypeStr)) gd.TypeStr = "BorderCollie";
		if (ht.ContainsKey("s")) gd.IsBoy = IsBoyVal(ht, "s");
		if (ht.ContainsKey("lv")) {
			gd.Level = ht.GetVal<int>("lv");
			gd.MaxExp = UserData.ExpSpan(gd.Level);
		}
		if (ht.ContainsKey("e")) gd.DogExp = ht.GetVal<int>("e");
		if (ht.ContainsKey("me")) gd.MaxExp = ht.GetVal<int>("me");
		if (ht.ContainsKey("hu")) gd.Hunger = ht.GetVal<int>("hu");
		if (ht.ContainsKey("w")) gd.Water = ht.GetVal<int>("w");
		if (ht.ContainsKey("c")) gd.Clean = ht.GetVal<int>("c");
		if (ht.ContainsKey("j")) gd.Joyful = ht.GetVal<int>("j");
		if (ht.ContainsKey("h")) gd.Health = ht.GetVal<int>("h");
		if (ht.ContainsKey("store")) gd.store = ht.GetVal<int>("store");
		if (ht.ContainsKey("bt")) gd.babyTime = ht.GetVal<int>("bt");
		if (ht.ContainsKey("dx")) gd.dx = ht.GetVal<int>("dx");
		if (ht.ContainsKey("hx")) gd.hunxue = ht.GetVal<int>("hx");
		if (ht.ContainsKey("particle")) gd.particle = ht.GetVal<string>("particle") ?? string.Empty;
		if (ht.ContainsKey("clothes")) gd.clothes = ht.GetVal<string>("clothes") ?? string.Empty;
		if (ht.ContainsKey("skin")) {
			object skin = ht["skin"];
			gd.skin = skin is Hashtable ? JSONObject.ToString(skin) : (skin as string ?? string.Empty);
		}
		if (ht.ContainsKey("xt")) gd.ParseXT = SubTable(ht, "xt");
		if (ht.ContainsKey("c_i")) gd.careId = ht.GetVal<int>("c_i");
		if (ht.ContainsKey("c_n")) gd.careNm = CommonUtils.Base64Decode(ht["c_n"]);
		if (ht.ContainsKey("care_time")) gd.careTime = ht.GetVal<string>("care_time") ?? string.Empty;
		Hashtable dataJson = SubTable(ht, "dog_data_json");
		if (dataJson != null) {
			if (dataJson.ContainsKey("first_sex")) gd.FirstSex = dataJson.GetVal<int>("first_sex");
			if (dataJson.ContainsKey("particle")) gd.particle = dataJson.GetVal<string>("particle") ?? string.Empty;
		}
	}

} // UserDataAction
