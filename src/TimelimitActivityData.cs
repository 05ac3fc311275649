using System.Collections.Generic;

/// <summary>
/// One entry of a limited-time event, from the event table (xml/cfg_timelimit_activity): a reward
/// row of the recharge, sign-in or online list, a paid offer or an exchange. val is the entry's
/// threshold (bones recharged, days signed in, minutes online) or its price.
/// </summary>
public class TimelimitActivityData
{
	public int id;			// unique over all entries; the server names claimed entries by it
	public int type;		// 1 recharge, 2 online, 4 VIP offer, 5 sign-in, 6 exchange
	public int subId;		// order inside its type
	public int val;

	// rewards, paired by index; type 2 items are flowers, shown from the event window's textures
	public List<string> itemIdList = new List<string>();
	public List<int> itemNumList = new List<int>();
	public List<int> itemTpyeList = new List<int>();
	public string itemId = string.Empty;	// the first reward
	public int itemNum;

	public int boneNum;		// bones given
	public int goldNum;		// coins given
	public int actPoint;	// event points given
	public int payPoint;	// recharge points needed to buy

	// what an exchange takes, paired by index; type 2 are flowers
	public List<string> needItemList = new List<string>();
	public List<int> needItemNumList = new List<int>();
	public List<int> needItemTpyeList = new List<int>();

	/// <summary>
	/// Reads "id_num_type,id_num_type" (type optional, 1 by default) into the three lists.
	/// </summary>
	public static void ParseItems(string text, List<string> ids, List<int> nums, List<int> types)
	{
		ids.Clear();
		nums.Clear();
		types.Clear();
		if (CommonUtils.IsEmpty(text)) return;
		foreach (string part in text.Split(','))
		{
			string[] f = part.Trim().Split('_');
			if (f.Length < 2 || CommonUtils.IsEmpty(f[0])) continue;
			ids.Add(f[0]);
			nums.Add(CommonUtils.ParseInt(f[1]));
			types.Add(f.Length > 2 ? CommonUtils.ParseInt(f[2]) : 1);
		}
	}
}
