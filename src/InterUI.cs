using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The panel of another user's pet (scene "InterUI"), opened by pressing the pet in its owner's
/// home: the relation of the player's pet with it, and its actions, each a request whose reply
/// (InterAction, GiftAction) updates the pets and the relation: interacting ("i" cmd 2), the
/// confession and proposal gifts (GiftUI types 2 and 3: "g" cmds 10 and 11), taking an offer back
/// ("g" cmd 9), asking for a baby ("i" cmd 100) and ending the relation ("i" cmd 4). Leaving the
/// room closes it.
/// </summary>
public class InterUI : GuiDlgUI {
	public static InterUI i;

	private const float ROW_H = 45f;
	private static readonly string[] ACTIONS = { LocalLang.InterUi.INTER, LocalLang.InterUi.GIFT_GB, LocalLang.InterUi.GIFT_QH,
		LocalLang.InterUi.CANCEL, LocalLang.InterUi.BABY, LocalLang.InterUi.REMOVE };

	private InterData inter;
	private GUIText txtInter;
	private readonly List<GUITexture> btns = new List<GUITexture>();
	private readonly List<GUIText> txts = new List<GUIText>();

	/// <summary>Opens the panel on a pet of the user visited, with the player's pet now.</summary>
	public static void Act(GameData gd) {
		GameData my = DataFactory.MyGameData;
		if (gd == null || my == null || Global.i.IsMyRoom || gd.UserId != DataFactory.VisitUserId) return;
		object[] vals = { InterMng.Instance.GetInterData(DataFactory.MyUserId, my.dogId, gd.UserId, gd.dogId) };
		if (i != null) {
			i.Init(vals);
			return;
		}
		LoadLevel(INTER_UI);
		pVals[INTER_UI] = vals;
	}

	/// <summary>Closes the panel.</summary>
	public static void UnactAll() {
		if (i != null) Destroy(i.gameObject);
		i = null;
	}

	protected override void Awake() {
		base.Awake();
		i = this;
	}

	public void Start() {
		BuildFrame(string.Empty);
		txtInter = GameUtils.GetGUITextOrgMat(transform, "txtInter", TextAnchor.MiddleCenter, Constants.CST_GAME_WIDTH / 2, Constants.CST_GAME_HEIGHT / 2 + 140f, string.Empty);
		Tool.DepthComp(9001f, txtInter);
		ShowRows(btns, txts, new List<string>(ACTIONS), "Act", Constants.CST_GAME_HEIGHT / 2 + 90f, ROW_H, 300f, TextAnchor.MiddleCenter);
		object[] vals;
		pVals.TryGetValue(INTER_UI, out vals);
		RemoveData(INTER_UI);
		Init(vals);
	}

	private void Init(object[] vals) {
		inter = (InterData)vals[0];
		GameData gd = DataFactory.GetData<GameData>(inter.tUserKey);
		txtTitle.text = gd.Name;
	}

	// the replies change the relation: it shows as it is now
	void Update() {
		if (inter == null) return;
		txtInter.text = DataFactory.GetData<GameData>(inter.userKey).Name + " & " + DataFactory.GetData<GameData>(inter.tUserKey).Name
			+ "  Lv" + inter.GetLvl() + "  " + inter.Val;
	}

	void OnDestroy() {
		if (i == this) i = null;
	}

	public override void MouseUp(GUIElement guiE, Vector3 posi) {
		if (guiE == btnClose) {
			UnactAll();
			return;
		}
		int row = RowOf(guiE, btns, txts);
		switch (row) {
		case 0:
			Send(ProtocolConstants.InterConst.MSG_VAL, ProtocolConstants.InterConst.CMD_UPD, ProtocolConstants.InterConst.T_USER_ID);
			break;
		case 1:
		case 2:
			// the gift screen takes the panel's place: a confession (type 2) or a proposal (type 3)
			GiftUI.OpenUI(row + 1, inter.targetUserId, DataFactory.GetData<UserData>(inter.targetUserId).NickName, inter);
			UnactAll();
			break;
		case 3:
			Send(ProtocolConstants.GiftData.MSG_VAL, ProtocolConstants.GiftData.CMD_CANCEL, ProtocolConstants.GiftData.USER_ID);
			break;
		case 4:
			Send(ProtocolConstants.InterConst.MSG_VAL, ProtocolConstants.InterConst.CMD_BABY_REQ, ProtocolConstants.InterConst.T_USER_ID);
			break;
		case 5:
			Send(ProtocolConstants.InterConst.MSG_VAL, ProtocolConstants.InterConst.CMD_REMOVE, ProtocolConstants.InterConst.T_USER_ID);
			break;
		}
	}

	// a request about the two pets: the other user under userKey, the pets under "di" and "tdi"
	private void Send(string msg, string cmd, string userKey) {
		GameUtils.SendMsg(msg, cmd, userKey, inter.targetUserId,
			ProtocolConstants.InterConst.DOG_ID, inter.dogId, ProtocolConstants.InterConst.T_DOG_ID, inter.tDogId);
	}
}
