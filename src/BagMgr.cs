using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's bag: the bag items by key ("id_idx"), sorted into the shop's categories and
/// tabs (sTypeIdx, subIdx) for the bag screen, plus the house items of the park. It also keeps
/// the placed items of the house being visited, builds the placed items when a room or yard is
/// entered, and sends the bag operations ("b"): use "1", sell "2", placements "3", renew "6".
/// Placements and sales made in the shop screen are kept until it closes (CommitPlace,
/// CommitSale).
/// </summary>
public class BagMgr {

	// tab counts of each category, as the shop has them
	static readonly int[] TAB_CNTS = { 9, 8, 14, 4, 9, 2, 5 };

	const int TYPE_DRESS = 0x10000000;
	const int TYPE_PAINT = 0x40000000;
	const int TYPE_HOUSE = 0x70000000;

	private static BagMgr _i;
	public static BagMgr i {
		get {
			if (_i == null) _i = new BagMgr();
			return _i;
		}
	}

	/// <summary>Bag data waiting to be parsed by ParseData (the "bd" list of a message).</summary>
	public ArrayList waitData;

	/// <summary>All items of each category, by sTypeIdx.</summary>
	public Dictionary<int, List<BagItem>> itemTypeList = new Dictionary<int, List<BagItem>>();
	/// <summary>All house items (park decoration) in the bag.</summary>
	public List<BagItem> mAllBagHouseItemList = new List<BagItem>();

	/// <summary>The seed chosen in the bag for planting.</summary>
	public BagItem prevChooseSeed;
	public bool hasChoosed;

	/// <summary>Joy a hit of the last used ball was worth, kept for when the ball is gone.</summary>
	public int lastPlayBallNum;

	Dictionary<string, BagItem> items = new Dictionary<string, BagItem>();
	List<BagItem>[][] tabs;
	// items taken out of the bag screen while their use is on its way
	HashSet<string> hidden = new HashSet<string>();

	// the placed items of the house being visited
	string oUserId;
	Dictionary<string, BagItem> oItems = new Dictionary<string, BagItem>();

	// placements and sales kept until the shop closes
	Dictionary<string, BagItem> placeItems = new Dictionary<string, BagItem>();
	Dictionary<string, string> placePosis = new Dictionary<string, string>();
	List<BagItem> saleItems = new List<BagItem>();

	private BagMgr() {
		Sort();
	}

	#region lookup

	public BagItem this[string key] {
		get {
			BagItem item;
			return key != null && items.TryGetValue(key, out item) ? item : null;
		}
	}

	/// <summary>The items of one tab of a category; null outside the tables.</summary>
	public List<BagItem> this[int type, int sub] {
		get {
			if (type < 0 || type >= tabs.Length || sub < 0 || sub >= tabs[type].Length) return null;
			return tabs[type][sub];
		}
	}

	/// <summary>The first item with this numeric id.</summary>
	public BagItem GetDataById(int nId) {
		foreach (BagItem item in items.Values)
			if (item.nId == nId && item.num > 0) return item;
		return null;
	}

	/// <summary>A house item by id: any of them, or only one that is in use.</summary>
	public BagItem GetHouseItemFromUse(string sId, bool all) {
		foreach (BagItem item in mAllBagHouseItemList)
			if (item.sId == sId && (all || item.isUse)) return item;
		return null;
	}

	/// <summary>The house items of the bag by house category.</summary>
	public Dictionary<int, List<BagItem>> GetMyBagHouseDic() {
		Dictionary<int, List<BagItem>> dic = new Dictionary<int, List<BagItem>>();
		foreach (BagItem item in mAllBagHouseItemList) {
			int key = ReCalcKeyHouse(item.nId & 0x7ff00000);
			if (!dic.ContainsKey(key)) dic[key] = new List<BagItem>();
			dic[key].Add(item);
		}
		return dic;
	}

