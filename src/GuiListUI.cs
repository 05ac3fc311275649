using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the paged list screens drawn with GUITextures (gifts, news): a frame with a title, a
/// page of text rows that take clicks, page buttons, a close button and buttons of their own. The
/// screen is hidden, not destroyed, when closed. Positions are game pixels (960 x 640).
/// </summary>
public abstract class GuiListUI : BaseUI {
	public const int ROWS = 6;
	protected const float LEFT = 200, TOP = 470, ROW_H = 55;

	public Texture2D picBg;
	public Texture2D picBtn;
	public Texture2D picClose;

	protected GUITexture bg, btnClose, btnPrev, btnNext;
	protected GUIText txtTitle, txtPage;
	protected GUIText[] rowTxts = new GUIText[ROWS];
	protected GUITexture[] rowAreas = new GUITexture[ROWS];
	private List<GUIElement> elems = new List<GUIElement>();
	protected int page;
	private bool isAct;

	public bool IsAct {
		get { return isAct; }
		set {
			isAct = value;
			// hidden: the parts go, the object stays for the next opening
			Tool.ActComp(value, this);
			gameObject.SetActive(true);
		}
	}

	/// <summary>Entries in the list.</summary>
	protected abstract int Count { get; }
	protected abstract string RowText(int idx);
	/// <summary>A click on the row of entry idx.</summary>
	protected abstract void ClickRow(int idx);
	/// <summary>A click on a button that AddBtn made.</summary>
	protected abstract void ClickBtn(GUITexture btn);

	/// <summary>Builds the frame; the screen's own buttons come after it.</summary>
	protected void Build(string title) {
		bg = Tool.BldGuiTt(picBg, 180, 100, this);
		Tool.GuiTtHV(bg, 600, 440);
		btnClose = Tool.BldGuiTt(picClose, 740, 500, this);
		Tool.GuiTtHV(btnClose, 40, 40);
		txtTitle = GameUtils.GetGUITextOrgMat(transform, "txtTitle", TextAnchor.MiddleCenter, 480, 520, title);
		for (int n = 0; n < ROWS; n++) {
			float y = TOP - n * ROW_H;
			rowAreas[n] = Tool.BldGuiTt(LEFT, y - ROW_H / 2, 560, ROW_H - 5, this);
			rowAreas[n].name = "row" + n;
			rowTxts[n] = GameUtils.GetGUITextOrgMat(transform, "rowTxt" + n, TextAnchor.MiddleLeft, LEFT + 10, y, string.Empty);
		}
		btnPrev = AddBtn("btnPrev", 200, 110, "<");
		btnNext = AddBtn("btnNext", 700, 110, ">");
		txtPage = GameUtils.GetGUITextOrgMat(transform, "txtPage", TextAnchor.MiddleCenter, 480, 130, string.Empty);
		elems.AddRange(new GUIElement[] { btnClose, txtTitle, txtPage });
		elems.AddRange(rowAreas);
		elems.AddRange(rowTxts);
		Tool.DepthComp(9000f, bg);
		Tool.DepthComp(9100f, elems);
	}

	/// <summary>A button with a caption at (x, y).</summary>
	protected GUITexture AddBtn(string name, float x, float y, string text) {
		GUITexture btn = Tool.BldGuiTt(picBtn, x, y, this);
		btn.name = name;
		Tool.GuiTtHV(btn, 60, 40);
		GUIText tx = GameUtils.GetGUITextOrgMat(btn.transform, name + "Txt", TextAnchor.MiddleCenter, x + 30, y + 20, text);
		elems.Add(btn);
		elems.Add(tx);
		Tool.DepthComp(9200f, btn, tx);
		return btn;
	}

	private int PageCnt { get { return (Count + ROWS - 1) / ROWS; } }

	/// <summary>Shows the rows of the current page.</summary>
	public void FreshList() {
		if (page >= PageCnt) page = Mathf.Max(0, PageCnt - 1);
		for (int n = 0; n < ROWS; n++) {
			int idx = page * ROWS + n;
			rowTxts[n].text = idx < Count ? RowText(idx) : string.Empty;
		}
		txtPage.text = (PageCnt == 0 ? 0 : page + 1) + "/" + PageCnt;
	}

	public override void MouseUp(GUIElement guiE, Vector3 posi) {
		if (guiE == btnClose) {
			IsAct = false;
			return;
		}
		if (guiE == btnPrev || guiE == btnNext) {
			int to = page + (guiE == btnPrev ? -1 : 1);
			if (to >= 0 && to < PageCnt) {
				page = to;
				FreshList();
			}
			return;
		}
		for (int n = 0; n < ROWS; n++) {
			if (guiE != rowAreas[n] && guiE != rowTxts[n]) continue;
			int idx = page * ROWS + n;
			if (idx < Count) ClickRow(idx);
			return;
		}
		GUITexture btn = guiE as GUITexture;
		if (btn == null && guiE != null && guiE.transform.parent != null) btn = guiE.transform.parent.GetComponent<GUITexture>();
		if (btn != null) ClickBtn(btn);
	}
}
