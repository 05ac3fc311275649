using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A player's data: who they are, level and experience, money, power, VIP and cards, family,
/// the pets they keep (by dog id, and by floor), the pets they care for, their tree. Kept by
/// DataFactory under the user id; UserDataAction fills it from the server.
/// </summary>
public class UserData {

	/// <summary>When the player logged in before this time, and the login's random key.</summary>
	public static DateTime LastLoginTime;
	public static string loginRand = string.Empty;

	// ---- who ----
	public string ID = string.Empty;
	public string NickName = string.Empty;
	public bool IsBoy;
	/// <summary>The data came from the server (not only from a list entry).</summary>
	public bool isDB;
	/// <summary>"1" when the player blacklisted this user.</summary>
	public string black = string.Empty;
	public string familyName = string.Empty;
	/// <summary>House number in the beauty street, and the highest one there.</summary>
	public int plate;
	public int butyNum;
	public int butyMax;
	/// <summary>The house the player lives in (house item id number).</summary>
	public int roomType;
	/// <summary>The day the server last counted for this player.</summary>
	public DateTime LoginTime = DateTime.Now;
	public int rwdTimes;
	public int loginDays;
	/// <summary>Login bone bonus: "1" when given today, and how many.</summary>
	public string addBone = string.Empty;
	public int addBoneCnt;
	/// <summary>"1" when the new-player pack was taken.</summary>
	public string newPackage = string.Empty;

	// ---- level ----
	public int level = 1;
	/// <summary>Experience inside the current level, and what the level takes.</summary>
	public int exp;
	public int levelExp = ExpSpan(1);
	/// <summary>The last AddExp raised the level.</summary>
	public bool lvlUp;

	// ---- money ----
	// what a reply sets shows on the player's user bar at once
	private int _gameMoney;
	private int _rmbMoney;
	private int _bindRMB;
	public int gameMoney { get { return _gameMoney; } set { _gameMoney = value; FreshMoney(); } }
	public int rmbMoney { get { return _rmbMoney; } set { _rmbMoney = value; FreshMoney(); } }
	/// <summary>Bones bound to the player (spent first, not tradable).</summary>
	public int bindRMB { get { return _bindRMB; } set { _bindRMB = value; FreshMoney(); } }

	// ---- power ----
	public int power;
	public int maxPower;

	// ---- social ----
	public int love;
	/// <summary>Comment-star state (UserPropAttr.STAR_*).</summary>
	public int star;
	/// <summary>Beauty votes left today, the votes the pets got, tickets of the contest and of the street.</summary>
	public int beautyCnt;
	public int allBtyVoteCnt;
	public int allBtyTickets;
	public int allBeautyParkTickets;

	// ---- VIP and cards ----
	/// <summary>Paid value that gives the VIP level, and a trial level with its expiry.</summary>
	public int vipVal;
	public int vipTestLvl;
	public string vipTestExpire = string.Empty;
	public DateTime monthVipExpireTime = DateTime.MinValue;
	/// <summary>Friend card: its expiry, and when it was last checked (0: check again).</summary>
	public string cardFrdExpire = string.Empty;
	public float preChkExp;
	private bool cardFrdExpired = true;
	/// <summary>Experience card: expiry, kind (UserPropAttr.CARD_EXP_TYPE_*), uses left.</summary>
	public string cardExpExpire = string.Empty;
	public int cardExpType;
	public int cardExpLft;
	/// <summary>Adoption cards: held without expiry, and how many pets may live at home.</summary>
	public int foreverCardCnt;
	public int liveDogCnt = 2;

	// ---- family ----
	public int family_id;
	public int family_post;

	// ---- storage ----
	public int storage_maxdogs;

	// ---- pets ----
	/// <summary>The user's pets by dog id.</summary>
	public Dictionary<int, GameData> dogDict = new Dictionary<int, GameData>();
	/// <summary>The user's pets by where they are (GameData.store: floor 1, 2, storage 100, family 200).</summary>
	public Dictionary<int, List<GameData>> dogLayerDic = new Dictionary<int, List<GameData>>();
	/// <summary>Other users' pets this user cares for, by pet key.</summary>
	public Dictionary<string, GameData> careDogDict = new Dictionary<string, GameData>();
	/// <summary>Dog id of the main pet.</summary>
	public int mainDogId;
	/// <summary>Breeding pairs (BabyData).</summary>
	public ArrayList babyList = new ArrayList();

