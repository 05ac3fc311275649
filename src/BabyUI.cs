using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pets' screen (GUITexture style), opened in one of its modes (the first value given):
/// 4 a baby is being asked for (the server's "104" answer is awaited; a visit passes the pair's
/// InterData); 5 a pair with a baby coming (its BabyData): the success rate, raising it ("106") and
/// the result ("103"); 13 picking the pet for the beauty contest; 14 no pet is with the player:
/// the storage holds the others.
/// </summary>
public class BabyUI : GuiDlgUI {

	public const int MODE_REQ = 4;
	public const int MODE_BABY = 5;
	public const int MODE_BEAUTY = 13;
	public const int MODE_NO_DOG = 14;

	// texts of the message table
	private const string MSG_REQ = "10406";
	private const string MSG_RATE = "10407";
	private const string MSG_BEAUTY = "10408";
	private const string MSG_NO_DOG = "10409";
	private const string MSG_ADD_RATE = "10410";

	private const float ROW_H = 50f;

	public static BabyUI i;

	/// <summary>Opens the screen in a mode (see the class), or switches the open one to it.</summary>
	public static void OpenUI(params object[] vals) {
		if (i != null) {
			i.Init(vals);
			return;
		}
		LoadLevel(BABY_UI);
		pVals[BABY_UI] = vals;
	}

	/// <summary>The pair's new success rate (in percent).</summary>
	public static void FreshRate(int rate) {
		if (i == null) return;
		i.rate = rate;
		if (i.mode == MODE_BABY) i.txtContent.text = MsgManager.GetMsgContent(MSG_RATE, new string[] { rate.ToString() });
	}

	public static void Unact() {
		if (i != null) i.IsAct = false;
	}

	private bool isAct;
	public bool IsAct {
		get { return isAct; }
		set {
			isAct = value;
			if (!isAct) {
				RemoveData(BABY_UI);
				i = null;
				Destroy(gameObject);
			}
		}
	}

	private int mode;
	private int rate;
	private BabyData babyData;
	private InterData interData;
	private GUITexture btnOk;
	private GUITexture btnGo;
	private GUIText txtGo;
	private GUIText txtContent;
	private GUIText txtOk;
	private readonly List<GameData> dogs = new List<GameData>();
	private readonly List<GUITexture> dogBtns = new List<GUITexture>();
	private readonly List<GUIText> dogTxts = new List<GUIText>();
	private GameData pickedDog;

	protected override void Awake() {
		base.Awake();
		i = this;
	}

	public void Start() {
		float w = Constants.CST_GAME_WIDTH;
		float h = Constants.CST_GAME_HEIGHT;
		BuildFrame(LocalLang.TIPS);
		btnOk = Tool.BldGuiTt(picBtn, w / 2 - 60f, h / 2 - 180f, this, null);
		btnOk.name = "btnOk";
		btnGo = Tool.BldGuiTt(picBtn, w / 2 + 60f, h / 2 - 180f, this, null);
		btnGo.name = "btnGo";
		txtContent = GameUtils.GetGUITextOrgMat(transform, "txtContent", TextAnchor.MiddleCenter, w / 2, h / 2 + 110f, string.Empty);
		txtOk = GameUtils.GetGUITextBtnMatMidCenter(transform, "txtOk", w / 2, h / 2 - 160f, string.Empty);
		txtGo = GameUtils.GetGUITextBtnMatMidCenter(transform, "txtGo", w / 2 + 120f, h / 2 - 160f, LocalLang.UITxtConst.BTNOK);
		Tool.DepthComp(9000f, btnOk, btnGo, txtContent, txtOk, txtGo);

		object[] vals;
		pVals.TryGetValue(BABY_UI, out vals);
		RemoveData(BABY_UI);
		isAct = true;
		Init(vals);
	}

	void OnDestroy() {
		if (i == this) i = null;
	}

