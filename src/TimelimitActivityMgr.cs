using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The limited-time events ("timelimit_activity" messages): the entries of the event table, the
/// player's state the server keeps (bones recharged, days signed in, rewards claimed, offers bought,
/// the boat race), and the requests the event windows send. Replies come back through
/// TimelimitActivityAction.
/// </summary>
public class TimelimitActivityMgr
{
	private static TimelimitActivityMgr _i;
	public static TimelimitActivityMgr i
	{
		get
		{
			if (_i == null)
			{
				_i = new TimelimitActivityMgr();
			}
			return _i;
		}
	}

	private const string MSG = ProtocolConstants.TimelimitActivityMsg.MSG_VAL;
	private const string CFG_PATH = "xml/cfg_timelimit_activity";
	/// <summary>The one-time gift pair shown when the server names none: its left gift.</summary>
	private const string DEFAULT_BUY_ITEM_LEFT_ID = "6010a001";
	/// <summary>The candy the events hand out.</summary>
	private const string CANDY_ITEM_ID = "20910002";

	private List<TimelimitActivityData> dataList = new List<TimelimitActivityData>();

	#region player state
	public int rechargeBones;
	public int registerDays;
	public DateTime lastRegisterTime = DateTime.MinValue;

	public int actLongZhouIssue;		// the race of today
	public int myLongZhouIssue;			// the race the player chose a boat in
	public int myChooseLongZhouId;		// 1..4
	public int myLongZhouAward;			// 1 once the prize of that race is taken
	public DateTime lastChooseBoatDateTime = DateTime.MinValue;

	private List<string> awardIdList = new List<string>();
	private List<int> saleOutIdList = new List<int>();
	private Dictionary<int, DragonBoatData> dragonBoatDic = new Dictionary<int, DragonBoatData>();
	private string buyItemLeftId = DEFAULT_BUY_ITEM_LEFT_ID;
	private int onlineSeconds;
	#endregion

	private TimelimitActivityMgr()
	{
		LoadConfig(Store.i.GetRes<string>(CFG_PATH));
	}

	/// <summary>
	/// The event table: one node an entry, with attributes id, type, sub_id, val, items
	/// ("id_num_type,..."), bone, gold, act_point, pay_point and need ("id_num_type,...").
	/// </summary>
	private void LoadConfig(string xml)
	{
		dataList.Clear();
		if (CommonUtils.IsEmpty(xml)) return;
		XmlNode root = (XmlNode)XMLFactory.ParseXML(xml);
		if (root == null) return;
		foreach (XmlNode node in root.ChildNodes)
		{
			if (node.Attributes == null) continue;
			TimelimitActivityData data = new TimelimitActivityData();
			foreach (XmlAttribute att in node.Attributes)
			{
				switch (att.Name)
				{
					case "id": data.id = CommonUtils.ParseInt(att.Value); break;
					case "type": data.type = CommonUtils.ParseInt(att.Value); break;
					case "sub_id": data.subId = CommonUtils.ParseInt(att.Value); break;
					case "val": data.val = CommonUtils.ParseInt(att.Value); break;
					case "items":
						TimelimitActivityData.ParseItems(att.Value, data.itemIdList, data.itemNumList, data.itemTpyeList);
						break;
					case "bone": data.boneNum = CommonUtils.ParseInt(att.Value); break;
					case "gold": data.goldNum = CommonUtils.ParseInt(att.Value); break;
					case "act_point": data.actPoint = CommonUtils.ParseInt(att.Value); break;
					case "pay_point": data.payPoint = CommonUtils.ParseInt(att.Value); break;
					case "need":
						TimelimitActivityData.ParseItems(att.Value, data.needItemList, data.needItemNumList, data.needItemTpyeList);
						break;
				}
			}
			if (data.itemIdList.Count > 0)
			{
				data.itemId = data.itemIdList[0];
				data.itemNum = data.itemNumList[0];
			}
			dataList.Add(data);
		}
	}

	#region queries
	/// <summary>The entries of one event type in their order (sub_id).</summary>
	public List<TimelimitActivityData> GetActivityDataListByType(int type)
	{
		List<TimelimitActivityData> list = dataList.FindAll(d => d.type == type);
		list.Sort((a, b) => a.subId.CompareTo(b.subId));
		return list;
	}