	/// <summary>The categories of the player's house that have a placed item, with their items.</summary>
	public Dictionary<int, List<BagItem>> GetMyHouseDic() {
		Dictionary<int, List<BagItem>> dic = new Dictionary<int, List<BagItem>>();
		foreach (KeyValuePair<int, List<BagItem>> kv in GetMyBagHouseDic()) {
			if (kv.Value.Exists(item => item.isUse)) dic[kv.Key] = kv.Value;
		}
		return dic;
	}

	/// <summary>
	/// The house category of an item category (id masked by 0x7ff00000). Two categories are shown
	/// one place down: 0x70700000 with 0x70600000, 0x70800000 with 0x70700000.
	/// </summary>
	public int ReCalcKeyHouse(int key) {
		switch (key) {
			case 0x70700000: return 0x70600000;
			case 0x70800000: return 0x70700000;
			default: return key;
		}
	}

	/// <summary>Whether the item may be placed where the player is (its room and yard flags).</summary>
	public bool CanUse(BagItem item) {
		if (item == null || item.std == null) return false;
		int space = item.std.inSpace & StdItem.SPACE_MASK;
		if (space == 0) return true;
		switch (Global.i.loc) {
			case Locale.Room: return (space & StdItem.SPACE_ROOM) != 0;
			case Locale.Yard: return (space & StdItem.SPACE_YARD) != 0;
			default: return true;
		}
	}

	#endregion

	#region data

	/// <summary>
	/// Parses waitData as the bag of a user: each entry has "i", "idx", "n", "p" (placement
	/// "h_v_space", empty when not placed), "fi" (floor), "et" (expiry), "cm" (money earned),
	/// "st", "sl", "sp" (settle type, seconds left, seconds passed). The player's own bag
	/// replaces the bag; another user's is kept to build his house.
	/// </summary>
	public void ParseData(string userId) {
		ArrayList data = waitData;
		waitData = null;
		bool mine = userId == DataFactory.MyUserId;
		Dictionary<string, BagItem> dict = new Dictionary<string, BagItem>();
		if (data != null) {
			foreach (Hashtable ht in data) {
				BagItem item = NewItem(CommonUtils.GetVal<string>(ht, "i"), CommonUtils.GetVal<string>(ht, "idx"));
				if (item == null) continue;
				item.uId = userId;
				item.isMy = mine;
				if (ht.ContainsKey("n")) item.num = CommonUtils.GetVal<int>(ht, "n");
				if (ht.ContainsKey("fi")) item.m_nFloor = CommonUtils.GetVal<int>(ht, "fi");
				ParsePosi(item, CommonUtils.GetVal<string>(ht, "p"));
				ParseExpire(item, CommonUtils.GetVal<string>(ht, "et"));
				item.money = CommonUtils.GetVal<int>(ht, "cm");
				item.settleType = CommonUtils.GetVal<int>(ht, "st");
				item.settleLeft = CommonUtils.GetVal<float>(ht, "sl");
				item.settlePass = CommonUtils.GetVal<float>(ht, "sp");
				item.settleNow = DateTime.Now;
				// a picture frame's photo, where the server keeps it
				item.path = CommonUtils.GetVal<string>(ht, ProtocolConstants.BagData.ITEM_PATH);
				dict[item.key] = item;
			}
		}
		if (mine) {
			items = dict;
			hidden.Clear();
			Sort();
		} else {
			oUserId = userId;
			oItems = dict;
		}
	}

	/// <summary>An item got from the server: a new entry, or one more of a stack already in the bag.</summary>
	public BagItem AddItem(string id, string idx) {
		string key = id + "_" + idx;
		BagItem item = this[key];
		if (item != null) {
			item.num++;
		} else {
			item = NewItem(id, idx);
			if (item == null) return null;
			items[key] = item;
		}
		hidden.Remove(key);
		Sort();
		FreshUI();
		return item;
	}

