using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the screens drawn with GUITextures that show as a dialog under Global (breeding,
/// settlement, rewards): a frame of a background, a close button and a title, and rows of a button
/// with a text that take clicks. Positions are game pixels (960 x 640, origin bottom left).
/// </summary>
public abstract class GuiDlgUI : BaseUI {

	public Texture2D picBg;
	public Texture2D picBtn;
	public Texture2D picClose;

	protected GUITexture bg;
	protected GUITexture btnClose;
	protected GUIText txtTitle;

	/// <summary>The screen lives under Global.</summary>
	protected virtual void Awake() {
		if (Global.i != null) transform.parent = Global.i.transform;
	}

	/// <summary>The frame of a 500 x 400 dialog in the middle of the screen.</summary>
	protected void BuildFrame(string title) {
		BuildFrame(Constants.CST_GAME_WIDTH / 2 - 250f, Constants.CST_GAME_HEIGHT / 2 - 200f, 500f, 400f, 40f, 30f, title);
	}

	/// <summary>
	/// The frame over x, y, width, height: the background, the close button closeIn inside its top
	/// right corner and the title titleIn below the middle of its top, at depth 9000.
	/// </summary>
	protected void BuildFrame(float x, float y, float width, float height, float closeIn, float titleIn, string title) {
		bg = Tool.BldGuiTt(picBg, x, y, this, null);
		bg.name = "bg";
		Tool.GuiTtHV(bg, width, height);
		btnClose = Tool.BldGuiTt(picClose, x + width - closeIn, y + height - closeIn, this, null);
		btnClose.name = "btnClose";
		txtTitle = GameUtils.GetGUITextOrgMat(transform, "txtTitle", TextAnchor.MiddleCenter, x + width / 2, y + height - titleIn, title);
		Tool.DepthComp(9000f, bg, btnClose, txtTitle);
	}

	/// <summary>
	/// Shows texts as rows from top down, rowH apart: a button width wide in the middle of the
	/// screen ("btn" + name + row) with a text ("txt" + name + row) in its middle, or at its left
	/// for anchor MiddleLeft. Rows are made as they are needed; those left over hide.
	/// </summary>
	protected void ShowRows(List<GUITexture> btns, List<GUIText> txts, List<string> texts, string name, float top, float rowH, float width, TextAnchor anchor) {
		float mid = Constants.CST_GAME_WIDTH / 2;
		for (int n = 0; n < texts.Count; n++) {
			if (n >= btns.Count) {
				float y = top - rowH * n;
				GUITexture btn = Tool.BldGuiTt(picBtn, mid - width / 2, y - (rowH / 2 - 5f), this, null);
				btn.name = "btn" + name + n;
				Tool.GuiTtHV(btn, width, rowH - 6f);
				btns.Add(btn);
				float x = anchor == TextAnchor.MiddleLeft ? mid - width / 2 + 10f : mid;
				txts.Add(GameUtils.GetGUITextOrgMat(transform, "txt" + name + n, anchor, x, y, string.Empty));
				Tool.DepthComp(9001f, btn, txts[n]);
			}
			Tool.ActComp(true, btns[n], txts[n]);
			txts[n].text = texts[n];
		}
		for (int n = texts.Count; n < btns.Count; n++) Tool.ActComp(false, btns[n], txts[n]);
	}

	/// <summary>The row of a clicked button or of its text, or -1.</summary>
	protected static int RowOf(GUIElement guiE, List<GUITexture> btns, List<GUIText> txts) {
		int idx = btns.IndexOf(guiE as GUITexture);
		return idx >= 0 ? idx : txts.IndexOf(guiE as GUIText);
	}
}