	/// <summary>The ids (as text) of the entries whose reward the player has taken.</summary>
	public List<string> GetAwardIdList()
	{
		return awardIdList;
	}

	public bool IsSaleOut(int id)
	{
		return saleOutIdList.Contains(id);
	}

	public void SetSaleOut(int id)
	{
		if (!saleOutIdList.Contains(id)) saleOutIdList.Add(id);
	}

	/// <summary>The left gift of the one-time gift pair on sale now (its pair ends in 2).</summary>
	public string GetBuyItemLeftId()
	{
		return buyItemLeftId;
	}

	/// <summary>The finish minutes and places of the boats in a race, or null before it is known.</summary>
	public DragonBoatData GetDragonBoatData(int issue)
	{
		DragonBoatData data;
		return dragonBoatDic.TryGetValue(issue, out data) ? data : null;
	}

	/// <summary>Today's time online, from the poller.</summary>
	public void UpdateOnlineTime(int seconds)
	{
		onlineSeconds = seconds;
	}

	/// <summary>Forgets the player's event state (logout); the event table stays.</summary>
	public void ClearAllActivityData()
	{
		rechargeBones = 0;
		registerDays = 0;
		lastRegisterTime = DateTime.MinValue;
		actLongZhouIssue = 0;
		myLongZhouIssue = 0;
		myChooseLongZhouId = 0;
		myLongZhouAward = 0;
		lastChooseBoatDateTime = DateTime.MinValue;
		awardIdList.Clear();
		saleOutIdList.Clear();
		dragonBoatDic.Clear();
		buyItemLeftId = DEFAULT_BUY_ITEM_LEFT_ID;
		onlineSeconds = 0;
	}
	#endregion

	#region requests
	public void SendRefreshMsg()
	{
		GameUtils.SendMsg(MSG, ProtocolConstants.TimelimitActivityMsg.CMD_REFRESH);
	}

	/// <summary>Claims the reward of a recharge entry.</summary>
	public void SendRewardMsg(int id)
	{
		GameUtils.SendMsg(MSG, ProtocolConstants.TimelimitActivityMsg.CMD_REWARD,
			ProtocolConstants.TimelimitActivityMsg.REWARD_ID, id);
	}

	/// <summary>Exchanges the items an exchange entry takes for its reward.</summary>
	public void SendItemExchangeItemMsg(int id)
	{
		SendIdMsg(ProtocolConstants.TimelimitActivityMsg.CMD_ITEM2ITEM, id);
	}

	/// <summary>Claims an online gift.</summary>
	public void SendOnlineMsg(int id)
	{
		SendIdMsg(ProtocolConstants.TimelimitActivityMsg.CMD_ONLINE_PACKAGE, id);
	}

	/// <summary>Buys a VIP offer.</summary>
	public void SendVipBuyMsg(int id)
	{
		SendIdMsg(ProtocolConstants.TimelimitActivityMsg.CMD_VIP7_ACTIVITY, id);
	}

	/// <summary>Signs in for today.</summary>
	public void SendRegisterMsg()
	{
		GameUtils.SendMsg(MSG, ProtocolConstants.TimelimitActivityMsg.CMD_REGISTER);
	}

	/// <summary>Claims the reward of a sign-in entry.</summary>
	public void SendRegisterAwardMsg(int id)
	{
		SendIdMsg(ProtocolConstants.TimelimitActivityMsg.CMD_REGISTER_ACTIVITY, id);
	}

	/// <summary>Buys a daily offer.</summary>
	public void SendBuyMsg(int id)
	{
		SendIdMsg(ProtocolConstants.TimelimitActivityMsg.CMD_BUY, id);
	}

	/// <summary>Bets on boat 1..4 in today's race.</summary>
	public void SendDragonBoatChooseMsg(int boatId)
	{
		GameUtils.SendMsg(MSG, ProtocolConstants.TimelimitActivityMsg.CMD_DRAGON_BOAT_CHOOSE,
			ProtocolConstants.TimelimitActivityMsg.LONGZHOU_NUMBER, boatId);
	}

