using System;
using UnityEngine;

/// <summary>
/// The family management menu over the main page: family info, posts, upgrades, handing over the
/// leadership and dismissing the family. The post, upgrade and hand-over panels hang beside it.
/// </summary>
public class FamilyMgrUI : FamilyPanel {
	private static FamilyMgrUI _i;
	public static FamilyMgrUI i { get { return _i; } }

	/// <summary>When the post list was last asked for; the member screens share it.</summary>
	public static DateTime preGuildFreshTime = DateTime.MinValue;

	public Transform t_FPostMgrUI;
	public Transform t_FUpgradeUI;
	public Transform t_FamilyAssignUI;

	private UILabel txt_title;

	public static void OpenUI() {
		if (!i.isAct) {
			i.SetAwake(true);
		}
	}

	void Awake() {
		_i = this;
		// the sub-panels sit beside this menu, hidden until opened
		Transform dad = transform.parent != null ? transform.parent : transform;
		t_FPostMgrUI = Panel<FPostMgrUI>(t_FPostMgrUI, dad, "FPostMgrUI");
		t_FUpgradeUI = Panel<FUpgradeUI>(t_FUpgradeUI, dad, "FUpgradeUI");
		t_FamilyAssignUI = Panel<FamilyAssignUI>(t_FamilyAssignUI, dad, "FamilyAssignUI");

		txt_title = Label(transform, "txt_title", LocalLang.FAMILY_MGR);
		Button(transform, "btn_info", LocalLang.FAMILY_MGR, ClickInfo);
		Button(transform, "btn_post", string.Empty, ClickPost);
		Button(transform, "btn_upgrade", string.Empty, ClickUpgrade);
		Button(transform, "btn_assign", string.Empty, ClickAssign);
		Button(transform, "btn_dismiss", string.Empty, ClickDismiss);
		Button(transform, "btn_close", LocalLang.UITxtConst.BTNCLOSE, delegate(GameObject go) { SetAwake(false); });
	}

	/// <summary>The panel's transform with its component, made hidden where the scene lacks it.</summary>
	private Transform Panel<T>(Transform t, Transform dad, string name) where T : FamilyPanel {
		if (t == null) t = Child(dad, name);
		// a panel inside the menu would hide with it
		else if (t.parent == transform) t.parent = dad;
		if (t.GetComponent<T>() == null) {
			t.gameObject.SetActive(false);
			t.gameObject.AddComponent<T>();
		}
		return t;
	}

	void Start() {
		FreshUI();
	}

	public override void FreshUI() {
		if (FamilyMgr.i.self_familyInfo != null) {
			txt_title.text = LocalLang.FAMILY_MGR + " " + FamilyMgr.i.self_familyInfo.f_name;
		}
	}

	/// <summary>Opens a sub-panel: its first showing wakes it, later ones refresh it.</summary>
	private void OpenSub(FamilyPanel panel, Transform t) {
		SetAwake(false);
		if (panel == null) NGUITools.SetActive(t.gameObject, true);
		else panel.SetAwake(true);
	}

	private void ClickInfo(GameObject go) {
		// the info screen comes back here through its own Close
		SetAwake(false);
		FMainPageUI.i.SetAwake(false);
		if (FInfoMgrUI.i == null) NGUITools.SetActive(FMainPageUI.i.tfFInfoMgrUI.gameObject, true);
		else FInfoMgrUI.OpenUI();
	}

	private void ClickPost(GameObject go) {
		OpenSub(FPostMgrUI.i, t_FPostMgrUI);
	}

	private void ClickUpgrade(GameObject go) {
		OpenSub(FUpgradeUI.i, t_FUpgradeUI);
	}

	private void ClickAssign(GameObject go) {
		OpenSub(FamilyAssignUI.i, t_FamilyAssignUI);
	}

	/// <summary>Only the leader (post 100) may dismiss, and only after confirming.</summary>
	private void ClickDismiss(GameObject go) {
		if (FamilyMgr.i.selfInfo == null || FamilyMgr.i.selfInfo.t_post != 100) {
			ShowTipDlg(LocalLang.FAMILY_NO_AUTHORY);
			return;
		}
		TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_LEAVE, LocalLang.OK, LocalLang.UITxtConst.BTNCANCEL, DismissCallback);
	}

	public void DismissCallback(object param) {
		GameUtils.SendMsg("familylist", "3", "id", FamilyMgr.i.self_familyInfo.f_id);
	}

	void OnDestroy() {
		if (_i == this) _i = null;
	}
}
