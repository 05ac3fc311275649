using System.Collections;
using UnityEngine;

/// <summary>
/// The holiday sign-in event ("childrenregister"): keeps the claimed sign-in rewards and the candy
/// the player holds, which the Christmas tree's shake spends.
/// </summary>
public class ChildrenActivityMgr {
	private static ChildrenActivityMgr _i;
	public static ChildrenActivityMgr i {
		get {
			if (_i == null) _i = new ChildrenActivityMgr();
			return _i;
		}
	}

	/// <summary>Candy held (果冻数量); the Christmas tree can be shaken while some is left.</summary>
	public int christCandyNum;

	private ChildrenActivityData registerData = new ChildrenActivityData();

	/// <summary>
	/// Takes the event data of a reply: the candy count from "children_register_data" (or its
	/// "data_json") and the list of claimed sign-in rewards.
	/// </summary>
	public void ParseRegisterRefrashData(JSONObject json) {
		if (json == null) return;
		Hashtable data = json.RecdHasKey(ProtocolConstants.ChildrenRegisterMsg.DATA)
			? json.GetRecd<object>(ProtocolConstants.ChildrenRegisterMsg.DATA) as Hashtable : null;
		if (data != null) {
			Hashtable inner = data.GetVal<object>(ProtocolConstants.ChildrenRegisterMsg.DATA_JSON) as Hashtable;
			if (inner != null) data = inner;
			if (data.ContainsKey(ProtocolConstants.ChildrenRegisterMsg.CANDY_NUM))
				christCandyNum = data.GetVal<int>(ProtocolConstants.ChildrenRegisterMsg.CANDY_NUM);
		}
		else if (json.RecdHasKey(ProtocolConstants.ChildrenRegisterMsg.CANDY_NUM)) {
			christCandyNum = json.GetRecd<int>(ProtocolConstants.ChildrenRegisterMsg.CANDY_NUM);
		}

		if (json.HasField("list")) {
			registerData.Dispose();
			registerData.SetRegisterList(json);
		}
	}
}