	public UserProp prop = new UserProp();
	public UserBattleData userBattleData = new UserBattleData();

	/// <summary>The user's tree (TreeMgr shows it).</summary>
	public TreeData treeData = new TreeData();

	public UserData() {
		dogLayerDic[ProtocolConstants.DogData.STORE_FLOOR_1] = new List<GameData>();
		dogLayerDic[ProtocolConstants.DogData.STORE_FLOOR_2] = new List<GameData>();
		dogLayerDic[ProtocolConstants.DogData.STORE_STORE] = new List<GameData>();
		dogLayerDic[ProtocolConstants.DogData.STORE_FAMILY] = new List<GameData>();
	}

	// ================= level =================

	/// <summary>Experience a level takes, from the table (the last level keeps the last step).</summary>
	internal static int ExpSpan(int lvl) {
		int[] vals = Constants.EXP_VALS;
		if (lvl < 1) lvl = 1;
		if (lvl < vals.Length) return vals[lvl] - vals[lvl - 1];
		return vals[vals.Length - 1] - vals[vals.Length - 2];
	}

	/// <summary>All experience the player has: what the levels below took, plus this level's.</summary>
	public int allExp {
		get {
			int lvl = Mathf.Clamp(level, 1, Constants.EXP_VALS.Length);
			return Constants.EXP_VALS[lvl - 1] + exp;
		}
	}

	/// <summary>Adds experience; lvlUp tells whether a level was reached (not past the table's top).</summary>
	public void AddExp(int val) {
		lvlUp = false;
		exp += val;
		if (levelExp <= 0) levelExp = ExpSpan(level);
		while (exp >= levelExp && level < Constants.EXP_VALS.Length) {
			exp -= levelExp;
			level++;
			levelExp = ExpSpan(level);
			lvlUp = true;
		}
	}

	// ================= money =================

	/// <summary>All bones: own and bound.</summary>
	public int allRMB { get { return rmbMoney + bindRMB; } }
	public int totalRMBMoney { get { return rmbMoney + bindRMB; } }

	public string sGameMoney { get { return gameMoney.ToString(); } }
	public string sRMBMoney { get { return rmbMoney.ToString(); } }

	/// <summary>Shows the player's money anew on the user bar.</summary>
	private void FreshMoney() {
		if (ID == DataFactory.MyUserId && UserUi.i != null) UserUi.i.UpdateGameMoney(this);
	}

	public void AddGameMoney(int val) {
		gameMoney += val;
		FreshMoney();
	}

	/// <summary>Takes money; isFresh false leaves the user bar as it is.</summary>
	public void SubGameMoney(int val, bool isFresh = true) {
		_gameMoney -= val;
		if (_gameMoney < 0) _gameMoney = 0;
		if (isFresh) FreshMoney();
	}

	public void AddRMBMoney(int val) {
		rmbMoney += val;
		if (rmbMoney < 0) rmbMoney = 0;
		FreshMoney();
	}

	/// <summary>Takes bones: bound bones first, then own ones.</summary>
	public void SubRMBMoney(int val) {
		int fromBind = Math.Min(bindRMB, val);
		bindRMB -= fromBind;
		rmbMoney -= val - fromBind;
		if (rmbMoney < 0) rmbMoney = 0;
		FreshMoney();
	}

	public void AddBindRMBMoney(int val) {
		bindRMB += val;
		if (bindRMB < 0) bindRMB = 0;
		FreshMoney();
	}

	/// <summary>Colour leaves are kept with the user properties.</summary>
	public int m_nLeaf {
		get { return prop.m_nLeaf; }
		set { prop.m_nLeaf = value; }
	}

	public void SubColorLeaf(int val) {
		prop.m_nLeaf -= val;
		if (prop.m_nLeaf < 0) prop.m_nLeaf = 0;
	}

