using UnityEngine;

/// <summary>
/// Raises the family level, the storage level or the shop level, paid from the family funds.
/// </summary>
public class FUpgradeUI : FamilyPanel {
	private static FUpgradeUI _i;
	public static FUpgradeUI i { get { return _i; } }

	// request cmd of each kind: family 9, storage 10, shop 11
	private static readonly string[] cmds = { "9", "10", "11" };
	private readonly UILabel[] txtLv = new UILabel[3];
	private UILabel txtMoney;
	private int kind;

	void Awake() {
		_i = this;
		string[] names = { LocalLang.FAMILY_My, LocalLang.FAMILY_STORAGE, LocalLang.FAMILY_SHOP };
		for (int k = FUpgradeMgr.KIND_FAMILY; k <= FUpgradeMgr.KIND_SHOP; k++) {
			int kd = k;
			Transform row = Child(transform, "kind" + k);
			Label(row, "txt_name", names[k]);
			txtLv[k] = Label(row, "txt_lv", string.Empty);
			Button(row, "btn_up", LocalLang.OK, delegate(GameObject go) { ClickUp(kd); });
		}
		txtMoney = Label(transform, "txt_money", string.Empty);
		Button(transform, "btn_close", LocalLang.UITxtConst.BTNCLOSE, delegate(GameObject go) { Close(); });
	}

	void Start() {
		FreshUI();
	}

	public override void FreshUI() {
		for (int k = FUpgradeMgr.KIND_FAMILY; k <= FUpgradeMgr.KIND_SHOP; k++) {
			txtLv[k].text = "Lv" + FUpgradeMgr.i.GetLv(k);
		}
		FamilyInfo info = FamilyMgr.i.self_familyInfo;
		txtMoney.text = info == null ? string.Empty : info.f_money.ToString();
	}

	private void ClickUp(int kind) {
		FamilyInfo info = FamilyMgr.i.self_familyInfo;
		if (info == null || FamilyMgr.i.selfInfo == null) return;
		if ((FamilyPostMgr.i.postAuthoryDic[FamilyMgr.i.selfInfo.t_post].authory & (int)EnumFamilyAuthory.CAN_UPGRADE) == 0) {
			ShowTipDlg(LocalLang.FAMILY_NO_AUTHORY);
			return;
		}
		// the server refuses a top level or funds short of the cost (FAMILY_UPLVL_FAILED)
		this.kind = kind;
		TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, txtLv[kind].text, LocalLang.OK, LocalLang.UITxtConst.BTNCANCEL, UpCallback);
	}

	/// <summary>The reply (FamilyListAction) raises the level and sets the funds left.</summary>
	public void UpCallback(object param) {
		GameUtils.SendMsg("familylist", cmds[kind], "id", FamilyMgr.i.self_familyInfo.f_id);
	}

	void OnDestroy() {
		if (_i == this) _i = null;
	}
}
