/*
 * Start builds one row for each reward in the table, and each row has a name text, a receive
 * button and a button label. These sit in parallel lists that share the same index as rwds, so row
 * n of every list belongs to the same reward. Releasing a button sends that reward's id and row
 * index to the server. The reply, passed on by RwdAction, goes to FreshItem, which finds the row
 * by id. The static i refers to the live screen and is cleared by Close or OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The reward screen (GUITexture style): the rewards of the reward table, each with a receive
/// button that asks the server for it ("rwd" cmd "1"); RwdAction applies what comes back and
/// FreshItem marks the reward received.
/// </summary>
public class RwdUI : GuiDlgUI {

	private const float ROW_H = 60f;

	public static RwdUI i;

	public static bool IsOpen {
		// isAct is set only as the last step of Start, so IsOpen stays false until the rows are
		// built and again after Close.
		get { return i != null && i.isAct; }
	}

	public Texture2D picBtnDown;

	private bool isAct;
	private GUIText txtResult;
	private readonly List<RwdXMLData> rwds = new List<RwdXMLData>();
	private readonly List<GUITexture> btns = new List<GUITexture>();
	private readonly List<GUIText> txtNames = new List<GUIText>();
	private readonly List<GUIText> txtBtns = new List<GUIText>();

	protected override void Awake() {
		base.Awake();
		i = this;
	}

	public void Start() {
		float w = Constants.CST_GAME_WIDTH;
		float h = Constants.CST_GAME_HEIGHT;
		// the whole screen
		BuildFrame(0, 0, w, h, 60f, 40f, LocalLang.CommConst.STR_PROMPT);
		txtResult = GameUtils.GetGUITextOrgMat(transform, "txtResult", TextAnchor.MiddleCenter, w / 2, 40f, string.Empty);

		rwds.AddRange(RwdMng.GetAll());
		for (int n = 0; n < rwds.Count; n++) {
			RwdXMLData d = rwds[n];
			// Rows run downward 60 apart, starting 100 below the top, so row 2 sits at h - 220.
			float y = h - 100f - ROW_H * n;
			txtNames.Add(GameUtils.GetGUITextOrgMat(transform, "txtRwd" + d.id, TextAnchor.MiddleLeft, 80f, y, RwdText(d)));
			GUITexture btn = Tool.BldGuiTt(picBtn, w - 220f, y - 20f, this, null);
			btn.name = "btnRwd" + d.id;
			btns.Add(btn);
			txtBtns.Add(GameUtils.GetGUITextBtnMatMidCenter(transform, "txtBtnRwd" + d.id, w - 170f, y, LocalLang.ACTIVITY.BTN_RECEIVE));
		}
		Tool.DepthComp(9000f, txtResult, btns, txtNames, txtBtns);
		isAct = true;
	}

	void OnDestroy() {
		if (i == this) i = null;
	}

	// "name: 500 money", "name: item"
	private static string RwdText(RwdXMLData d) {
		string name = d.name ?? string.Empty;
		switch (d.type) {
		case 1: return name + " " + d.val + LocalLang.CommConst.STR_MONEY;
		case 2: return name + " " + d.val + LocalLang.CommConst.STR_BONE;
		case 3: return name + " " + d.val + LocalLang.CommConst.STR_EXP;
		case 4:
			// A type 4 reward shows the item's name, or the raw itemId when the id is empty or
			// unknown. Any type outside 1 to 4 shows the name alone.
			StdItem std = CommonUtils.IsEmpty(d.itemId) ? null : ItemMgr.i[d.itemId];
			return name + " " + (std != null ? std.name : d.itemId);
		}
		return name;
	}

	/// <summary>Asks the server for the reward; the reply comes back through RwdAction.</summary>
	private void Receive(RwdXMLData d, int idx) {
		JSONObject jo = new JSONObject();
		jo.Add("m", "rwd");
		jo.Add("cmd", "1");
		jo.Add("r_i", d.id);
		jo.Add("si", idx);
		GameUtils.SendMsg(jo);
	}

	/// <summary>The server's answer to a reward asked for: received rewards are marked.</summary>
	public void FreshItem(JSONObject jo) {
		int id = CommonUtils.ParseInt(jo.GetRecd<string>("r_i"));
		// If the reply's "r_i" parses to 0, meaning it is missing or zero, the id that was sent is
		// used instead.
		if (id == 0) id = jo.GetSend<int>("r_i");
		int idx = rwds.FindIndex(d => d.id == id);
		bool ok = jo.GetRecd<string>("rm") == "0";
		// A reply whose id matches no row is ignored.
		if (idx < 0) return;
		if (ok) {
			txtBtns[idx].text = LocalLang.ACTIVITY.BTN_HAVE_RECEIVE;
			Tool.ActComp(false, btns[idx]);
			txtResult.text = LocalLang.ACTIVITY.BTN_HAVE_RECEIVE + ": " + RwdText(rwds[idx]);
		} else {
			txtResult.text = LocalLang.ACTIVITY.ACTIVITY_ISNOT_OPEN;
		}
	}

	public override void MouseDown(GUIElement guiE, Vector3 posi) {
		int idx = btns.IndexOf(guiE as GUITexture);
		// Only the row buttons swap to the pressed picture, and they keep the normal one when
		// picBtnDown is null.
		if (idx >= 0 && picBtnDown != null) btns[idx].texture = picBtnDown;
	}

	public override void MouseUp(GUIElement guiE, Vector3 posi) {
		if (guiE == btnClose) {
			Close();
			return;
		}
		// A negative row means the element belongs to neither the buttons nor their labels.
		int idx = RowOf(guiE, btns, txtBtns);
		if (idx < 0) return;
		btns[idx].texture = picBtn;
		Receive(rwds[idx], idx);
	}

	private void Close() {
		isAct = false;
		RemoveData(RWD_UI);
		// i is cleared right away because Destroy takes effect only at the end of the frame, so
		// IsOpen is already false before then.
		i = null;
		Destroy(gameObject);
	}
}
