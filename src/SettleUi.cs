using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The settlement screen (GUITexture style) of a money item: its runs (the item's settle types
/// from the settlement table) with time, gain, cost and level. Picking one starts the run on the
/// server ("st" cmd "1"); the reply goes through SettleAction to the item.
/// </summary>
public class SettleUi : GuiDlgUI {

	private const float ROW_H = 60f;

	public static SettleUi i;
	private static string scene = SETTLE_UI;

	/// <summary>Opens the settlement screen (scene name sence) for the item.</summary>
	public static void OpenUI(string sence, BagItem item) {
		if (item == null) return;
		if (i != null) {
			i.Show(item);
			return;
		}
		scene = sence;
		LoadLevel(sence);
		pVals[sence] = new object[] { item };
	}

	private BagItem itemData;
	private readonly List<SettlePrototype> settles = new List<SettlePrototype>();
	private readonly List<GUITexture> btns = new List<GUITexture>();
	private readonly List<GUIText> txts = new List<GUIText>();

	protected override void Awake() {
		base.Awake();
		i = this;
	}

	public void Start() {
		BuildFrame(string.Empty);

		object[] vals;
		BagItem item = null;
		if (pVals.TryGetValue(scene, out vals) && vals != null && vals.Length > 0) item = vals[0] as BagItem;
		RemoveData(scene);
		if (item != null) Show(item);
	}

	void OnDestroy() {
		if (i == this) i = null;
	}

	/// <summary>Lists the item's runs.</summary>
	public void Show(BagItem item) {
		itemData = item;
		gameObject.SetActive(true);
		Tool.ActComp(true, this);
		txtTitle.text = item.std != null ? item.std.name : item.sId;

		settles.Clear();
		string[] types = item.std != null ? item.std.settleTypes : null;
		if (types != null) {
			foreach (string t in types) {
				SettlePrototype p = SettleMgr.GetSettlePrototype(t.Trim());
				if (p != null) settles.Add(p);
			}
		}
		ShowRows(btns, txts, settles.ConvertAll(SettleText), "Settle", Constants.CST_GAME_HEIGHT / 2 + 110f, ROW_H, 460f, TextAnchor.MiddleLeft);
	}

	// "name  30 min  +200 money  -50 money  lv 5"
	private static string SettleText(SettlePrototype p) {
		string s = p.name + "  " + p.time + "'  +" + p.val + LocalLang.CommConst.STR_MONEY;
		if (p.cost > 0) s += "  -" + p.cost + LocalLang.CommConst.STR_MONEY;
		if (p.level > 0) s += "  " + (CommonUtils.IsEmpty(p.lvlText) ? LocalLang.PhbConst.PHB_LEVEL + p.level : p.lvlText);
		return s;
	}

	/// <summary>Starts a run: the level and the cost are checked first.</summary>
	private void StartRun(SettlePrototype p) {
		UserData ud = DataFactory.MyUserData;
		if (ud.level < p.level) {
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, string.Format(LocalLang.ConfirmUi.lvTip, p.level, ud.level), LocalLang.OK);
			return;
		}
		if (ud.gameMoney < p.cost) {
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.Farm.lackof_money, LocalLang.OK);
			return;
		}
		GameUtils.SendMsg("st", "1", "i", itemData.sId, "idx", itemData.idx, "st", CommonUtils.ParseInt(p.id));
		Close();
	}

	public override void MouseUp(GUIElement guiE, Vector3 posi) {
		if (guiE == btnClose) {
			Close();
			return;
		}
		int idx = RowOf(guiE, btns, txts);
		if (idx >= 0 && idx < settles.Count) StartRun(settles[idx]);
	}

	private void Close() {
		i = null;
		Destroy(gameObject);
	}
}