	/// <summary>Takes the prize of the race the player bet in.</summary>
	public void SendDragonBoatAwardMsg()
	{
		GameUtils.SendMsg(MSG, ProtocolConstants.TimelimitActivityMsg.CMD_DRAGON_BOAT_AWARD);
	}

	// a request about one entry of the event table
	private void SendIdMsg(string cmd, int id)
	{
		GameUtils.SendMsg(MSG, cmd, ProtocolConstants.TimelimitActivityMsg.ID, id);
	}
	#endregion

	#region replies
	/// <summary>The player's event state (refresh, boat choice); the open event windows show it.</summary>
	public void ParseRefreshMsg(JSONObject json)
	{
		ParseState(json);
		if (json.GetSend<string>("cmd") == ProtocolConstants.TimelimitActivityMsg.CMD_DRAGON_BOAT_CHOOSE)
		{
			myChooseLongZhouId = json.GetSend<int>(ProtocolConstants.TimelimitActivityMsg.LONGZHOU_NUMBER);
			myLongZhouIssue = actLongZhouIssue;
			myLongZhouAward = ProtocolConstants.TimelimitActivityMsg.LONGZHOU_REWARD_NO;
		}
		RefreshWindows();
	}

	/// <summary>Today's sign-in went through.</summary>
	public void ParseRegisterMsg(JSONObject json)
	{
		int days = registerDays;
		ParseState(json);
		if (!HasState(json, ProtocolConstants.TimelimitActivityMsg.REGISTER_DAYS))
		{
			registerDays = days + 1;
		}
		if (!HasState(json, ProtocolConstants.TimelimitActivityMsg.REGISTER_TIME))
		{
			lastRegisterTime = BaseData.nowServerDateTime;
		}
		RefreshWindows();
	}

	/// <summary>
	/// A claim, purchase or exchange went through: the entry is marked taken, the rewards ("bd",
	/// "md", "upda") go to the player and are named, and the open event windows are refreshed.
	/// </summary>
	public void ParseRewardMsg(JSONObject json)
	{
		string cmd = json.GetSend<string>("cmd");
		int id = json.SendHasKey(ProtocolConstants.TimelimitActivityMsg.ID)
			? json.GetSend<int>(ProtocolConstants.TimelimitActivityMsg.ID)
			: json.GetSend<int>(ProtocolConstants.TimelimitActivityMsg.REWARD_ID);
		switch (cmd)
		{
			case ProtocolConstants.TimelimitActivityMsg.CMD_REWARD:
			case ProtocolConstants.TimelimitActivityMsg.CMD_ONLINE_PACKAGE:
			case ProtocolConstants.TimelimitActivityMsg.CMD_REGISTER_ACTIVITY:
				if (!awardIdList.Contains(id.ToString())) awardIdList.Add(id.ToString());
				break;
			case ProtocolConstants.TimelimitActivityMsg.CMD_VIP7_ACTIVITY:
			case ProtocolConstants.TimelimitActivityMsg.CMD_BUY:
				SetSaleOut(id);
				break;
			case ProtocolConstants.TimelimitActivityMsg.CMD_ITEM2ITEM:
				// the flowers the exchange took
				TimelimitActivityData data = dataList.Find(d => d.id == id);
				if (data != null)
				{
					for (int k = 0; k < data.needItemList.Count; k++)
					{
						if (data.needItemTpyeList[k] == 2)
							FarmManager.i.AddFlowerNum(data.needItemList[k], -data.needItemNumList[k]);
					}
				}
				break;
			case ProtocolConstants.TimelimitActivityMsg.CMD_DRAGON_BOAT_AWARD:
				myLongZhouAward = ProtocolConstants.TimelimitActivityMsg.LONGZHOU_REWARD_YES;
				break;
		}
		ParseState(json);

		string items = AddRewards(json);
		if (!CommonUtils.IsEmpty(items))
		{
			TipDlg.i.AlertMsg(items);
		}
		RefreshWindows();
	}

