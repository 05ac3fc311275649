using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Achievements ("a"): the level table (xml/achieve, read on first use), the requests that read and
/// raise a user's achievement values, and the achievement part of replies: new values are stored
/// in the user's AchieveData and each level reached shows its award.
/// </summary>
public class AchieveManager : AbstractBaseAction {

	private const string ACHIEVE_XML = "xml/achieve";
	// "Achievement {0} reached!" with the award
	public const string MSG_AWARD = "10401";

	private static AchieveManager _i;
	public static AchieveManager i { get { if (_i == null) _i = new AchieveManager(); return _i; } }

	// levels by type, in rising value
	private static Dictionary<string, List<AchieveItem>> levels;

	// rows: <a type="11" lvl="1" val="10" name="..." prop_id="1" item_id="50110001"/>
	private static Dictionary<string, List<AchieveItem>> Levels {
		get {
			if (levels == null) {
				levels = new Dictionary<string, List<AchieveItem>>();
				XmlNode root = XMLFactory.ParseXML(Store.i.GetRes<string>(ACHIEVE_XML));
				foreach (XmlNode row in root.ChildNodes) {
					if (row.Attributes == null) continue;
					AchieveItem ai = new AchieveItem();
					foreach (XmlAttribute a in row.Attributes) {
						switch (a.Name) {
						case "type": ai.type = a.Value; break;
						case "lvl": ai.lvl = CommonUtils.ParseInt(a.Value); break;
						case "val": ai.val = CommonUtils.ParseInt(a.Value); break;
						case "name": ai.Name = a.Value; break;
						case "prop_id": ai.propId = a.Value; break;
						case "item_id": ai.itemId = a.Value; break;
						}
					}
					if (CommonUtils.IsEmpty(ai.type)) continue;
					if (!levels.ContainsKey(ai.type)) levels[ai.type] = new List<AchieveItem>();
					levels[ai.type].Add(ai);
				}
				foreach (List<AchieveItem> l in levels.Values) l.Sort((a, b) => a.val.CompareTo(b.val));
			}
			return levels;
		}
	}

	/// <summary>The table's level lvl of an achievement type, or null.</summary>
	public static AchieveItem GetItem(string type, int lvl) {
		List<AchieveItem> l;
		if (type == null || !Levels.TryGetValue(type, out l)) return null;
		foreach (AchieveItem ai in l) {
			if (ai.lvl == lvl) return ai;
		}
		return null;
	}

	/// <summary>Whether going from preVal to val reaches a new level of the achievement.</summary>
	public static bool ChkAchieveLvlUp(string id, int preVal, int val) {
		List<AchieveItem> l;
		if (id == null || !Levels.TryGetValue(id, out l)) return false;
		foreach (AchieveItem ai in l) {
			if (preVal < ai.val && ai.val <= val) return true;
		}
		return false;
	}

	/// <summary>Tells the server the achievement's new value; the reply brings any level reached.</summary>
	public static void SendUpdMsg(string type, int val) {
		JSONObject jo = new JSONObject();
		jo.Add("m", "a");
		jo.Add("cmd", "2");
		jo.Add("t", type);
		jo.Add("val", val);
		GameUtils.SendMsg(jo);
	}

	/// <summary>Asks for a user's achievement values (a visited user's, or the player's own).</summary>
	public static void SendGetMsg(string userId) {
		JSONObject jo = new JSONObject();
		jo.Add("m", "a");
		jo.Add("cmd", "1");
		jo.Add("u", userId);
		GameUtils.SendMsg(jo);
	}

	/// <summary>
	/// The achievement part of any reply of the player's own actions: "ad" lists values
	/// ({"t", "val"}), "aad" lists levels reached with their award item ({"t", "lvl", "i", "idx"}).
	/// </summary>
	public static void ParseSomeTypeAchieve(JSONObject jo) {
		if (jo == null) return;
		AchieveData data = DataFactory.GetData<AchieveData>(DataFactory.MyUserId);
		if (data.UserId == null) data.UserId = DataFactory.MyUserId;
		ParseVals(data, jo.GetRecd<ArrayList>("ad"));

		ArrayList awards = jo.GetRecd<ArrayList>("aad");
		if (awards == null) return;
		foreach (object o in awards) {
			Hashtable ht = o as Hashtable;
			if (ht == null) continue;
			string type = CommonUtils.GetVal<string>(ht, "t");
			int lvl = CommonUtils.GetVal<int>(ht, "lvl");
			string itemId = CommonUtils.GetVal<string>(ht, "i");
			string idx = CommonUtils.GetVal<string>(ht, "idx");
			AchieveItem ai = GetItem(type, lvl);
			if (ai == null) {
				ai = new AchieveItem();
				ai.type = type;
				ai.lvl = lvl;
				ai.Name = type;
				ai.propId = type;
			}
			if (CommonUtils.IsEmpty(itemId)) itemId = ai.itemId;
			if (!CommonUtils.IsEmpty(itemId) && !CommonUtils.IsEmpty(idx)) BagMgr.i.AddItem(itemId, idx);

			MsgAward award = new MsgAward();
			award.achieveItem = ai;
			award.itemId = itemId;
			award.itemIndex = idx;
			award.msgId = MSG_AWARD;
			data.AlertMsgAward(award);
		}
	}

	// values of a user's achievements into its AchieveData
	private static void ParseVals(AchieveData data, ArrayList vals) {
		if (data == null || vals == null) return;
		foreach (object o in vals) {
			Hashtable ht = o as Hashtable;
			if (ht == null) continue;
			data.UpdateValWhenReceiveData(CommonUtils.GetVal<string>(ht, "t"), CommonUtils.GetVal<int>(ht, "val"));
		}
	}

	/// <summary>
	/// Replies of "a": cmd "1" brings a user's values (the user's data is marked read), cmd "2"
	/// the player's new value and any level reached.
	/// </summary>
	public override void DoSuccess(JSONObject jo) {
		base.DoSuccess(jo);
		switch (jo.GetSend<string>("cmd")) {
		case "1":
			string userId = jo.GetSend<string>("u");
			AchieveData data = DataFactory.GetData<AchieveData>(userId);
			data.UserId = userId;
			ParseVals(data, jo.GetRecd<ArrayList>("ad"));
			data.Inited = true;
			break;
		case "2":
			ParseSomeTypeAchieve(jo);
			break;
		}
	}
}