	/// <summary>
	/// The items a reply brings ("bd": one entry, a table of entries or a list; each "i", "idx" and
	/// "n" the count now) go into the bag. Returns what came in, a "name xN" line each.
	/// </summary>
	public string AddItems(object bd) {
		ArrayList list = new ArrayList();
		Hashtable one = bd as Hashtable;
		if (one != null && one.ContainsKey("i")) list.Add(one);
		else if (one != null) list.AddRange(one.Values);
		else if (bd is ArrayList) list = (ArrayList)bd;
		string text = string.Empty;
		foreach (object o in list) {
			Hashtable ht = o as Hashtable;
			if (ht == null) continue;
			string id = CommonUtils.GetVal<string>(ht, "i");
			string idx = CommonUtils.GetVal<string>(ht, "idx");
			BagItem old = this[id + "_" + idx];
			int before = old != null ? old.num : 0;
			BagItem item = AddItem(id, idx);
			if (item == null) continue;
			if (ht.ContainsKey("n")) {
				item.num = CommonUtils.GetVal<int>(ht, "n");
				UpdItem(item);
			}
			text += string.Format(LocalLang.ITEM_NUM, item.num - before, item.std.name);
		}
		return text;
	}

	/// <summary>The item's data changed (count, money): the bag and its screen take it over.</summary>
	public void UpdItem(BagItem item) {
		if (item == null) return;
		if (item.isMy && !item.isShop) items[item.key] = item;
		Sort();
		CatShopUI.UpdItemProgress(item);
		FreshUI();
	}

	/// <summary>One of the item is used up (a stack loses one, the last one leaves the bag).</summary>
	public void DelItem(BagItem item) {
		if (item == null) return;
		item.num--;
		if (item.num <= 0) {
			items.Remove(item.key);
			hidden.Remove(item.key);
			if (prevChooseSeed == item) resetChoose();
		}
		Sort();
		FreshUI();
	}

	/// <summary>The item leaves the bag screen while its use is on its way to the server.</summary>
	public void DelItemInUI(BagItem item) {
		if (item == null) return;
		hidden.Add(item.key);
		Sort();
		FreshUI();
	}

	/// <summary>
	/// The item is used once (a toy played with): it loses as many as one use takes, and the
	/// number is returned. The last one leaves the bag.
	/// </summary>
	public int UseItem(BagItem item) {
		if (item == null || item.std == null) return 0;
		lastPlayBallNum = item.std.addVal;
		int val = item.std.subVal;
		item.num -= val;
		if (item.num <= 0) items.Remove(item.key);
		Sort();
		CatShopUI.UpdItemProgress(item);
		FreshUI();
		return val;
	}

	/// <summary>A house item shown in the park that the bag's house list lacks.</summary>
	public void AddHouseBagItem(BagItem data) {
		if (data == null || mAllBagHouseItemList.Exists(item => item.key == data.key)) return;
		mAllBagHouseItemList.Add(data);
	}

	BagItem NewItem(string sId, string idx) {
		if (CommonUtils.IsEmpty(sId) || ItemMgr.i[sId] == null) return null;
		BagItem item = new BagItem();
		item.sId = sId;
		item.nId = CommonUtils.ParseInt16(sId);
		item.idx = idx ?? "0";
		item.std = ItemMgr.i[sId];
		item.key = item.sId + "_" + item.idx;
		Global.ImproveItem(item);
		return item;
	}

	/// <summary>"h_v" places furniture and house items on their grid; any other item with a placement lies in the scene.</summary>
	static void ParsePosi(BagItem item, string posi) {
		if (CommonUtils.IsEmpty(posi)) return;
		string[] vals = posi.Split('_');
		if (item.type == TYPE_PAINT || item.type == TYPE_HOUSE) {
			item.isUse = true;
			if (vals.Length > 1) {
				item.h = CommonUtils.ParseInt(vals[0]);
				item.v = CommonUtils.ParseInt(vals[1]);
			}
		} else {
			item.isInScene = true;
		}
		if (vals.Length > 2) item.inSpace = CommonUtils.ParseInt(vals[2]);
	}

