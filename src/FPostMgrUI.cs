using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The posts of the family (101 to 105) on the left, renamed through their rows (FPLItemEvent),
/// and on the right the permissions of the chosen post as checkboxes (FPRItemEvent). Only the
/// leader changes them; saving sends every post.
/// </summary>
public class FPostMgrUI : FamilyPanel {
	private static FPostMgrUI _i;
	public static FPostMgrUI i { get { return _i; } }

	/// <summary>The chosen post row.</summary>
	[HideInInspector]
	public GameObject selectedObj;

	private Transform t_posts, t_authorys;
	// each permission bit and its name, from Resources/Family/authory
	private List<FamilyAuthory> authorys = new List<FamilyAuthory>();

	void Awake() {
		_i = this;
		Label(transform, "txt_title", LocalLang.FAMILY_MGR);
		t_posts = Child(transform, "posts");
		t_authorys = Child(transform, "authorys");
		Button(transform, "btn_save", LocalLang.OK, ClickSave);
		Button(transform, "btn_close", LocalLang.UITxtConst.BTNCLOSE, delegate(GameObject go) { Close(); });

		TextAsset ta = Resources.Load("Family/authory", typeof(TextAsset)) as TextAsset;
		if (ta == null) return;
		foreach (string line in ta.text.Split('\n')) {
			string[] kv = line.Trim().Split('|');
			if (kv.Length < 2) continue;
			FamilyAuthory a = new FamilyAuthory();
			a.id = CommonUtils.ParseInt(kv[0]);
			a.name = kv[1];
			authorys.Add(a);
		}
	}

	void Start() {
		FreshUI();
	}

	private static bool CanEdit { get { return FamilyMgr.i.selfInfo != null && FamilyMgr.i.selfInfo.t_post == 100; } }

	/// <summary>Lists the posts again and shows the permissions of the chosen one (the first at first).</summary>
	public override void FreshUI() {
		GameObject keep = selectedObj;
		selectedObj = null;
		GameObject first = null;
		for (int post = 101; post <= 105; post++) {
			FamilyPostAuthory data;
			Transform row = Child(t_posts, "post" + post);
			if (!FamilyPostMgr.i.postAuthoryDic.TryGetValue(post, out data)) {
				NGUITools.SetActive(row.gameObject, false);
				continue;
			}
			NGUITools.SetActive(row.gameObject, true);
			FPLItemEvent ev = PostRow(row);
			ev.InitUI(data);
			ev.Selected(false);
			if (first == null) first = row.gameObject;
		}
		GameObject sel = keep != null && keep.active ? keep : first;
		if (sel != null) Select(sel);
		else FreshAuthory();
	}

	/// <summary>The row's script with the parts it works on: the name, the rename field and the right button.</summary>
	private FPLItemEvent PostRow(Transform row) {
		FPLItemEvent ev = row.GetComponent<FPLItemEvent>();
		if (ev != null) return ev;
		ev = row.gameObject.AddComponent<FPLItemEvent>();
		ev.txt_name = Child(row, "txt_name").gameObject.AddComponent<TextMesh>();
		ev.yx_input = Child(row, "yx_input").gameObject.AddComponent<YxInput>();
		ev.yx_input.label = Child(ev.yx_input.transform, "label").gameObject.AddComponent<TextMesh>();
		ev.btn_right = Child(row, "btn_right");
		Child(ev.btn_right, "bg").gameObject.AddComponent<UISprite>();
		ev.btn_right.gameObject.AddComponent<BoxCollider>();
		UIButtonMessage msg = ev.btn_right.gameObject.AddComponent<UIButtonMessage>();
		msg.target = row.gameObject;
		msg.functionName = "ClickRight";
		NGUITools.SetActive(ev.btn_right.gameObject, false);
		NGUITools.SetActive(ev.yx_input.gameObject, false);
		row.gameObject.AddComponent<BoxCollider>();
		UIEventListener.Get(row.gameObject).onClick = Select;
		return ev;
	}

	/// <summary>Chooses a post row; not while a row is being renamed.</summary>
	private void Select(GameObject row) {
		for (int n = 0; n < t_posts.childCount; n++) {
			FPLItemEvent ev = t_posts.GetChild(n).GetComponent<FPLItemEvent>();
			if (ev != null && ev.isEdit()) return;
		}
		if (selectedObj != null) selectedObj.GetComponent<FPLItemEvent>().Selected(false);
		selectedObj = row;
		// only the leader gets the rename button
		if (CanEdit) row.GetComponent<FPLItemEvent>().Selected(true);
		FreshAuthory();
	}

	/// <summary>One checkbox row a permission, ticked where the chosen post holds it.</summary>
	private void FreshAuthory() {
		int mask = selectedObj == null ? 0 : selectedObj.GetComponent<FPLItemEvent>().data.authory;
		foreach (FamilyAuthory a in authorys) {
			Transform row = Child(t_authorys, "authory" + a.id);
			FPRItemEvent ev = row.GetComponent<FPRItemEvent>();
			if (ev == null) {
				ev = row.gameObject.AddComponent<FPRItemEvent>();
				ev.txt_typeName = Child(row, "txt_typeName").gameObject.AddComponent<TextMesh>();
				ev.checkBox = Child(row, "checkBox").gameObject.AddComponent<UICheckbox>();
				ev.checkBox.gameObject.AddComponent<BoxCollider>();
				ev.checkBox.eventReceiver = row.gameObject;
				ev.t_cannotClick = Child(row, "t_cannotClick");
			}
			FamilyAuthory data = new FamilyAuthory();
			data.id = a.id;
			data.name = a.name;
			data.isHave = (mask & a.id) != 0;
			ev.data = data;
			ev.InitUI();
			ev.SetBoxActive(!CanEdit || selectedObj == null);
			ev.checkBox.GetComponent<BoxCollider>().enabled = CanEdit && selectedObj != null;
		}
	}

	/// <summary>While a row is renamed (false) the other rows' right buttons take no clicks; once
	/// the rename is saved (true) the rows show the names as they now stand.</summary>
	public void FreshRightClick(bool canClick) {
		for (int n = 0; n < t_posts.childCount; n++) {
			FPLItemEvent ev = t_posts.GetChild(n).GetComponent<FPLItemEvent>();
			if (ev == null || ev.isEdit()) continue;
			ev.btn_right.GetComponent<BoxCollider>().enabled = canClick;
			if (canClick && ev.data != null) ev.txt_name.text = ev.data.postName;
		}
	}

	/// <summary>Sends each post's name and permissions as they stand.</summary>
	private void ClickSave(GameObject go) {
		if (!CanEdit) {
			ShowTipDlg(LocalLang.FAMILY_NO_AUTHORY);
			return;
		}
		foreach (FamilyPostAuthory p in FamilyPostMgr.i.postAuthoryDic.Values) {
			if (p.postId == 100 || p.postId == 106) continue;
			GameUtils.SendMsg("familypost", "4", "id", DataFactory.MyUserData.family_id, "post", p.postId,
				"post_name", CommonUtils.Base64Encode(p.postName), "post_limit", p.authory);
		}
	}

	void OnDestroy() {
		if (_i == this) _i = null;
	}
}