	/// <summary>Shows a mode: [mode, data...].</summary>
	public void Init(object[] vals) {
		mode = vals != null && vals.Length > 0 && vals[0] is int ? (int)vals[0] : MODE_NO_DOG;
		babyData = null;
		interData = null;
		pickedDog = null;
		ShowDogs(false);
		Tool.ActComp(mode == MODE_BABY, btnGo, txtGo);
		switch (mode) {
		case MODE_REQ:
			interData = vals.Length > 1 ? vals[1] as InterData : null;
			txtContent.text = MsgManager.GetMsgContent(MSG_REQ, new string[] { PairText() });
			OkBtn(null);
			break;
		case MODE_BABY:
			babyData = vals.Length > 1 ? vals[1] as BabyData : null;
			if (babyData != null) {
				InterData inter = InterMng.Instance.GetInterData(DataFactory.MyUserId, MyDogId(), TargetUserId(), TargetDogId());
				rate = inter.rate;
			}
			txtTitle.text = PairText();
			txtContent.text = MsgManager.GetMsgContent(MSG_RATE, new string[] { rate.ToString() });
			OkBtn(MsgManager.GetMsgContent(MSG_ADD_RATE));
			break;
		case MODE_BEAUTY:
			txtContent.text = MsgManager.GetMsgContent(MSG_BEAUTY);
			ShowDogs(true);
			OkBtn(LocalLang.UITxtConst.BTNOK);
			break;
		default:
			mode = MODE_NO_DOG;
			txtContent.text = MsgManager.GetMsgContent(MSG_NO_DOG);
			OkBtn(LocalLang.FAMILY_STORAGE);
			break;
		}
	}

	private void OkBtn(string text) {
		Tool.ActComp(text != null, btnOk, txtOk);
		txtOk.text = text ?? string.Empty;
	}

	// the pair: "my pet & partner's pet"
	private string PairText() {
		if (babyData != null) {
			return DogName(babyData.userId, babyData.dogId) + " & " + DogName(babyData.tUserId, babyData.tDogId);
		}
		if (interData != null) {
			return DogName(DataFactory.MyUserId, interData.dogId) + " & " + DogName(interData.targetUserId, interData.tDogId);
		}
		GameData gd = DataFactory.GetData<GameData>(DogMgr.mySltName);
		return gd != null ? gd.Name : string.Empty;
	}

	// a pet the replies told of by its name, else by its id (no pet is added)
	private static string DogName(string userId, int dogId) {
		GameData gd;
		return DataFactory.GetData<UserData>(userId).dogDict.TryGetValue(dogId, out gd) && !CommonUtils.IsEmpty(gd.Name) ? gd.Name : dogId.ToString();
	}

	// the pair as the player sees it: the player's pet and the other owner's
	private bool IsMine { get { return babyData.userId == DataFactory.MyUserId; } }
	private int MyDogId() { return IsMine ? babyData.dogId : babyData.tDogId; }
	private string TargetUserId() { return IsMine ? babyData.tUserId : babyData.userId; }
	private int TargetDogId() { return IsMine ? babyData.tDogId : babyData.dogId; }

	// the player's pets at home, one button each
	private void ShowDogs(bool show) {
		dogs.Clear();
		if (show) {
			foreach (int layer in new int[] { 1, 2 }) {
				List<GameData> l;
				if (DataFactory.MyUserData.dogLayerDic.TryGetValue(layer, out l)) dogs.AddRange(l);
			}
		}
		List<string> texts = dogs.ConvertAll(d => d.Name + "  " + LocalLang.PhbConst.PHB_LEVEL + d.Level);
		ShowRows(dogBtns, dogTxts, texts, "Dog", Constants.CST_GAME_HEIGHT / 2 + 60f, ROW_H, 300f, TextAnchor.MiddleCenter);
	}

	public override void MouseUp(GUIElement guiE, Vector3 posi) {
		if (guiE == btnClose) {
			IsAct = false;
			return;
		}
		if (guiE == btnOk || guiE == txtOk) {
			OnOk();
			return;
		}
		if ((guiE == btnGo || guiE == txtGo) && mode == MODE_BABY && babyData != null) {
			// the result: the reply (InterAction "103") closes the screen and tells the news
			InterMng.Instance.SendMsg("103", "tu", TargetUserId(), "di", MyDogId(), "tdi", TargetDogId());
			return;
		}
		int idx = RowOf(guiE, dogBtns, dogTxts);
		if (idx >= 0 && idx < dogs.Count) {
			pickedDog = dogs[idx];
			txtContent.text = pickedDog.Name;
		}
	}

	private void OnOk() {
		switch (mode) {
		case MODE_BABY:
			// the rate is raised with bones; the reply (InterAction "106") shows the new rate
			if (babyData == null) return;
			InterMng.Instance.SendMsg("106", "tu", TargetUserId(), "di", MyDogId(), "tdi", TargetDogId());
			break;
		case MODE_BEAUTY:
			// the picked pet takes a seat in the contest; the reply (ParkMgr) shows the seat
			if (pickedDog == null) return;
			GameUtils.SendMsg("u", ProtocolConstants.UserData.CMD_BUTY_ADD, "did", pickedDog.dogId);
			IsAct = false;
			break;
		case MODE_NO_DOG:
			IsAct = false;
			StorageMgr.i.CilckStorage();
			break;
		}
	}
}
