using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands the leadership to another member: the leader picks a member and confirms.
/// </summary>
public class FamilyAssignUI : FamilyPanel {
	private static FamilyAssignUI _i;
	public static FamilyAssignUI i { get { return _i; } }

	private RowList<FamilyPerson> members;
	// how many members the list was made from
	private int shownCnt = -1;

	void Awake() {
		_i = this;
		Label(transform, "txt_title", LocalLang.FAMILY_MEMLOOK);
		members = new RowList<FamilyPerson>(Child(transform, "list"), delegate(FamilyPerson p) { return p.t_name + "  Lv" + p.t_lv; });
		Button(transform, "btn_ok", LocalLang.OK, ClickOk);
		Button(transform, "btn_close", LocalLang.UITxtConst.BTNCLOSE, delegate(GameObject go) { Close(); });
	}

	void Start() {
		FreshUI();
	}

	/// <summary>Lists every member but the player; asks for the members while none are known.</summary>
	public override void FreshUI() {
		if (FamilyMembersMgr.i.fmembersDic[105].Count == 0) {
			GameUtils.SendMsg("familypeople", "4", "id", DataFactory.MyUserData.family_id);
		}
		shownCnt = FamilyMembersMgr.i.currentListDic[105].Count;
		List<FamilyPerson> list = new List<FamilyPerson>();
		foreach (FamilyPerson p in FamilyMembersMgr.i.currentListDic[105]) {
			if (p.t_userid != DataFactory.MyUserId) list.Add(p);
		}
		members.Show(list);
	}

	/// <summary>The members asked for in FreshUI come with a later reply: the list is made again then.</summary>
	void Update() {
		if (FamilyMembersMgr.i.currentListDic[105].Count != shownCnt) FreshUI();
	}

	private void ClickOk(GameObject go) {
		if (FamilyMgr.i.selfInfo == null || FamilyMgr.i.selfInfo.t_post != 100) {
			ShowTipDlg(LocalLang.FAMILY_NO_AUTHORY);
			return;
		}
		if (members.selected == null) {
			ShowTipDlg(LocalLang.FAMILY_CHOOSE_ONE);
			return;
		}
		TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, members.selected.t_name, LocalLang.OK, LocalLang.UITxtConst.BTNCANCEL, AssignCallback);
	}

	/// <summary>The reply (FamilyListAction, cmd 15) makes the chosen member leader.</summary>
	public void AssignCallback(object param) {
		GameUtils.SendMsg("familylist", "15", "id", FamilyMgr.i.self_familyInfo.f_id, "t_user_id", members.selected.t_userid);
	}

	void OnDestroy() {
		if (_i == this) _i = null;
	}
}
