/*
 * Shows a user's card. OpenUI refills a card that is already open; otherwise it loads the scene
 * and parks the user in pVals under the scene name. Start builds the background, the close button
 * and eight text lines, takes the parked user (or the player's own data when none is parked),
 * drops the parked entry and fills the card. i points at the live card from Awake until Close or
 * OnDestroy. Clicking close or the background destroys the card.
 */
using UnityEngine;

/// <summary>
/// The player card (GUITexture style): a user's name, level and exp, VIP level, love and
/// family; the player's own card also shows the money.
/// </summary>
public class SelfInfo : BaseUI {

	public const string SCENE = "SelfInfo";

	public static SelfInfo i;

	/// <summary>Shows the card of a user (the player or the one visited).</summary>
	public static void OpenUI(UserData ud) {
		if (ud == null) return;
		if (i != null) {
			i.Show(ud);
			return;
		}
		// The user is parked under the scene name so that Start of the newly loaded card can read
		// it.
		LoadLevel(SCENE);
		pVals[SCENE] = new object[] { ud };
	}

	public Texture2D picBg;
	public Texture2D picClose;

	private GUITexture bg;
	private GUITexture btnClose;
	private GUIText txtName;
	private GUIText txtLvl;
	private GUIText txtExp;
	private GUIText txtVip;
	private GUIText txtLove;
	private GUIText txtFamily;
	private GUIText txtMoney;
	private GUIText txtBone;

	private UserData userData;

	public void Awake() {
		if (Global.i != null) transform.parent = Global.i.transform;
		i = this;
	}

	public void Start() {
		// Every row hangs from this anchor, 150 left of the centre and 140 above it. The eight
		// lines go down in 35 steps to y - 245, and the 360 by 380 background starts at y - 330,
		// just below the last line.
		float x = Constants.CST_GAME_WIDTH / 2 - 150f;
		float y = Constants.CST_GAME_HEIGHT / 2 + 140f;
		bg = Tool.BldGuiTt(picBg, x - 30f, y - 330f, this, null);
		bg.name = "bg";
		Tool.GuiTtHV(bg, 360f, 380f);
		btnClose = Tool.BldGuiTt(picClose, x + 290f, y + 10f, this, null);
		btnClose.name = "btnClose";
		txtName = Text("txtName", x, y);
		txtLvl = Text("txtLvl", x, y - 35f);
		txtExp = Text("txtExp", x, y - 70f);
		txtVip = Text("txtVip", x, y - 105f);
		txtLove = Text("txtLove", x, y - 140f);
		txtFamily = Text("txtFamily", x, y - 175f);
		txtMoney = Text("txtMoney", x, y - 210f);
		txtBone = Text("txtBone", x, y - 245f);
		Tool.DepthComp(9000f, bg, btnClose, txtName, txtLvl, txtExp, txtVip, txtLove, txtFamily, txtMoney, txtBone);

		object[] vals;
		UserData ud = DataFactory.MyUserData;
		if (pVals.TryGetValue(SCENE, out vals) && vals != null && vals.Length > 0 && vals[0] is UserData) {
			ud = (UserData)vals[0];
		}
		// The entry is removed so that a later open without a parked user cannot show this user
		// again.
		RemoveData(SCENE);
		Show(ud);
	}

	void OnDestroy() {
		if (i == this) i = null;
	}

	private GUIText Text(string name, float x, float y) {
		return GameUtils.GetGUITextOrgMat(transform, name, TextAnchor.MiddleLeft, x, y, string.Empty);
	}

	/// <summary>Fills the card with the user's data.</summary>
	public void Show(UserData ud) {
		userData = ud;
		Tool.ActComp(true, this);
		gameObject.SetActive(true);
		bool isMe = ud.ID == DataFactory.MyUserId;
		txtName.text = ud.NickName;
		txtLvl.text = LocalLang.PhbConst.PHB_LEVEL + " " + ud.level;
		txtExp.text = LocalLang.CommConst.STR_EXP + " " + ud.exp + "/" + ud.levelExp;
		txtVip.text = LocalLang.VIP + " " + ud.vipLvl;
		txtLove.text = LocalLang.PhbConst.PHB_LOVE + " " + ud.love;
		txtFamily.text = CommonUtils.IsEmpty(ud.familyName) ? string.Empty : LocalLang.FAMILY_NAME + " " + ud.familyName;
		// only the player sees the money
		txtMoney.text = isMe ? LocalLang.CommConst.STR_MONEY + " " + ud.sGameMoney : string.Empty;
		txtBone.text = isMe ? LocalLang.CommConst.STR_BONE + " " + ud.allRMB : string.Empty;
	}

	public override void MouseUp(GUIElement guiE, Vector3 posi) {
		if (guiE == btnClose || guiE == bg) {
			Close();
		}
	}

	private void Close() {
		// i is cleared before Destroy, so an OpenUI call later in this frame loads a new card
		// instead of refilling the one being destroyed.
		i = null;
		Destroy(gameObject);
	}
}