	/// <summary>
	/// Candy got along with a reply (a gift, the pet guarding candy): the candy count ("candy_num")
	/// is kept and what came in is told, quietly during a gift.
	/// </summary>
	public void ParseCheckGetSweet(JSONObject json, bool fromGift)
	{
		if (!json.RecdHasKey(ProtocolConstants.ChildrenRegisterMsg.CANDY_NUM)) return;
		int before = ChildrenActivityMgr.i.christCandyNum;
		ChildrenActivityMgr.i.christCandyNum = json.GetRecd<int>(ProtocolConstants.ChildrenRegisterMsg.CANDY_NUM);
		int got = ChildrenActivityMgr.i.christCandyNum - before;
		if (got <= 0) return;

		StdItem candy = ItemMgr.i[CANDY_ITEM_ID];
		string text = string.Format(LocalLang.CHILDREN_ACTIVITY.CHILDREN_SUCC_GET, got, candy != null ? candy.name : CANDY_ITEM_ID);
		if (fromGift)
		{
			NoticeUi.iNote(text);
		}
		else
		{
			TipDlg.i.AlertMsg(text);
		}
	}
	#endregion

	#region parsing
	/// <summary>The state table of a reply: "timelimit_activity_data", or its "timelimit_data_json".</summary>
	private Hashtable GetState(JSONObject json)
	{
		if (!json.RecdHasKey(ProtocolConstants.TimelimitActivityMsg.DATA)) return null;
		Hashtable data = json.GetRecd<object>(ProtocolConstants.TimelimitActivityMsg.DATA) as Hashtable;
		if (data == null) return null;
		Hashtable inner = data.GetVal<object>(ProtocolConstants.TimelimitActivityMsg.DATA_JSON) as Hashtable;
		return inner ?? data;
	}

	private bool HasState(JSONObject json, string key)
	{
		Hashtable state = GetState(json);
		return state != null && state.ContainsKey(key);
	}

	private void ParseState(JSONObject json)
	{
		Hashtable state = GetState(json);
		if (state != null)
		{
			if (state.ContainsKey(ProtocolConstants.TimelimitActivityMsg.RECHARGE_BONES))
				rechargeBones = state.GetVal<int>(ProtocolConstants.TimelimitActivityMsg.RECHARGE_BONES);
			if (state.ContainsKey(ProtocolConstants.TimelimitActivityMsg.REGISTER_DAYS))
				registerDays = state.GetVal<int>(ProtocolConstants.TimelimitActivityMsg.REGISTER_DAYS);
			if (state.ContainsKey(ProtocolConstants.TimelimitActivityMsg.REGISTER_TIME))
				lastRegisterTime = CommonUtils.DateParse(state.GetVal<string>(ProtocolConstants.TimelimitActivityMsg.REGISTER_TIME));
			if (state.ContainsKey(ProtocolConstants.TimelimitActivityMsg.ONLINE_ITME))
				onlineSeconds = state.GetVal<int>(ProtocolConstants.TimelimitActivityMsg.ONLINE_ITME);
			if (state.ContainsKey(ProtocolConstants.TimelimitActivityMsg.ACT_ITEM)
			    && !CommonUtils.IsEmpty(state.GetVal<string>(ProtocolConstants.TimelimitActivityMsg.ACT_ITEM)))
				buyItemLeftId = state.GetVal<string>(ProtocolConstants.TimelimitActivityMsg.ACT_ITEM);

			// claimed rewards: recharge, sign-in and online gifts
			string[] claimedKeys = {
				ProtocolConstants.TimelimitActivityMsg.REWARD_ID,
				ProtocolConstants.TimelimitActivityMsg.REGISTER_REWARDS,
				ProtocolConstants.TimelimitActivityMsg.ONLINE_PACKAGE_ID };
			bool hasClaimed = false;
			foreach (string key in claimedKeys)
				hasClaimed |= state.ContainsKey(key);
			if (hasClaimed)
			{
				awardIdList.Clear();
				foreach (string key in claimedKeys)
					foreach (string id in ParseIdList(state[key]))
						if (!awardIdList.Contains(id)) awardIdList.Add(id);
			}
			if (state.ContainsKey(ProtocolConstants.TimelimitActivityMsg.BUY_ACT_POINT_HIS))
			{
				saleOutIdList.Clear();
				foreach (string id in ParseIdList(state[ProtocolConstants.TimelimitActivityMsg.BUY_ACT_POINT_HIS]))
					SetSaleOut(CommonUtils.ParseInt(id));
			}

			// the boat race
			if (state.ContainsKey(ProtocolConstants.TimelimitActivityMsg.ACT_LONGZHOU_ISSUE))
				actLongZhouIssue = state.GetVal<int>(ProtocolConstants.TimelimitActivityMsg.ACT_LONGZHOU_ISSUE);
			Hashtable lz = state.GetVal<object>(ProtocolConstants.TimelimitActivityMsg.ACT_LONGZHOU) as Hashtable;
			if (lz != null)
			{
				myChooseLongZhouId = lz.GetVal<int>(ProtocolConstants.TimelimitActivityMsg.LONGZHOU_NUMBER);
				myLongZhouAward = lz.GetVal<int>(ProtocolConstants.TimelimitActivityMsg.LONGZHOU_REWARD);
				myLongZhouIssue = lz.GetVal<int>(ProtocolConstants.TimelimitActivityMsg.ACT_LONGZHOU_ISSUE);
			}
		}

		// the finish minutes ("time") and places ("rand") of today's boats, boat 1 first
		if (json.RecdHasKey(ProtocolConstants.TimelimitActivityMsg.BOAT_TIME)
		    && json.RecdHasKey(ProtocolConstants.TimelimitActivityMsg.BOAT_POSITION))
		{
			List<string> times = ParseIdList(json.GetRecd<object>(ProtocolConstants.TimelimitActivityMsg.BOAT_TIME));
			List<string> places = ParseIdList(json.GetRecd<object>(ProtocolConstants.TimelimitActivityMsg.BOAT_POSITION));
			DragonBoatData boat = new DragonBoatData();
			boat.actIssue = actLongZhouIssue;
			for (int k = 0; k < times.Count && k < places.Count; k++)
			{
				boat.boatTimeDic[k + 1] = Mathf.Max(1, CommonUtils.ParseInt(times[k]));
				boat.boatPositionDic[k + 1] = CommonUtils.ParseInt(places[k]);
			}
			dragonBoatDic[boat.actIssue] = boat;
		}
	}