	/// <summary>An expiry date makes the item count down its days; a past one marks it expired.</summary>
	static void ParseExpire(BagItem item, string expire) {
		if (CommonUtils.IsEmpty(expire)) return;
		double days = CommonUtils.DateParse(expire).Subtract(DateTime.Now).TotalDays;
		item.day = (float)Math.Max(0, days);
		item.isExpire = days <= 0;
	}

	/// <summary>Rebuilds the category and tab lists and the house list from the bag.</summary>
	void Sort() {
		tabs = new List<BagItem>[TAB_CNTS.Length][];
		for (int t = 0; t < TAB_CNTS.Length; t++) {
			tabs[t] = new List<BagItem>[TAB_CNTS[t]];
			for (int s = 0; s < TAB_CNTS[t]; s++) tabs[t][s] = new List<BagItem>();
		}
		itemTypeList = new Dictionary<int, List<BagItem>>();
		List<BagItem> house = new List<BagItem>();
		foreach (BagItem item in items.Values) {
			if (item.num <= 0 || hidden.Contains(item.key)) continue;
			if (item.type == TYPE_HOUSE) house.Add(item);
			if (item.sTypeIdx < 0 || item.sTypeIdx >= tabs.Length) continue;
			if (!itemTypeList.ContainsKey(item.sTypeIdx)) itemTypeList[item.sTypeIdx] = new List<BagItem>();
			itemTypeList[item.sTypeIdx].Add(item);
			if (item.subIdx >= 0 && item.subIdx < tabs[item.sTypeIdx].Length) tabs[item.sTypeIdx][item.subIdx].Add(item);
		}
		// house items shown in the park but not owned stay listed
		foreach (BagItem item in mAllBagHouseItemList)
			if (!items.ContainsKey(item.key) && !house.Contains(item)) house.Add(item);
		mAllBagHouseItemList = house;
	}

	/// <summary>The bag screen shows the bag again when it is open on the bag tab.</summary>
	static void FreshUI() {
		if (CatShopUI.IsOpen && CatShopUI.nowSltType == Constant.CAT_SHOP_BAG) CatShopUI.i.FreshUI(false);
	}

	#endregion

	#region scene

	/// <summary>Builds the placed items of the room being entered (the current floor), and a chest of the player's.</summary>
	public void OnHouse() {
		foreach (BagItem item in OwnerItems()) {
			if (item.num <= 0 || !InSpace(item, StdItem.SPACE_ROOM)) continue;
			if (item.type == TYPE_PAINT) {
				if (!item.isUse || item.m_nFloor != House.i.m_nCurFloor) continue;
				if (item.std.h < 0) PaintMgr.i.BldOther(item);
				else PaintMgr.i.BldItem(item);
			} else if (item.isInScene) {
				GameUtils.AddItemToSence(item);
			}
		}
		if (Global.i.IsMyRoom) CheckChest();
	}

	/// <summary>Builds the placed items of the yard being entered.</summary>
	public void OnYard() {
		foreach (BagItem item in OwnerItems()) {
			if (item.num <= 0 || !InSpace(item, StdItem.SPACE_YARD)) continue;
			if (item.type == TYPE_PAINT) {
				if (!item.isUse) continue;
				if (item.std.h < 0) PaintMgr.i.BldOther(item);
				else PaintMgr.i.BldItem(item);
			} else if (item.isInScene) {
				GameUtils.AddItemToSence(item);
			}
		}
	}

	/// <summary>The items of the house being shown: the player's, or those of the user visited.</summary>
	List<BagItem> OwnerItems() {
		if (Global.i.IsMyRoom) return new List<BagItem>(items.Values);
		if (oUserId == DataFactory.VisitUserId) return new List<BagItem>(oItems.Values);
		return new List<BagItem>();
	}

