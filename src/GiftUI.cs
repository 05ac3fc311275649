using UnityEngine;

/// <summary>
/// Sends a gift to a user: the gifts that can be sent, the player's money, and after a gift went
/// out a letter can follow it. Type 1 is a plain gift, 2 a confession gift, 3 a proposal gift.
/// </summary>
public class GiftUI : GuiListUI {
	public static GiftUI i;

	private int type;
	private string targetId;
	private string targetNick;
	private BagItem selected;
	private InterData inter;
	private GUIText txtMoney, txtInfo;
	private GUITexture btnSend, btnLetter;

	/// <summary>Loads the receiver's data first; the screen opens once it is there.</summary>
	public static void OpenUI(int type, string userId, string nickName) {
		OpenUI(type, userId, nickName, null);
	}
	/// <summary>A gift of a relation (types 2 and 3) goes with the relation's two pets.</summary>
	public static void OpenUI(int type, string userId, string nickName, InterData inter) {
		BeautyParkMgr.i.VisitData(userId, GiftManager.i.VisitCallback, new object[] { type, userId, nickName, inter });
	}

	/// <summary>Opens the screen with { type, user id, nick name[, relation] }: loads its scene or shows it again.</summary>
	public static void Show(object[] vals) {
		if (i == null) {
			LoadLevel(GIFT_UI);
			pVals[GIFT_UI] = vals;
			return;
		}
		i.Init(vals);
	}

	public void Awake() {
		transform.parent = Global.i.transform;
		i = this;
	}

	public void Start() {
		Build(string.Empty);
		txtMoney = GameUtils.GetGUITextOrgMat(transform, "txtMoney", TextAnchor.MiddleLeft, 200, 160, string.Empty);
		txtInfo = GameUtils.GetGUITextOrgMat(transform, "txtInfo", TextAnchor.MiddleCenter, 480, 300, string.Empty);
		btnSend = AddBtn("btnSend", 560, 140, LocalLang.UITxtConst.BTNOK);
		btnLetter = AddBtn("btnLetter", 450, 220, LocalLang.CommConst.GIFT_EMAIL_TITLE);
		Tool.DepthComp(9100f, txtMoney, txtInfo);
		object[] vals = pVals.ContainsKey(GIFT_UI) ? pVals[GIFT_UI] : null;
		RemoveData(GIFT_UI);
		if (vals != null) Init(vals);
	}

	private void Init(object[] vals) {
		type = (int)vals[0];
		targetId = (string)vals[1];
		targetNick = (string)vals[2];
		inter = vals.Length > 3 ? vals[3] as InterData : null;
		selected = null;
		page = 0;
		IsAct = true;
		txtTitle.text = targetNick;
		txtInfo.text = string.Empty;
		Tool.ActComp(false, btnLetter);
		FreshMoney();
		FreshList();
	}

	protected override int Count { get { return GiftManager.i.giftList.Count; } }

	protected override string RowText(int idx) {
		BagItem item = GiftManager.i.giftList[idx];
		StdItem std = ItemMgr.i[item.sId];
		string name = std != null ? std.name : item.sId;
		string money = item.giftIsCash ? LocalLang.CommConst.STR_BONE : LocalLang.CommConst.STR_MONEY;
		return (item == selected ? "> " : string.Empty) + name + "  " + item.giftPrice + " " + money;
	}

	protected override void ClickRow(int idx) {
		selected = GiftManager.i.giftList[idx];
		FreshList();
	}

	protected override void ClickBtn(GUITexture btn) {
		if (btn == btnSend) Send();
		else if (btn == btnLetter) {
			// the letter goes with the same receiver and gift (GiftAction, cmd 4)
			LeaveMsgUI.json = GameUtils.GetJSONObject(ProtocolConstants.GiftData.MSG_VAL, ProtocolConstants.GiftData.CMD_THKS,
				ProtocolConstants.GiftData.USER_ID, targetId, ProtocolConstants.GiftData.ITEM_ID, selected.sId);
			LeaveMsgUI.key = ProtocolConstants.GiftData.SEND_MSG;
			LeaveMsgUI.OpenUI();
		}
	}

	/// <summary>Checks level and money, then sends; the reply (GiftAction) shows the success.</summary>
	private void Send() {
		if (selected == null) return;
		UserData me = DataFactory.MyUserData;
		if (me.level < selected.giftLvl) {
			TipDlg.i.AlertMsg(string.Format(LocalLang.ConfirmUi.lvTip, selected.giftLvl, me.level));
			return;
		}
		if (selected.giftIsCash && me.rmbMoney < selected.giftPrice) {
			TipDlg.i.AlertMsg(LocalLang.LACK_OF_RMB);
			return;
		}
		if (!selected.giftIsCash && me.gameMoney < selected.giftPrice) {
			GameUtils.AlertMoney();
			return;
		}
		string cmd = type == 2 ? ProtocolConstants.GiftData.CMD_SEND_INTER_GB
			: type == 3 ? ProtocolConstants.GiftData.CMD_SEND_INTER_QH : ProtocolConstants.GiftData.CMD_SEND;
		JSONObject jo = GameUtils.GetJSONObject(ProtocolConstants.GiftData.MSG_VAL, cmd,
			ProtocolConstants.GiftData.USER_ID, targetId, ProtocolConstants.GiftData.ITEM_ID, selected.sId);
		if (inter != null) {
			jo.Add(ProtocolConstants.InterConst.DOG_ID, inter.dogId);
			jo.Add(ProtocolConstants.InterConst.T_DOG_ID, inter.tDogId);
		}
		GameUtils.SendMsg(jo);
	}

	/// <summary>The gift went out: says so, and offers the letter.</summary>
	public void ShowSendSuccessUI() {
		StdItem std = ItemMgr.i[selected.sId];
		txtInfo.text = (std != null ? std.name : selected.sId) + " -> " + targetNick;
		Tool.ActComp(true, btnLetter);
	}

	/// <summary>The letter went out.</summary>
	public void ShowSendMsgSuccessUI() {
		txtInfo.text = LocalLang.CommConst.GIFT_EMAIL_TITLE + " -> " + targetNick;
		Tool.ActComp(false, btnLetter);
	}

	public void FreshMoney() {
		txtMoney.text = LocalLang.CommConst.STR_MONEY + " " + DataFactory.MyUserData.gameMoney
			+ "  " + LocalLang.CommConst.STR_BONE + " " + DataFactory.MyUserData.rmbMoney;
	}

	public void OnDestroy() {
		if (i == this) i = null;
	}
}
