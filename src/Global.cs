using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The root object that lives across scenes: fonts and materials, the current place, the active
/// camera, the input, and the stages of the start: load and log in, adopt (build the player's
/// pets), load the scenes (Ref, then Ui, then House), enter the game. Scene scripts parent
/// themselves under it.
/// </summary>
public class Global : MonoBehaviour {

	public static Global i;
	public static ScrnRatio scrnRatio = ScrnRatio.H3V2;

	public Font font;
	public Material fontOrgMat;
	public Font btnFont;
	public Material btnMat;
	public Font nFont;
	public Material nFontMat;
	public Shader shader;

	public Locale loc = Locale.None;
	public bool IsMyRoom = true;
	public bool isDay = true;
	public bool ignoreOnline;
	public bool isEnterGame;
	public bool isForceCam;
	public GameType m_gameType;

	public BaseCam actBaseCam;
	public Transform itemTier;
	public Transform tempTier;

	private Transform actCam;
	// what hangs under the root before any scene does, and stays across logouts
	private readonly List<Transform> own = new List<Transform>();

	// the index of each item sub type within its type, and each bone pack's platform
	private static readonly Dictionary<int, int> subIdx = new Dictionary<int, int>();
	private static readonly Dictionary<int, int> bonePlat = new Dictionary<int, int>();

	public void Awake() {
		i = this;
		DontDestroyOnLoad(gameObject);
		gameObject.AddComponent<FingerManager>();
		foreach (Transform t in transform) own.Add(t);
	}

	public void Start() {
		StartFlow();
	}

	/// <summary>
	/// The start: the loading screen waits, the tables load, and a saved account logs in at once;
	/// without one the login screen shows.
	/// </summary>
	private void StartFlow() {
		new GameObject("LoadUi").AddComponent<LoadUi>();
		LoadMgr.i.Load();
		if (!LoginUi.isBind && !string.IsNullOrEmpty(LoadMgr.i.uId) && !string.IsNullOrEmpty(LoadMgr.i.uPw))
			LoginAction.i.ReqLogin(false, LoadMgr.i.uId, LoadMgr.i.uPw);
		else LoginUi.iActStep(LoginUi.isBind ? LoginStep.Bind : LoginStep.Entry);
	}

	/// <summary>Day from six to six.</summary>
	public static bool IsDayTime(System.DateTime t) { return t.Hour >= 6 && t.Hour < 18; }

	/// <summary>
	/// The active camera. Switching it is moving between places: its camera is switched on and
	/// the last one off; in the house, going between the room's floors and the yard leaves the
	/// old place and enters the new one.
	/// </summary>
	public Transform actCamera {
		get { return actCam; }
		set {
			Transform old = actCam;
			actCam = value;
			if (old != null && old != value) old.GetComponent<Camera>().enabled = false;
			if (value == null) return;
			value.GetComponent<Camera>().enabled = true;
			actBaseCam = value.GetComponent<BaseCam>();
			Locale oldLoc = loc;
			if (House.i != null && (value == House.i.yardCam || value == House.i.roomCam || value == House.i.m_firstCamera || value == House.i.m_secondCamera)) {
				loc = value == House.i.yardCam ? Locale.Yard : Locale.Room;
				// the place shown already (House.Start after House.Enter) is not entered again
				if (old == value && oldLoc == loc) return;
				if (old != null && oldLoc == Locale.Room) House.i.LeaveRoom();
				if (old != null && oldLoc == Locale.Yard) House.i.LeaveYard();
				if (loc == Locale.Room) House.i.EnterRoom();
				else House.i.EnterYard();
			} else if (BeautyPark.i != null && value == BeautyPark.i.cam) {
				LeaveHouse(oldLoc);
				loc = BeautyPark.loc;
			} else if (Park.i != null && value == Park.i.cam) {
				// the park sets the place itself as it starts
				LeaveHouse(oldLoc);
			}
		}
	}

	private void LeaveHouse(Locale oldLoc) {
		if (House.i == null) return;
		if (oldLoc == Locale.Room) House.i.LeaveRoom();
		if (oldLoc == Locale.Yard) House.i.LeaveYard();
	}

	/// <summary>Builds the player's pets; they are ready when the scene loads.</summary>
	public void AdoptDog() {
		DogMgr.i.BldIAllDog();
		Checker.i.AdoptOk();
	}

	/// <summary>Loads the scenes of the home: Ref loads Ui, which loads House.</summary>
	public void LoadScene() {
		Native.i.LoadLv("Ref");
	}

	/// <summary>All scenes are ready: the loading screen hides and the game is entered.</summary>
	public void EnterScene() {
		isEnterGame = true;
		if (LoadUi.i != null) LoadUi.i.Hide();
		FixUi.i.OnEnterGame();
		House.i.Enter();
		SoundManager.Instance.PlayMusic();
		AchieveManager.SendGetMsg(DataFactory.MyUserId);
		// the login told of rewards to take today ("t_r"): the reward screen opens
		if (DataFactory.MyUserData.rwdTimes > 0) BaseUI.LoadLevel(BaseUI.RWD_UI);
		// and the server's ad (AdUi.setURL at the login), unless the player asked not to see it again
		AdUi.OpenUI();
		StartCoroutine(Poll());
		Debug.Log("[Global.EnterScene] " + DataFactory.MyUserData.NickName + " entered " + loc);
	}

	/// <summary>Each frame: the queue of pictures and files to download moves on.</summary>
	void Update() {
		GameUtils.Update();
	}

	/// <summary>Seconds between two polls of the server.</summary>
	public const float POLL_SPAN = 60f;

