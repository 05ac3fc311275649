using UnityEngine;

/// <summary>
/// The stadium's own buttons over the scene: the friend card chosen from the friend list and the
/// button that shows or hides that list. While the list shows, the button gives way to it.
/// </summary>
public class SportOutUi : MouseUi {
	public static SportOutUi i;

	public Texture2D picFrd;
	public Texture2D picCard;

	/// <summary>The friend whose card is chosen, null before one is.</summary>
	private User card;

	private GUITexture btnFrd, guiCard;
	private GUIText txtFrd, txtCard;
	private bool isFrdAct;

	public void Awake() {
		i = this;
	}

	public void Start() {
		btnFrd = Tool.BldGuiTt(picFrd, 8, 500, this);
		Tool.GuiTtHV(btnFrd, 80, 60);
		txtFrd = GameUtils.GetGUITextOrgMat(btnFrd.transform, "txtFrd", TextAnchor.MiddleCenter, 48, 530, LocalLang.UITxtConst.BTNHAOYOU);
		guiCard = Tool.BldGuiTt(picCard, 800, 460, this);
		Tool.GuiTtHV(guiCard, 150, 160);
		txtCard = GameUtils.GetGUITextOrgMat(guiCard.transform, "txtCard", TextAnchor.MiddleCenter, 875, 540, string.Empty);
		Tool.DepthComp(9000f, btnFrd, txtFrd, guiCard, txtCard);
		SetCard(card, card != null);
		Tool.ActComp(!isFrdAct, btnFrd);
	}

	/// <summary>Chooses a friend's card (act) or puts it away.</summary>
	public void SetCard(User frd, bool act) {
		card = frd;
		if (guiCard == null) return;
		txtCard.text = frd == null ? string.Empty : frd.uNick + "\nLv" + frd.lv;
		Tool.ActComp(act && frd != null, guiCard);
	}

	/// <summary>The friend list came up: its button steps aside.</summary>
	public void FrdAct() {
		isFrdAct = true;
		Tool.ActComp(false, btnFrd);
	}

	public void FrdUnact() {
		isFrdAct = false;
		Tool.ActComp(true, btnFrd);
	}

	public override void MouseUp(GUIElement guiE, Vector3 posi) {
		if (guiE == btnFrd || guiE == txtFrd) {
			Friend.Act();
		} else if (guiE == guiCard || guiE == txtCard) {
			SetCard(null, false);
		}
	}

	public void OnDestroy() {
		if (i == this) i = null;
	}
}
