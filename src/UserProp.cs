using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A user's settings and running extras from the server's user properties ("upda"): the care
/// machine, colour leaves, the friend-message switch, the one-time purchases.
/// </summary>
public class UserProp {

	/// <summary>Friends must leave a message when visiting (0 no, 1 yes).</summary>
	public int mustFriendLeaveMsg;
	/// <summary>The time-limited gift pack was bought (1).</summary>
	public int buyActivityGift;
	/// <summary>Colour leaves.</summary>
	public int m_nLeaf;

	/// <summary>Seconds the care machine still runs, its energy and its care kind.</summary>
	public float m_fLeftTime;
	public int m_nCareMachineEnergy;
	public string m_strCareType = string.Empty;

	/// <summary>Family-shop items bought (each can be bought once).</summary>
	private HashSet<string> buyed = new HashSet<string>();

	public bool IsBuyed(string itemId) {
		return itemId != null && buyed.Contains(itemId);
	}

	public void SetBuyed(string itemId) {
		if (itemId != null) buyed.Add(itemId);
	}

	/// <summary>Reads the fields the table holds; the others keep their values.</summary>
	public void Parse(Hashtable upda) {
		if (upda == null) return;
		if (upda.ContainsKey("mfrdlmsg")) mustFriendLeaveMsg = upda.GetVal<int>("mfrdlmsg");
		if (upda.ContainsKey("pay_libao")) buyActivityGift = upda.GetVal<int>("pay_libao");
		if (upda.ContainsKey("cl")) m_nLeaf = upda.GetVal<int>("cl");
		if (upda.ContainsKey("hcm")) m_fLeftTime = upda.GetVal<float>("hcm");
		if (upda.ContainsKey("cme")) m_nCareMachineEnergy = upda.GetVal<int>("cme");
		if (upda.ContainsKey("c_t")) m_strCareType = upda.GetVal<string>("c_t") ?? string.Empty;
		if (upda.ContainsKey(ProtocolConstants.UserPropAttr.FAMILY_BUY)) {
			// The bought family-shop items: ids joined by ',' (or '_').
			buyed.Clear();
			string ids = upda.GetVal<string>(ProtocolConstants.UserPropAttr.FAMILY_BUY);
			if (!CommonUtils.IsEmpty(ids)) {
				foreach (string id in ids.Split(',', '_', '|')) {
					if (id.Trim().Length > 0) buyed.Add(id.Trim());
				}
			}
		}
	}

} // UserProp