	/// <summary>While in the game, the server is polled for the online time and a change of day.</summary>
	private IEnumerator Poll() {
		while (isEnterGame) {
			yield return new WaitForSeconds(POLL_SPAN);
			GameUtils.SendMsg(ProtocolConstants.PollerConst.MSG_VAL, ProtocolConstants.PollerConst.CMD_NEW);
		}
	}

	/// <summary>The server's day changed: the player's data is asked for again.</summary>
	public void ChgDay() {
		isDay = IsDayTime(BaseData.nowServerDateTime);
		JSONObject send = new JSONObject();
		send.Add("m", ProtocolConstants.ActType.ACTTYPE_USER_DATA);
		send.Add("client_flag", "200");
		send.Add("uqr", Native.i.UniqueId());
		GameUtils.SendMsg(send);
	}

	/// <summary>Leaving home is not allowed while the guide runs or before the game is entered.</summary>
	public bool IsForbidOut() {
		return !isEnterGame || TaskManager.IsOnGuide;
	}

	/// <summary>Hides the home's toolbars (another place takes the screen).</summary>
	public void UnactUi() {
		if (RMenuUi.i != null) RMenuUi.i.Unact();
	}
	/// <summary>Shows the home's toolbars again.</summary>
	public void RevertUi() {
		if (RMenuUi.i != null) RMenuUi.i.Revert();
	}
	/// <summary>Folds the right menu.</summary>
	public void FoldUi() {
		if (RMenuUi.i != null) RMenuUi.i.isAct = false;
	}

	/// <summary>Scales a dragged icon about its centre.</summary>
	public void ScaleIcon(GUITexture icon, float scale) {
		Rect r = icon.pixelInset;
		float w = r.width * scale, h = r.height * scale;
		icon.pixelInset = new Rect(r.x + (r.width - w) / 2, r.y + (r.height - h) / 2, w, h);
	}

	/// <summary>Back to the login screen: every manager forgets the player, the scenes go, and the start runs again.</summary>
	public void Logout() {
		StopAllCoroutines();
		Checker.LogoutGC();
		LoginAction.LogoutGC();
		BeanFactory.LogoutGC();
		HTTPBase.LogoutGC();
		LoadMgr.LogoutGC();
		BaseUI.LogoutGC();
		ItemMgr.LogoutGC();
		ShopMgr.LogoutGC();
		StorageMgr.LogoutGC();
		BeautyPark.LogoutGC();
		BeautyParkMgr.LogoutGC();
		FarmManager.LogoutGC();
		Friend.LogoutGC();
		PaintMgr.LogoutGC();
		PaintUi.LogoutGC();
		NPaintUI.LogoutGC();
		FamilyUI.LogouGC();
		MarketUI.GC();
		DogMgr.LogoutGC();
		ParkMgr.LogoutGC();
		Park.LogoutGC();
		EmailMng.LogoutGC();
		foreach (Transform t in transform) if (!own.Contains(t)) Destroy(t.gameObject);
		actCam = null;
		actBaseCam = null;
		isEnterGame = false;
		IsMyRoom = true;
		loc = Locale.None;
		LoginUi.isSwitch = true;
		StartFlow();
	}

	/// <summary>Empties the lookup tables before the item tables are read; they fill as ids are looked up.</summary>
	public static void InitMap() {
		subIdx.Clear();
		bonePlat.Clear();
	}

	/// <summary>
	/// Where an item sub type stands among the sub types of its type (0 for the first, 0x..1):
	/// the shop's tab 1 shows sub index 0 (the house's walls 0x701, the bones 0x601).
	/// </summary>
	public static int ItemSub2Idx(int sub) {
		int v;
		if (subIdx.TryGetValue(sub, out v)) return v;
		v = Mathf.Max(0, ((sub >> 20) & 0xF) - 1);
		subIdx[sub] = v;
		return v;
	}

	/// <summary>The platform a bone pack is sold on: its id without the pack number.</summary>
	public static int BoneId2Plat(int nId) {
		int v;
		if (bonePlat.TryGetValue(nId, out v)) return v;
		v = nId & 0x7FFF0000;
		bonePlat[nId] = v;
		return v;
	}

	/// <summary>
	/// Fills in what an item's hex id gives: its number, type, sub type and tab index (the shop's
	/// exceptions applied), and its definition from the item table.
	/// </summary>
	public static void ImproveItem(BaseItem item) {
		item.nId = Tool.Parse16(item.sId);
		item.sub = item.nId & 0x7FF00000;
		item.type = item.nId & 0x70000000;
		item.subIdx = ItemSub2Idx(item.sub);
		item.sTypeIdx = ItemType2ShopIdx(item.nId);
		ShopMgr.ParseSub(item);
		if (item.std == null) item.std = ItemMgr.i[item.sId];
	}

	/// <summary>
	/// The shop (and bag) category an item is listed under, by its type: clothes; food, drinks and
	/// toys; paint; the yard's crops, seeds and trees; the house; bones; the rest are props.
	/// </summary>
	public static int ItemType2ShopIdx(int nId) {
		int head = nId & 0x7F000000;
		if (head == ItemType.PAINT_CROP || head == ItemType.SEED || head == ItemType.TREE) return ShopMgr.YARD;
		switch (nId & 0x70000000) {
		case ItemType.DRESSABLE: return ShopMgr.DRESS;
		case ItemType.PLAYABLE:
		case ItemType.FOOD_DRINK: return ShopMgr.FEED;
		case ItemType.PAINTABLE: return ShopMgr.PAINT;
		case ItemType.HOUSEBLE: return ShopMgr.HOUSE;
		case ItemType.BONE: return ShopMgr.BONE;
		}
		return ShopMgr.PROP;
	}

} // Global
