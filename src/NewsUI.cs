using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The news screen, by tab: the player's notices (0 and the other kinds), the note box of the
/// room's owner (EmailType.leaveMsg), the pets' relations (5) with the offers to accept, and the
/// city notices (6). Notes and city notices can be written from it.
/// </summary>
public class NewsUI : GuiListUI {
	public const int TAB_INTER = 5;

	public static NewsUI i;

	private int tab;
	private List<InterData> inters = new List<InterData>();
	private InterData accepting;
	private GUITexture btnWrite;
	private Dictionary<GUITexture, int> tabBtns = new Dictionary<GUITexture, int>();

	public static void OpenUI() {
		OpenUI(0);
	}

	/// <summary>Opens on a tab; a tab never asked for is asked for.</summary>
	public static void OpenUI(int tab) {
		if (tab != TAB_INTER && !NoticeMgr.i.IsAsked(tab)) NoticeMgr.i.Req(tab);
		if (i == null) {
			LoadLevel(NEWS_UI);
			pVals[NEWS_UI] = new object[] { tab };
			return;
		}
		i.SetTab(tab);
	}

	/// <summary>Asks for what a tab lists (the relations for tab 5).</summary>
	public static void ReqNoticeMsg(int tab) {
		if (tab == TAB_INTER) InterMng.Instance.SendMsg(ProtocolConstants.InterConst.CMD_GET_ALL);
		else NoticeMgr.i.Req(tab);
	}

	/// <summary>Redraws the list if the screen shows that tab.</summary>
	public static void FreshNewUI(int tab) {
		if (i == null || !i.IsAct || i.tab != tab) return;
		i.FreshList();
	}

	public void Awake() {
		transform.parent = Global.i.transform;
		i = this;
	}

	public void Start() {
		Build(string.Empty);
		tabBtns[AddBtn("tabNews", 200, 540, LocalLang.TipsConst.TIPS_MSGS)] = 0;
		tabBtns[AddBtn("tabMail", 300, 540, LocalLang.CommConst.GIFT_EMAIL_TITLE)] = EmailType.leaveMsg;
		tabBtns[AddBtn("tabInter", 400, 540, LocalLang.TipsConst.TIPS_INTER_MSG)] = TAB_INTER;
		tabBtns[AddBtn("tabCity", 500, 540, LocalLang.TipsConst.TIPS_CITY_MSG)] = NoticeMgr.TAB_CITY;
		btnWrite = AddBtn("btnWrite", 560, 140, LocalLang.PUBLISH);
		object[] vals = pVals.ContainsKey(NEWS_UI) ? pVals[NEWS_UI] : null;
		RemoveData(NEWS_UI);
		SetTab(vals != null ? (int)vals[0] : 0);
	}

	private void SetTab(int tab) {
		this.tab = tab;
		page = 0;
		IsAct = true;
		foreach (KeyValuePair<GUITexture, int> kv in tabBtns) {
			if (kv.Value == tab) txtTitle.text = kv.Key.GetComponentInChildren<GUIText>().text;
		}
		Tool.ActComp(CanWrite, btnWrite);
		FreshList();
	}

	/// <summary>A note goes into another user's box where their home allows it; city notices anywhere.</summary>
	private bool CanWrite {
		get {
			if (tab == NoticeMgr.TAB_CITY) return true;
			return tab == EmailType.leaveMsg && !Global.i.IsMyRoom && House.i.IsCanLeaveMsgAndGiftInOtherHome();
		}
	}

	protected override int Count {
		get {
			if (tab != TAB_INTER) return NoticeMgr.i[tab].Count;
			inters = InterMng.Instance.GetMyInters();
			return inters.Count;
		}
	}

	protected override string RowText(int idx) {
		if (tab == TAB_INTER) {
			InterData inter = inters[idx];
			string offer = IsOfferToMe(inter) ? "  (" + LocalLang.OK + "?)" : string.Empty;
			return inter.tUserName + "  Lv" + inter.GetLvl() + "  " + inter.Val + offer;
		}
		Hashtable t = NoticeMgr.i[tab][idx] as Hashtable;
		if (t == null) return string.Empty;
		if (tab == EmailType.leaveMsg) {
			return CommonUtils.Base64Decode(t.GetVal<string>(ProtocolConstants.EmailConst.T_USER_NAME)) + ": "
				+ CommonUtils.Base64Decode(t.GetVal<string>(ProtocolConstants.EmailConst.EMAIL_MSG));
		}
		return CommonUtils.Base64Decode(t.GetVal<string>(ProtocolConstants.NoticeUserConst.USER_NAME)) + ": "
			+ CommonUtils.Base64Decode(t.GetVal<string>(ProtocolConstants.NoticeUserConst.NOTICE_MSG));
	}

	/// <summary>The other side asked for a confession or a proposal, which the player may accept.</summary>
	private static bool IsOfferToMe(InterData inter) {
		return inter.opt == ProtocolConstants.InterConst.OPT_REQ_GB_T || inter.opt == ProtocolConstants.InterConst.OPT_REQ_QH_T;
	}

	/// <summary>A relation with an offer asks to accept it; a note in the player's box is answered.</summary>
	protected override void ClickRow(int idx) {
		if (tab == TAB_INTER) {
			if (!IsOfferToMe(inters[idx])) return;
			accepting = inters[idx];
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, accepting.tUserName, LocalLang.OK, LocalLang.UITxtConst.BTNCANCEL, AcceptCallback);
			return;
		}
		Hashtable t = NoticeMgr.i[tab][idx] as Hashtable;
		if (tab != EmailType.leaveMsg || !Global.i.IsMyRoom || t == null) return;
		Write(t.GetVal<string>(ProtocolConstants.EmailConst.T_USER_ID));
	}

	/// <summary>The reply (GiftAction, cmd 6) sets the relation's new state.</summary>
	public void AcceptCallback(object param) {
		GameUtils.SendMsg(ProtocolConstants.GiftData.MSG_VAL, ProtocolConstants.GiftData.CMD_ACCEPT,
			ProtocolConstants.GiftData.USER_ID, accepting.targetUserId,
			ProtocolConstants.InterConst.DOG_ID, accepting.dogId, ProtocolConstants.InterConst.T_DOG_ID, accepting.tDogId);
	}

	protected override void ClickBtn(GUITexture btn) {
		if (btn == btnWrite) {
			if (tab == NoticeMgr.TAB_CITY) {
				LeaveMsgUI.json = GameUtils.GetJSONObject(ProtocolConstants.NoticeUserConst.MSG_VAL, ProtocolConstants.NoticeUserConst.CMD_SEND_CITY);
				LeaveMsgUI.key = ProtocolConstants.NoticeUserConst.NOTICE_MSG;
				LeaveMsgUI.OpenUI();
			} else Write(DataFactory.VisitUserId);
			return;
		}
		int to;
		if (!tabBtns.TryGetValue(btn, out to)) return;
		if (to != TAB_INTER && !NoticeMgr.i.IsAsked(to)) NoticeMgr.i.Req(to);
		SetTab(to);
	}

	/// <summary>A note for a user's box (the reply, "em" cmd 2, shows the box again).</summary>
	private static void Write(string userId) {
		LeaveMsgUI.json = GameUtils.GetJSONObject(ProtocolConstants.EmailConst.MSG_VAL, ProtocolConstants.EmailConst.CMD_ADD,
			ProtocolConstants.EmailConst.T_USER_ID, userId);
		LeaveMsgUI.key = ProtocolConstants.EmailConst.EMAIL_MSG;
		LeaveMsgUI.OpenUI();
	}

	public void OnDestroy() {
		if (i == this) i = null;
	}
}
