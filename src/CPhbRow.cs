using UnityEngine;

/// <summary>
/// One pooled row of the ranking screen (CPhbUI): its background, its four column texts and the
/// visit and send buttons, placed in game pixels and moved together while the list scrolls. topY
/// is the row's bottom edge; the list recycles a row once it leaves the screen.
/// </summary>
public abstract class CPhbRow {
	public const float ITEM_H = 78f;
	// column centres from the row's left, as the list heads (CPhbUI.titleCenterX)
	private const float BTN_VISIT_X = 400f, BTN_SEND_X = 500f;

	public int itemIdx;
	public int msgIdx;
	public float topY;
	public string fromUserId;

	public GUITexture bgTexture;
	public GUITexture visitTt;
	public GUITexture guiSend;
	public GUIText msgOrderText;
	public GUIText msgNOText;
	public GUIText msgNameText;
	public GUIText msgValue;

	private GUIText _msgNext;
	private GUITexture _clickTexture;
	private float x;

	/// <summary>The "click for more" text of the row past the last entry; a new one replaces the old.</summary>
	public GUIText msgNext {
		get { return _msgNext; }
		set { if (_msgNext != null && _msgNext != value) Tool.Destroy(_msgNext); _msgNext = value; }
	}

	/// <summary>The click area of that row; a new one replaces the old.</summary>
	public GUITexture ClickTexture {
		get { return _clickTexture; }
		set { if (_clickTexture != null && _clickTexture != value) Tool.Destroy(_clickTexture); _clickTexture = value; }
	}

	public void SetPos(float x, float y) {
		this.x = x;
		SetPosY(y);
		// the row's texts and buttons lie above its background, to show and take presses
		Tool.DepthComp(bgTexture.transform.position.z + 1, msgOrderText, msgNOText, msgNameText, msgValue, visitTt, guiSend);
	}

	public void SetPosY(float y) {
		topY = y;
		Tool.GuiEV(bgTexture, y);
		Tool.GuiEHV(msgOrderText, x + CPhbUI.titleCenterX[0], y + ITEM_H / 2);
		Tool.GuiEHV(msgNOText, x + CPhbUI.titleCenterX[1], y + ITEM_H / 2);
		Tool.GuiEHV(msgNameText, x + CPhbUI.titleCenterX[2], y + ITEM_H / 2);
		Tool.GuiEHV(msgValue, x + CPhbUI.titleCenterX[3], y + ITEM_H / 2);
		Tool.GuiEHV(visitTt, x + BTN_VISIT_X, y + 10);
		Tool.GuiEHV(guiSend, x + BTN_SEND_X, y + 10);
		if (_msgNext != null) SetMsgNext(x);
	}

	public void DragY(float delta) {
		SetPosY(topY + delta);
	}

	/// <summary>Places the "click for more" text and its click area on this row.</summary>
	public void SetMsgNext(float x) {
		this.x = x;
		Tool.GuiEHV(_msgNext, x + CPhbUI.titleCenterX[1], topY + ITEM_H / 2);
		Tool.GuiEHV(_clickTexture, x, topY);
		Tool.DepthComp(bgTexture.transform.position.z + 1, _msgNext, _clickTexture);
	}

	/// <summary>Whether a pressed element is part of this row, and the row holds an entry.</summary>
	public bool Clicked(GUIElement guiE) {
		return guiE != null && fromUserId != null && (guiE == bgTexture || guiE == msgOrderText || guiE == msgNOText
			|| guiE == msgNameText || guiE == msgValue);
	}

	/// <summary>Fills the four columns, buttons hidden; an empty entry blanks the row and drops its "more" parts.</summary>
	protected void SetTexts(string userId, string order, string no, string name, string value) {
		msgNext = null;
		ClickTexture = null;
		fromUserId = userId;
		Tool.ActComp(false, visitTt, guiSend);
		msgOrderText.text = order;
		msgNOText.text = no;
		msgNameText.text = name;
		msgValue.text = value;
	}
}
