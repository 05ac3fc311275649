using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps the rankings ("phb"): the entries of each ranking type page by page, the player's own
/// entry of each, and the beauty salon ranking (type 16). Handles the "phb" replies and refreshes
/// the ranking screen (CPhbUI).
/// </summary>
public class CPhbDataMgr : AbstractBaseAction {
	private static CPhbDataMgr _i;
	public static CPhbDataMgr i { get { if (_i == null) _i = new CPhbDataMgr(); return _i; } }

	private CPhbDataMgr() { }

	private Dictionary<int, List<PhbItem>> phbLists = new Dictionary<int, List<PhbItem>>();
	/// <summary>The player's own entry of each standard type, null outside the ranking.</summary>
	public PhbItem[] arrmyPhbItem = new PhbItem[ProtocolConstants.PhbConst.TYPE_MAX];

	private List<BeautyPHBItem> beautyList = new List<BeautyPHBItem>();
	/// <summary>The player's own beauty salon entry, null when not ranked.</summary>
	public BeautyPHBItem m_pBeautyItem;

	/// <summary>The loaded entries of a standard ranking type, null before any came.</summary>
	public List<PhbItem> this[int type] {
		get {
			List<PhbItem> list;
			return phbLists.TryGetValue(type, out list) ? list : null;
		}
	}

	public List<BeautyPHBItem> getBeautyList() {
		return beautyList;
	}

	/// <summary>The ranking of the beauty park's own contest, kept by BeautyParkMgr.</summary>
	public List<BeautyPHBItem> GetBeautyParkList() {
		return BeautyParkMgr.i.GetBeautyParkList();
	}

	/// <summary>Asks for one page (10 entries) of a standard ranking type.</summary>
	public void ReqPhbData(int type, string page) {
		GameUtils.SendMsg(ProtocolConstants.PhbConst.MSG_VAL, ProtocolConstants.PhbConst.CMD_GET_PHB,
			"t", type, ProtocolConstants.PhbConst.CMD_AKS_PAGE_INDEX, page);
	}

	public void RequestBeautyPHBData(string page) {
		ReqPhbData(ProtocolConstants.PhbConst.TYPE_GET_BTY, page);
	}

	/// <summary>Opens the ranking screen on a type at once and asks for its first page afresh.</summary>
	public void OpenPhbUI(int type) {
		ReqPhbData(type, "0");
		CPhbUI.Open(type, 0);
	}

	public void OpenBeautyPHBUI() {
		RequestBeautyPHBData("0");
		CPhbUI.OpenBeautyPHB(0);
	}

	public override void DoSuccess(JSONObject json) {
		base.DoSuccess(json);
		if (json.GetSend<string>("cmd") != ProtocolConstants.PhbConst.CMD_GET_PHB) return;
		int type = json.GetSend<int>("t");
		bool first = CommonUtils.ParseInt(json.GetSend<string>(ProtocolConstants.PhbConst.CMD_AKS_PAGE_INDEX)) == 0;
		ArrayList list = json.GetRecd<ArrayList>(ProtocolConstants.PhbConst.DATA) ?? new ArrayList();
		Hashtable my = json.GetRecd<Hashtable>(ProtocolConstants.PhbConst.MY_PHB);

		if (type == ProtocolConstants.PhbConst.TYPE_GET_BTY) {
			if (first) beautyList.Clear();
			foreach (Hashtable t in list) beautyList.Add(ParseBeauty(t));
			m_pBeautyItem = my == null ? null : ParseBeauty(my);
		} else {
			if (type < 0 || type >= arrmyPhbItem.Length) return;
			if (first || !phbLists.ContainsKey(type)) phbLists[type] = new List<PhbItem>();
			foreach (Hashtable t in list) phbLists[type].Add(ParsePhb(t));
			arrmyPhbItem[type] = my == null ? null : ParsePhb(my);
		}
		FreshUI(type, first);
	}

	/// <summary>An open screen on that type is shown again: from the top for a first page, in place for a further one.</summary>
	private void FreshUI(int type, bool first) {
		if (!CPhbUI.IsOpen) return;
		bool beauty = type == ProtocolConstants.PhbConst.TYPE_GET_BTY;
		if (!beauty && type != CPhbUI.nCurDataType) return;
		if (!first) CPhbUI.i.FreshNews(0);
		else if (beauty) CPhbUI.OpenBeautyPHB(0);
		else CPhbUI.Open(type, 0);
		CPhbUI.i.FreshMyPHB();
	}

	private static PhbItem ParsePhb(Hashtable t) {
		PhbItem item = new PhbItem();
		item.userId = t.GetVal<string>(ProtocolConstants.PhbConst.USER_ID);
		item.platNum = t.GetVal<string>(ProtocolConstants.PhbConst.PLAT_NUM);
		item.nUserOrderIndex = t.GetVal<int>(ProtocolConstants.PhbConst.USER_ORDER);
		// names travel Base64 encoded
		item.userNickname = CommonUtils.Base64Decode(t.GetVal<string>(ProtocolConstants.PhbConst.USER_NICKNAME));
		item.nUserCurValue = t.GetVal<int>(ProtocolConstants.PhbConst.USER_VALUE);
		item.id = t.GetVal<string>(ProtocolConstants.PhbConst.ID);
		item.fname = CommonUtils.Base64Decode(t.GetVal<string>(ProtocolConstants.PhbConst.FNAME));
		item.type = t.GetVal<int>("type");
		return item;
	}

	private static BeautyPHBItem ParseBeauty(Hashtable t) {
		BeautyPHBItem item = new BeautyPHBItem();
		item.m_strUserID = t.GetVal<string>(ProtocolConstants.PhbConst.USER_ID);
		item.m_nUserOrder = t.GetVal<int>(ProtocolConstants.PhbConst.USER_ORDER);
		item.m_strUserNickName = CommonUtils.Base64Decode(t.GetVal<string>(ProtocolConstants.PhbConst.USER_NICKNAME));
		item.m_nTicketCount = t.GetVal<int>(ProtocolConstants.PhbConst.USER_VALUE);
		item.m_nApplyID = t.GetVal<int>(ProtocolConstants.PhbConst.ID);
		return item;
	}
}
