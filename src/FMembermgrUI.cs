using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Member management: the members (105) with firing, promoting and demoting, and the applicants
/// (106) with agreeing and refusing. Each action needs its bit in the player's post mask; the lists
/// are changed at once and the request goes out.
/// </summary>
public class FMembermgrUI : FamilyPanel {
	private static FMembermgrUI _i;
	public static FMembermgrUI i { get { return _i; } }

	// 105 members, 106 applicants
	private int tab = 105;
	private RowList<FamilyPerson> persons;
	private GameObject[] memberBtns, applyBtns;

	public static void OpenUI() {
		if (!i.isAct) {
			i.SetAwake(true);
		}
	}

	void Awake() {
		_i = this;
		Label(transform, "txt_title", LocalLang.FAMILY_MEMBER_MGR);
		Button(transform, "tab_member", LocalLang.FAMILY_MEMLOOK, delegate(GameObject go) { SwitchTab(105); });
		Button(transform, "tab_apply", LocalLang.FAMILY_JOININ, delegate(GameObject go) { SwitchTab(106); });
		persons = new RowList<FamilyPerson>(Child(transform, "list"), RowText);
		memberBtns = new GameObject[] {
			Button(transform, "btn_fire", string.Empty, ClickFire),
			Button(transform, "btn_up", "+", delegate(GameObject go) { ChangePost(-1); }),
			Button(transform, "btn_down", "-", delegate(GameObject go) { ChangePost(1); }),
		};
		applyBtns = new GameObject[] {
			Button(transform, "btn_agree", LocalLang.OK, ClickAgree),
			Button(transform, "btn_refuse", LocalLang.UITxtConst.BTNCANCEL, ClickRefuse),
		};
		Button(transform, "btn_close", LocalLang.UITxtConst.BTNCLOSE, delegate(GameObject go) { Close(); });
	}

	void Start() {
		FreshUI();
	}

	private static string RowText(FamilyPerson p) {
		FamilyPostAuthory post;
		string postName = FamilyPostMgr.i.postAuthoryDic.TryGetValue(p.t_post, out post) ? post.postName : p.t_post.ToString();
		return p.t_name + "  Lv" + p.t_lv + "  " + postName + "  " + p.t_juanxian;
	}

	public override void FreshUI() {
		foreach (GameObject go in memberBtns) NGUITools.SetActive(go, tab == 105);
		foreach (GameObject go in applyBtns) NGUITools.SetActive(go, tab == 106);
		persons.Show(FamilyMembersMgr.i.currentListDic[tab]);
	}

	/// <summary>The applicants are asked for each time their tab is chosen.</summary>
	private void SwitchTab(int type) {
		tab = type;
		if (tab == 106) {
			GameUtils.SendMsg("familypeople", "7", "id", DataFactory.MyUserData.family_id);
		}
		FreshUI();
	}

	/// <summary>The chosen person when the player's post holds the bit, else null after a prompt.</summary>
	private FamilyPerson Chosen(EnumFamilyAuthory need) {
		FamilyPostAuthory post;
		if (FamilyMgr.i.selfInfo == null
			|| !FamilyPostMgr.i.postAuthoryDic.TryGetValue(FamilyMgr.i.selfInfo.t_post, out post)
			|| (post.authory & (int)need) == 0) {
			ShowTipDlg(LocalLang.FAMILY_NO_AUTHORY);
			return null;
		}
		if (persons.selected == null) {
			ShowTipDlg(LocalLang.FAMILY_CHOOSE_ONE);
			return null;
		}
		return persons.selected;
	}

	private void ClickAgree(GameObject go) {
		FamilyPerson p = Chosen(EnumFamilyAuthory.CAN_ADD);
		if (p == null) return;
		GameUtils.SendMsg("familypeople", "5", "id", DataFactory.MyUserData.family_id, "t_user_id", p.t_userid);
		FamilyMembersMgr.i.Remove(106, p.t_userid);
		p.t_post = 105;
		FamilyMembersMgr.i.Put(105, p);
		if (FamilyMgr.i.self_familyInfo != null) FamilyMgr.i.self_familyInfo.f_num++;
		FreshUI();
	}

	private void ClickRefuse(GameObject go) {
		FamilyPerson p = Chosen(EnumFamilyAuthory.CAN_ADD);
		if (p == null) return;
		GameUtils.SendMsg("familypeople", "9", "id", DataFactory.MyUserData.family_id, "t_user_id", p.t_userid);
		FamilyMembersMgr.i.Remove(106, p.t_userid);
		FreshUI();
	}

	/// <summary>Neither the player nor the leader can be fired.</summary>
	private void ClickFire(GameObject go) {
		FamilyPerson p = Chosen(EnumFamilyAuthory.CAN_DEL);
		if (p == null) return;
		if (p.t_userid == DataFactory.MyUserId || p.t_post == 100) {
			ShowTipDlg(LocalLang.FAMILY_NO_AUTHORY);
			return;
		}
		GameUtils.SendMsg("familypeople", "6", "id", DataFactory.MyUserData.family_id, "t_user_id", p.t_userid);
		FamilyMembersMgr.i.Remove(105, p.t_userid);
		if (FamilyMgr.i.self_familyInfo != null) FamilyMgr.i.self_familyInfo.f_num--;
		FreshUI();
	}

	/// <summary>Moves a member one post up (-1) or down (+1) between 101 and 105; the leader stays.</summary>
	private void ChangePost(int step) {
		FamilyPerson p = Chosen(EnumFamilyAuthory.CAN_PROMOTE);
		if (p == null) return;
		int post = p.t_post + step;
		if (p.t_post == 100 || p.t_userid == DataFactory.MyUserId || post < 101 || post > 105) return;
		p.t_post = post;
		GameUtils.SendMsg("familypeople", "8", "id", DataFactory.MyUserData.family_id, "t_user_id", p.t_userid, "post", post);
		persons.Fresh();
	}

	void OnDestroy() {
		if (_i == this) _i = null;
	}
}