	// ================= VIP and cards =================

	/// <summary>VIP level: by the paid value, or the trial level while it lasts.</summary>
	public int vipLvl {
		get { return GameUtils.GetVIPLvlByExpire(GameUtils.GetVIPLvlByVal(vipVal), vipTestLvl, vipTestExpire); }
	}

	public bool IsMonthVIP {
		get { return BaseData.nowServerDateTime.Subtract(monthVipExpireTime).TotalSeconds < 0; }
	}

	private static bool IsExpired(string expire) {
		if (CommonUtils.IsEmpty(expire)) return true;
		return CommonUtils.DateParse(expire) <= BaseData.nowServerDateTime;
	}

	/// <summary>The friend card ran out (or was never bought); checked again at most once a minute.</summary>
	public bool isCardFrdExpire {
		get {
			if (preChkExp <= 0 || Time.time - preChkExp > 60f) {
				cardFrdExpired = IsExpired(cardFrdExpire);
				preChkExp = Mathf.Max(Time.time, 0.001f);
			}
			return cardFrdExpired;
		}
	}

	public bool isCardExpExpire { get { return cardExpLft <= 0 && IsExpired(cardExpExpire); } }

	/// <summary>How many times the experience card multiplies experience (1 without a card).</summary>
	public int cardExpRate { get { return isCardExpExpire || cardExpType == 0 ? 1 : 2; } }

	public bool isAddBone { get { return addBone == ProtocolConstants.LoginData.LOGIN_ADD_BONE_OK; } }

	// ================= family and house =================

	public bool isInFamily { get { return family_id > 0; } }

	/// <summary>The starter house has one floor; a bigger house opens the second one.</summary>
	public bool OnlyOneFloor { get { return roomType < 2; } }

	// ================= pets =================

	/// <summary>The pet chosen now when it is this user's, else the main pet, else the first one.</summary>
	public GameData currDog {
		get {
			string slt = DogMgr.mySltName;
			if (!CommonUtils.IsEmpty(slt)) {
				foreach (GameData d in dogDict.Values) {
					if (d.key == slt) return d;
				}
			}
			GameData gd;
			if (dogDict.TryGetValue(mainDogId, out gd)) return gd;
			foreach (GameData d in dogDict.Values) return d;
			return null;
		}
	}

	/// <summary>The user's pet with this dog id; made (and kept) when there is none yet.</summary>
	public GameData GetGameData(int dogId) {
		GameData gd;
		if (dogDict.TryGetValue(dogId, out gd)) return gd;
		gd = new GameData();
		gd.dogId = dogId;
		UserDataAction.InitGameVal(gd);
		gd.Init(ID);
		AddGameData(gd);
		return gd;
	}

	/// <summary>Keeps a pet as this user's: by dog id, on its floor, and in DataFactory by its key.</summary>
	public void AddGameData(GameData gd) {
		if (gd == null) return;
		if (CommonUtils.IsEmpty(gd.UserId)) gd.UserId = ID;
		GameData old;
		if (dogDict.TryGetValue(gd.dogId, out old) && old != gd) RemoveFromLayers(old);
		dogDict[gd.dogId] = gd;
		DataFactory.SetData<GameData>(gd.key, gd);
		RemoveFromLayers(gd);
		Layer(gd.store).Add(gd);
	}

	public void DelCareGameData(string key) {
		if (key != null) careDogDict.Remove(key);
	}

	private List<GameData> Layer(int store) {
		List<GameData> list;
		if (!dogLayerDic.TryGetValue(store, out list)) {
			list = new List<GameData>();
			dogLayerDic[store] = list;
		}
		return list;
	}

	private void RemoveFromLayers(GameData gd) {
		foreach (List<GameData> list in dogLayerDic.Values) list.Remove(gd);
	}

	/// <summary>Sorts every pet onto the list of the place it is (its store) again.</summary>
	public void SetDogLayer() {
		foreach (List<GameData> list in dogLayerDic.Values) list.Clear();
		foreach (GameData gd in dogDict.Values) Layer(gd.store).Add(gd);
	}

} // UserData