	/// <summary>Where a placed item is: where it was put, else where its kind may go (the room when both).</summary>
	static bool InSpace(BagItem item, int space) {
		if (item.std == null) return false;
		int s = item.inSpace != 0 ? item.inSpace : item.std.inSpace & StdItem.SPACE_MASK;
		if ((s & StdItem.SPACE_ROOM) != 0 && (s & StdItem.SPACE_YARD) != 0) s = StdItem.SPACE_ROOM;
		return (s & space) != 0;
	}

	/// <summary>A chest of the player's (an item whose model carries the Chest script) that is not out yet is put in the room.</summary>
	public void CheckChest() {
		if (Global.i.loc != Locale.Room || !Global.i.IsMyRoom) return;
		foreach (BagItem item in new List<BagItem>(items.Values)) {
			if (item.num <= 0 || item.type == TYPE_PAINT || item.type == TYPE_HOUSE || item.type == TYPE_DRESS) continue;
			if (ItemManager.ContainsItem(item.key)) continue;
			GameObject res = Store.i.GetRes<GameObject>(GameUtils.GetResModelById(item.sId));
			if (res == null || res.GetComponent<Chest>() == null) continue;
			GameUtils.AddItemToSence(item);
			return;
		}
	}

	/// <summary>
	/// A bag item picked in the bag screen: clothes go on or off the pet, furniture is laid out in
	/// the room, house items decorate the park house, anything else is taken into the scene at
	/// the screen position.
	/// </summary>
	public void SwitchItem(BagItem item, Vector3 screenPos) {
		if (item == null) return;
		switch (item.type) {
			case TYPE_DRESS:
				if (DogMgr.i.iDog == null) return;
				if (item.isUse) {
					Character.i.TakeOffItem(DogMgr.i.iDog, item.sId);
					UnHLightItem(item);
				} else {
					Character.i.PutOnItem(DogMgr.i.iDog, item.sId);
					HLightItem(item);
				}
				break;
			case TYPE_PAINT:
				PaintMgr.i.LayoutItem(item);
				break;
			case TYPE_HOUSE:
				if (Park.i == null) return;
				Park.i.DecorateMyHouse(item);
				ParkMgr.i.m_selectItem = item;
				HLightItem(item);
				NPaintUI.Act();
				break;
			default:
				ItemManager.itemKey = item.key;
				GameUtils.UseBagItem(item, screenPos);
				break;
		}
	}

	/// <summary>The item is in use: marked in the bag screen and its placement kept.</summary>
	public void HLightItem(BagItem item) {
		if (item == null) return;
		item.isUse = true;
		if (CatShopUI.i != null) CatShopUI.i.AddItemHl(item);
		PlaceItem(item);
	}

	/// <summary>The item is taken back: unmarked, and kept as not placed.</summary>
	public void UnHLightItem(BagItem item) {
		if (item == null) return;
		item.isUse = false;
		if (CatShopUI.i != null) CatShopUI.i.DelItemHl(item);
		RecPlaceItem(item, string.Empty);
	}

	#endregion

	#region placements and sales

	/// <summary>Keeps the item's placement ("h_v_space" where it is used or lies, empty when not) until CommitPlace.</summary>
	public void PlaceItem(BagItem item) {
		if (item == null) return;
		string posi = string.Empty;
		if (item.isUse || item.isInScene) {
			item.inSpace = Global.i.loc == Locale.Yard ? StdItem.SPACE_YARD : StdItem.SPACE_ROOM;
			posi = item.h + "_" + item.v + "_" + item.inSpace;
		}
		RecPlaceItem(item, posi);
	}

	/// <summary>Keeps a placement string for the item until CommitPlace (the player's own items only).</summary>
	public void RecPlaceItem(BagItem item, string posi) {
		if (item == null || item.isShop || !items.ContainsKey(item.key)) return;
		placeItems[item.key] = item;
		placePosis[item.key] = posi ?? string.Empty;
	}