	/// <summary>Ids as "1_2_3", "1,2,3", a list or a table of them.</summary>
	private static List<string> ParseIdList(object v)
	{
		List<string> ids = new List<string>();
		if (v == null) return ids;
		IEnumerable values = null;
		if (v is Hashtable) values = ((Hashtable)v).Values;
		else if (v is ArrayList) values = (ArrayList)v;
		if (values != null)
		{
			foreach (object o in values)
				if (o != null && !(o is Hashtable) && !(o is ArrayList)) ids.Add(CommonUtils.ToValue<string>(o));
			return ids;
		}
		foreach (string s in CommonUtils.ToValue<string>(v).Split('_', ','))
			if (!CommonUtils.IsEmpty(s.Trim())) ids.Add(s.Trim());
		return ids;
	}

	/// <summary>
	/// Gives the player what a reply hands out: items ("bd": one {i, idx, n} or a table of them, n
	/// the count now), money ("md": gm, rmb) and user values ("upda"). Returns the "count name"
	/// text of what came in.
	/// </summary>
	private string AddRewards(JSONObject json)
	{
		string items = string.Empty;
		if (json.RecdHasKey("bd")) items = BagMgr.i.AddItems(json.GetRecd<object>("bd"));
		if (json.RecdHasKey("md"))
		{
			Hashtable md = json.GetRecd<object>("md") as Hashtable;
			if (md != null)
			{
				if (md.ContainsKey("gm")) DataFactory.MyUserData.gameMoney = md.GetVal<int>("gm");
				if (md.ContainsKey("rmb")) DataFactory.MyUserData.rmbMoney = md.GetVal<int>("rmb");
			}
		}
		if (json.RecdHasKey("upda"))
		{
			Hashtable upda = json.GetRecd<object>("upda") as Hashtable;
			if (upda != null) UserDataAction.ParseUserPropData(DataFactory.MyUserData, upda);
		}
		return items;
	}

	private void RefreshWindows()
	{
		if (ActivityUI.i != null) ActivityUI.i.RefreshCurrentPanel();
		if (CommonActivityUI.i != null) CommonActivityUI.i.RefreshCurrentPanel();
	}
	#endregion
}