	/// <summary>Sends the kept placements ("b"/"3": "ii" keys, "ip" placements, "kf" floors).</summary>
	public void CommitPlace() {
		if (placeItems.Count == 0) return;
		ArrayList keys = new ArrayList();
		ArrayList posis = new ArrayList();
		ArrayList floors = new ArrayList();
		foreach (KeyValuePair<string, BagItem> kv in placeItems) {
			keys.Add(kv.Key);
			posis.Add(placePosis[kv.Key]);
			floors.Add(kv.Value.m_nFloor);
		}
		placeItems.Clear();
		placePosis.Clear();
		JSONObject jo = new JSONObject();
		jo.Add("m", "b");
		jo.Add("cmd", "3");
		jo.Add("ii", keys);
		jo.Add("ip", posis);
		jo.Add("kf", floors);
		GameUtils.SendMsg(jo);
	}

	/// <summary>In the sale mode of the bag screen: the item is put aside to be sold when the mode ends.</summary>
	public void SaleItem(string key) {
		BagItem item = this[key];
		if (item == null || saleItems.Contains(item)) return;
		saleItems.Add(item);
		DelItemInUI(item);
	}

	/// <summary>Sells the items put aside ("b"/"2": "ii" keys); their price is paid at once.</summary>
	public void CommitSale() {
		if (saleItems.Count == 0) return;
		ArrayList keys = new ArrayList();
		foreach (BagItem item in saleItems) {
			keys.Add(item.key);
			Sold(item, GameUtils.GetSalePrice(ShopMgr.i.GetAnyData(item.sId), item.per));
		}
		saleItems.Clear();
		SendSale(keys);
	}

	/// <summary>Sells one item now (expired items); param is { BagItem, price }.</summary>
	public void SaleItem(object param) {
		object[] arr = (object[])param;
		BagItem item = (BagItem)arr[0];
		Sold(item, Convert.ToInt32(arr[1]));
		ArrayList keys = new ArrayList();
		keys.Add(item.key);
		SendSale(keys);
	}

	// tells the server of the items sold (their keys) and shows the bag without them
	void SendSale(ArrayList keys) {
		JSONObject jo = new JSONObject();
		jo.Add("m", "b");
		jo.Add("cmd", "2");
		jo.Add("ii", keys);
		GameUtils.SendMsg(jo);
		FreshUI();
	}

	/// <summary>The sold item leaves the scene and the bag; its price goes to the currency it was bought with.</summary>
	void Sold(BagItem item, int price) {
		if (item.isUse) PaintMgr.i.DelItem(item);
		items.Remove(item.key);
		hidden.Remove(item.key);
		placeItems.Remove(item.key);
		placePosis.Remove(item.key);
		ShopItem shopItem = ShopMgr.i.GetAnyData(item.sId);
		if (shopItem != null && shopItem.isCash) DataFactory.MyUserData.rmbMoney += price;
		else DataFactory.MyUserData.AddGameMoney(price);
		Sort();
	}

	/// <summary>Renews an expired item ("b"/"6"); param is { BagItem, isCash, price }.</summary>
	public void RenewItem(object param) {
		object[] arr = (object[])param;
		BagItem item = (BagItem)arr[0];
		bool isCash = (bool)arr[1];
		int price = Convert.ToInt32(arr[2]);
		if (isCash) DataFactory.MyUserData.SubRMBMoney(price);
		else DataFactory.MyUserData.SubGameMoney(price);
		GameUtils.SendMsg("b", "6", "i", item.sId, "idx", item.idx, "c", isCash ? 1 : 0);
		item.isExpire = false;
		if (item.std != null) item.day = item.std.maxDay;
		UpdItem(item);
	}

	#endregion

	#region seeds

	/// <summary>The chosen seed was planted: one is used, and the choice ends with the last.</summary>
	public void doDeleteSeed() {
		if (prevChooseSeed == null) return;
		DelItem(prevChooseSeed);
	}

	public void resetChoose() {
		hasChoosed = false;
		prevChooseSeed = null;
	}

	#endregion
}
