using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The street scene: the park (Locale.Park, the neighbours' houses by house number, three to a
/// unit) or the beauty street (Locale.Buty, nine seats to a unit). The player's dog walks where
/// the finger points; near the edge the two units scroll past it and swap, and ParkMgr pages the
/// users in. Passers-by walk through the park. The scene is left when another place takes the
/// camera.
/// </summary>
public class Park : MouseGo
{
	public static Park i;
	public static Locale loc = Locale.None;
	public static int initRoomId = -1;                  // 进入公园时面对的门牌
	public static int bInitRoomId = -1;                 // 进入美容院时面对的座位
	static bool isLoadLv;

	const float PSR_TIME = 5f;                          // 过客间隔
	const int PSR_MAX = 3;                              // 同时的过客数

	public Transform cam;
	public Transform ground;                            // 可走的地面 (LAYER_DRAG)
	public Transform road;
	public Transform stdHead;                           // 过客头像模板
	public Texture2D roadTt;
	public Texture2D roadTtN;
	public Texture2D bRoadTt;
	public Texture2D msgTt;
	public Texture2D[] bChairTts;
	public CatParkUnit currUnit;
	public CatParkUnit nbUnit;

	public LinkedList<ParkDog> passers;                 //过客信息
	public float dogSpeed;                              //小狗当前速度
	public float dogMaxSpeed;
	public float dogMinSpeed;
	public float dogSpeedLen;
	public bool isUpdDog;                               //本帧是狗在走(街道不动)
	public NbType dogDir;
	public float dogPer;                                //狗的位置 / unitH
	public float dogEdgePer;                            //狗独自走的极值, 之外街道滚动
	public float mousePer;
	public float unitH;
	float prevPsrTime;

	float deltaH                                        //两个 unit 的间距
	{
		get { return loc == Locale.Buty ? 980.0f : 580.0f; }
	}
	float roomH
	{
		get { return loc == Locale.Buty ? CatParkUnit.B_ROOM_H : deltaH / CatParkUnit.ROOM_CNT; }
	}
	int centerSlot
	{
		get { return loc == Locale.Buty ? CatParkUnit.B_ROOM_H_CNT : CatParkUnit.ROOM_H_CNT; }
	}

	//============================================
	//        静态
	//============================================
	/// <summary>Goes to the park (Locale.Park) or the beauty street (Locale.Buty).</summary>
	public static void Act(object param)
	{
		Locale lo = (Locale)(int)param;
		if (isLoadLv)
		{
			if (lo == loc) return;
			// the street left goes at the end of the frame: it must not reset the place asked for now
			if (i != null) { i.Leave(); i = null; }
		}
		if (House.i.isCaming || Global.i.IsForbidOut()) return;
		isLoadLv = true;
		DataFactory.VisitUserId = string.Empty;
		Global.i.IsMyRoom = true;
		loc = lo;
		DarkUi.i.isAct = true;
		Native.i.LoadLv("Park");
	}

	/// <summary>The park is entered facing house id; isRdm picks any room of its unit.</summary>
	public static void FixNbPosi(int id, bool isRdm = false)
	{
		if (id < 1) return;
		initRoomId = isRdm ? UnitFirst(id, CatParkUnit.ROOM_CNT) + Random.Range(0, CatParkUnit.ROOM_CNT) : id;
	}

	/// <summary>The beauty street is entered facing seat id.</summary>
	public static void FixPyPosi(int id)
	{
		if (id < 1) return;
		bInitRoomId = id;
	}

	public static void iEnterPark() { if (i == null) return; i.EnterPark(); }
	public static void iEnterButy() { if (i == null) return; i.EnterButy(); }
	public static void iUpdUnit() { if (i == null) return; i.UpdUnit(); }

	public static void LogoutGC()
	{
		initRoomId = bInitRoomId = -1;
		loc = Locale.None;
		isLoadLv = false;
	}

	static int UnitFirst(int id, int cnt)
	{
		return (id - 1) / cnt * cnt + 1;
	}

	//============================================
	//        场景
	//============================================
	public void Awake()
	{
		i = this;
		if (cam.localPosition == Vector3.zero)
		{
			// 从街道前方看向房屋
			cam.localPosition = new Vector3(0, 60, 300);
			cam.localEulerAngles = new Vector3(0, 180, 0);
		}
		ground.gameObject.layer = Constants.LAYER_DRAG;
		BoxCollider bc = ground.GetComponent<BoxCollider>();
		if (bc == null) bc = ground.gameObject.AddComponent<BoxCollider>();
		bc.size = new Vector3(2000, 1, 600);
		if (bChairTts == null || bChairTts.Length < 3)
		{
			bChairTts = new Texture2D[3];
			for (int k = 0; k < 3; k++) bChairTts[k] = Resources.Load("park/chair" + (k + 1), typeof(Texture2D)) as Texture2D;
		}
		if (currUnit == null) currUnit = BldUnit(NbType.Curr.ToString());
		if (nbUnit == null) nbUnit = BldUnit(NbType.None.ToString());
	}

	/// <summary>
	/// A unit as the scene holds it: three rooms (the park) or the seat template and chair (the
	/// beauty street, which CatParkUnit clones); Awake runs once its content is in place.
	/// </summary>
	CatParkUnit BldUnit(string unitName)
	{
		GameObject go = new GameObject(unitName);
		go.SetActive(false);
		go.transform.parent = transform;
		go.transform.localPosition = Vector3.zero;
		CatParkUnit unit = go.AddComponent<CatParkUnit>();
		unit.byPass = Child(go.transform, "ByPass");
		unit.nums = new TextMesh[0];
		unit.bChair = Child(go.transform, "Chair");
		unit.bChairs = new Transform[0];
		unit.bChairTts = bChairTts;
		unit.bPlayer = BldRoom(go.transform, "Player", 0);
		unit.rooms = new CatUnitRoom[loc == Locale.Buty ? 0 : CatParkUnit.ROOM_CNT];
		for (int k = 0; k < unit.rooms.Length; k++)
		{
			unit.rooms[k] = BldRoom(go.transform, "0", (CatParkUnit.ROOM_H_CNT - k) * deltaH / CatParkUnit.ROOM_CNT);
		}
		go.SetActive(true);
		return unit;
	}

	CatUnitRoom BldRoom(Transform parent, string roomName, float x)
	{
		Transform t = Child(parent, roomName);
		t.localPosition = new Vector3(x, 0, 0);
		t.gameObject.layer = Constants.LAYER_ITEM;      // 点房子显示信息
		t.gameObject.AddComponent<BoxCollider>().size = new Vector3(100, 100, 20);
		CatUnitRoom r = t.gameObject.AddComponent<CatUnitRoom>();
		r.msgBox = Child(t, "MsgBox");
		r.tktNum = Child(t, "TktNum").gameObject.AddComponent<TextMesh>();
		r.numNum = Child(t, "NumNum").gameObject.AddComponent<TextMesh>();
		return r;
	}

	static Transform Child(Transform parent, string childName)
	{
		GameObject go = new GameObject(childName);
		go.layer = parent.gameObject.layer;
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		return go.transform;
	}

	public void Start()
	{
		unitH = 110.0f;
		dogEdgePer = 0.3f;
		dogMaxSpeed = 180.0f;
		dogMinSpeed = 0.3f * dogMaxSpeed;
		dogSpeedLen = dogMaxSpeed - dogMinSpeed;
		passers = new LinkedList<ParkDog>();
		prevPsrTime = Time.time;
		Dress();
		Global.i.actCamera = cam;
		Global.i.loc = loc;
		Global.i.UnactUi();
		IconViewMng.i.OnPark();
		if (loc == Locale.Buty)
		{
			FixUi.i.OnButy();
			UserUi.i.OnButy();
		}
		else
		{
			FixUi.i.OnPark();
			UserUi.i.OnPark();
		}
		if (DogMgr.i.iDog == null)
		{
			DogMgr.i.BldIDog(DataFactory.GetData<GameData>(DogMgr.myNowActName));
		}
		if (DogMgr.i.iDog != null)
		{
			InitDog(DogMgr.i.iDog, -1);
			DogMgr.i.ScaleIDog();
			dogPer = DogMgr.i.iDog.position.x / unitH;
		}
		DogStop();
		if (loc == Locale.Buty) ParkMgr.i.InitPy();
		else
		{
			ParkMgr.i.InitNb();
			Friend.Act();                               // 公园底部的好友列表
		}
	}

	void EnterPark()
	{
		int first = UnitFirst(initRoomId, CatParkUnit.ROOM_CNT);
		EnterAt(first, initRoomId - first);
	}

	void EnterButy()
	{
		int first = Mathf.Max(1, bInitRoomId - CatParkUnit.B_ROOM_H_CNT);
		EnterAt(first, bInitRoomId - first);
	}

	/// <summary>Shows the unit starting at id first, with room slot in front of the dog.</summary>
	void EnterAt(int first, int slot)
	{
		SetX(currUnit, (slot - centerSlot) * roomH);
		currUnit.Init(first);
		nbUnit.UpdType(NbType.None);
		DarkUi.i.isAct = false;
		SoundManager.Instance.PlayMusic();
		if (NbInfo.i != null && slot >= 0 && slot < currUnit.rooms.Length)
		{
			NbInfo.i.Toggle(currUnit.rooms[slot].transform, false);
		}
	}

	void UpdUnit()
	{
		currUnit.UpdRoom();
		nbUnit.UpdRoom();
	}

	void Dress()
	{
		Texture t;
		if (loc == Locale.Buty) t = bRoadTt;
		else if (Constants.isFest) t = Store.i.GetFestTt("park/road");
		else t = Global.i.isDay ? roadTt : roadTtN;
		road.GetComponent<Renderer>().sharedMaterial.mainTexture = t;
		if (loc == Locale.Park)
		{
			currUnit.DressSpecial();
			nbUnit.DressSpecial();
		}
	}

	public void Update()
	{
		// 其他地方拿走了镜头: 离开街道
		if (Global.i.actCamera != cam)
		{
			Leave();
			return;
		}
		if (dogDir == NbType.Prev || dogDir == NbType.Next)
		{
			UpdDogGo();
		}
		UpdPasser();
	}

	public void Leave()
	{
		GameObject root = transform.root.gameObject;
		Object.Destroy(root == Global.i.gameObject ? gameObject : root);
		enabled = false;
	}

	public void OnDestroy()
	{
		if (passers != null)
		{
			foreach (ParkDog psr in new List<ParkDog>(passers)) psr.Gc();
			passers.Clear();
		}
		if (currUnit != null) currUnit.Gc();
		if (nbUnit != null) nbUnit.Gc();
		if (i == this)
		{
			i = null;
			isLoadLv = false;
			loc = Locale.None;
		}
	}

	//============================================
	//        鼠标
	//============================================
	public override void MouseDown(Transform tf, Vector3 posi)
	{
		if (NbInfo.i != null && NbInfo.i.dog != null) NbInfo.i.Unact();
		if (tf.gameObject.layer == Constants.LAYER_DRAG)
		{
			if (CatShopUI.IsOpen) return;
			if (FixUi.i.menuParkVisible) FixUi.i.OnClickParkMenu();
			DogGo(posi);
		}
	}

	public override void MouseMove(Transform tf, Vector3 posi)
	{
		if (tf.gameObject.layer == Constants.LAYER_DRAG && !CatShopUI.IsOpen)
		{
			DogGo(posi);
		}
	}

	public override void MouseUp(Transform tf, Vector3 posi)
	{
		if (tf.gameObject.layer == Constants.LAYER_DRAG)
		{
			DogStop();
		}
		else if (tf.gameObject.layer == Constants.LAYER_ITEM && NbInfo.i != null)
		{
			NbInfo.i.Toggle(tf, true);
		}
		else if (tf.gameObject.layer == Constants.LAYER_DOG && NbInfo.i != null && tf.GetComponentInParent<CatUnitRoom>() != null)
		{
			// a tap on a seated pet is a tap on its seat
			NbInfo.i.Toggle(tf.GetComponentInParent<CatUnitRoom>().transform, true);
		}
	}

	//============================================
	//        狗
	//============================================
	public void InitDog(Transform dog, int dir)
	{
		dog.position = new Vector3(transform.position.x, transform.position.y, 40);
		dog.eulerAngles = 90 * dir * Vector3.up;
		dog.localScale = new Vector3(0.8f, 0.8f, 0.8f);
	}

	/// <summary>Walk pace from |speed|: dogMinSpeed gives 0, dogMaxSpeed 1.</summary>
	public void DogGoFreq(BaseDogScript model, float speed)
	{
		if (model == null) return;
		model.ParkGo((Mathf.Abs(speed) - dogMinSpeed) / dogSpeedLen);
	}

	/// <summary>The finger's offset from the screen centre (-0.5..0.5) is where the dog heads.</summary>
	void DogGo(Vector3 posi)
	{
		mousePer = 0.5f - posi.x / Screen.width;
		UpdDogSpeed();
	}

	void DogStop()
	{
		if (DogMgr.i.iDogScript != null) DogMgr.i.iDogScript.ParkStand();
		dogDir = NbType.None;
		dogSpeed = 0.0f;
		mousePer = 0.0f;
	}

	/// <summary>The street ends (or is still loading) on the way the dog goes.</summary>
	public void ForbidGo()
	{
		NoticeUi.iNote(LocalLang.Park.end);
		nbUnit.UpdType(NbType.None);
	}

	void UpdDogSpeed()
	{
		// Speed follows the gap between finger and dog; small reversals are ignored.
		float inc = 2 * (mousePer - dogPer) * dogMaxSpeed;
		if (inc * dogSpeed >= 0 || Mathf.Abs(inc) > 8.0f) dogSpeed = inc;
		if (dogSpeed > 0)
		{
			dogDir = NbType.Prev;
			dogSpeed = Mathf.Clamp(dogSpeed, dogMinSpeed, dogMaxSpeed);
		}
		else
		{
			dogDir = NbType.Next;
			dogSpeed = Mathf.Clamp(dogSpeed, -dogMaxSpeed, -dogMinSpeed);
		}
		DogGoFreq(DogMgr.i.iDogScript, dogSpeed);
	}

	bool PrevBan
	{
		get { return loc == Locale.Buty ? ParkMgr.i.bIsPrevBan : ParkMgr.i.isPrevBan; }
		set { if (loc == Locale.Buty) ParkMgr.i.bIsPrevBan = value; else ParkMgr.i.isPrevBan = value; }
	}
	bool NextBan
	{
		get { return loc == Locale.Buty ? ParkMgr.i.bIsNextBan : ParkMgr.i.isNextBan; }
		set { if (loc == Locale.Buty) ParkMgr.i.bIsNextBan = value; else ParkMgr.i.isNextBan = value; }
	}
	bool HasId(int id)
	{
		return loc == Locale.Buty ? ParkMgr.i.HasPy(id) : ParkMgr.i.HasNb(id);
	}

	/// <summary>
	/// Prev (lower numbers) lies toward +x. The dog walks alone within dogEdgePer of the centre;
	/// past it the units scroll the other way, the neighbour unit joins on the side coming into
	/// view and the two swap once it is nearer the centre.
	/// </summary>
	void UpdDogGo()
	{
		isUpdDog = false;
		Transform dog = DogMgr.i.iDog;
		if (dog == null)
		{
			DogStop();
			return;
		}
		bool prev = dogDir == NbType.Prev;
		if (prev) NextBan = false;
		else PrevBan = false;
		if (prev ? PrevBan : NextBan) return;
		dog.eulerAngles = (prev ? 90 : -90) * Vector3.up;

		float step = Time.deltaTime * dogSpeed;
		float per = (dog.position.x + step) / unitH;
		if (Mathf.Abs(per) <= dogEdgePer)
		{
			Vector3 p = dog.position;
			p.x += step;
			dog.position = p;
			dogPer = per;
			UpdDogSpeed();
			isUpdDog = true;
			return;
		}

		// the end rooms may not pass the dog while nothing lies beyond them
		float edgeX = centerSlot * roomH;
		float delta = GetX(currUnit) - step;
		if (prev)
		{
			ParkMgr.i.UpdPrevNbPy(currUnit.minId);
			if (delta <= -edgeX && !HasId(currUnit.minId - 1))
			{
				SetX(currUnit, -edgeX);
				PrevBan = true;
				ForbidGo();
				return;
			}
		}
		else
		{
			ParkMgr.i.UpdNextNbPy(currUnit.maxId);
			if (delta >= edgeX && !HasId(currUnit.maxId + 1))
			{
				SetX(currUnit, edgeX);
				NextBan = true;
				ForbidGo();
				return;
			}
		}
		SetX(currUnit, delta);
		UpdDogSpeed();
		if (delta < 0) UpdNbUnit(NbType.Prev, delta + deltaH, currUnit.minId - 1);
		else if (delta > 0) UpdNbUnit(NbType.Next, delta - deltaH, currUnit.maxId + 1);
		if (nbUnit.type != NbType.None && Mathf.Abs(GetX(nbUnit)) < Mathf.Abs(delta))
		{
			CatParkUnit unit = currUnit;
			currUnit = nbUnit;
			nbUnit = unit;
			currUnit.UpdType(NbType.Curr);
			nbUnit.UpdType(delta < 0 ? NbType.Next : NbType.Prev);
		}
		ToggleNearest(dog.position.x);
	}

	void UpdNbUnit(NbType type, float x, int id)
	{
		SetX(nbUnit, x);
		if (nbUnit.TryUpd(type)) nbUnit.UpdRoom(id);
	}

	/// <summary>Shows the info of the room in front of the dog.</summary>
	void ToggleNearest(float x)
	{
		if (NbInfo.i == null) return;
		CatUnitRoom best = null;
		float dist = float.MaxValue;
		foreach (CatParkUnit unit in new CatParkUnit[] { currUnit, nbUnit })
		{
			if (unit.type == NbType.None) continue;
			foreach (CatUnitRoom r in unit.rooms)
			{
				if (r == null || r.name == "0" || !r.gameObject.activeInHierarchy) continue;
				float d = Mathf.Abs(r.transform.position.x - x);
				if (d < dist)
				{
					dist = d;
					best = r;
				}
			}
		}
		if (best != null) NbInfo.i.Toggle(best.transform, false);
	}

	static float GetX(Component c)
	{
		return c.transform.localPosition.x;
	}
	static void SetX(Component c, float x)
	{
		Vector3 p = c.transform.localPosition;
		p.x = x;
		c.transform.localPosition = p;
	}

	//============================================
	//        过客
	//============================================
	/// <summary>Walks the passers-by and lets the next one in (users the neighbour pages named).</summary>
	void UpdPasser()
	{
		foreach (ParkDog psr in new List<ParkDog>(passers)) psr.Update();
		if (loc != Locale.Park || passers.Count >= PSR_MAX || Time.time - prevPsrTime < PSR_TIME) return;
		if (ParkMgr.i.passers.Count == 0) return;
		prevPsrTime = Time.time;
		ParkMgr.i.ReqNbInfo(ParkMgr.i.passers.Dequeue(), BldPasser);
	}

	void BldPasser(JSONObject jo)
	{
		if (i != this || jo.GetRecd<string>("rm") != "0") return;
		User u = new User(jo);
		if (u.state != UserState.Live || CommonUtils.IsEmpty(u.sId) || u.sId == DataFactory.MyUserId) return;
		GameData gd = DataFactory.GetData<UserData>(u.sId).GetGameData(u.dId);
		gd.Init(u.sId);
		gd.UserId = u.sId;
		gd.dogId = u.dId;
		gd.TypeStr = "BorderCollie";
		gd.Name = u.dNick;
		gd.type = u.dType;
		gd.IsBoy = u.dIsBoy;
		DataFactory.SetData(gd.key, gd);
		if (DogMgr.i.GetDog(gd.key) != null) return;
		ParkDog psr = new ParkDog(gd);
		psr.u = u;
		passers.AddLast(psr);
	}

	//============================================
	//        自己的小屋装饰
	//============================================
	CatUnitRoom GetMyHouse()
	{
		User me = ParkMgr.i.me;
		if (me == null) return null;
		foreach (CatParkUnit unit in new CatParkUnit[] { currUnit, nbUnit })
		{
			if (unit.users == null) continue;
			for (int k = 0; k < unit.users.Length && k < unit.rooms.Length; k++)
			{
				if (unit.users[k] == me) return unit.rooms[k];
			}
		}
		return null;
	}

	/// <summary>The player's house in the park wears these items.</summary>
	public void DecorateMyHouse(Dictionary<int, List<BagItem>> dic)
	{
		User me = ParkMgr.i.me;
		if (me == null) return;
		me.houseInfoDic = dic;
		CatUnitRoom room = GetMyHouse();
		if (room != null) room.DecoratHouse(me);
	}

	/// <summary>One item on the player's house: a fixed part replaces its kind, a movable one joins it.</summary>
	public void DecorateMyHouse(BagItem item)
	{
		User me = ParkMgr.i.me;
		if (me == null || item == null) return;
		if (me.houseInfoDic == null) me.houseInfoDic = new Dictionary<int, List<BagItem>>();
		int key = BagMgr.i.ReCalcKeyHouse(CommonUtils.ParseInt16(item.sId) & 0x7ff00000);
		List<BagItem> list;
		if (!me.houseInfoDic.TryGetValue(key, out list) || !CatUnitRoom.CanMove(item.sId))
		{
			list = new List<BagItem>();
			me.houseInfoDic[key] = list;
		}
		list.RemoveAll(b => b.key == item.key);
		item.isUse = true;
		list.Add(item);
		DecorateMyHouse(me.houseInfoDic);
	}

	public void DecorateMyHouse(string sId)
	{
		BagItem item = new BagItem();
		item.sId = sId;
		item.nId = CommonUtils.ParseInt16(sId);
		item.key = sId;
		DecorateMyHouse(item);
	}

	/// <summary>The item just bought replaces its preview copy on the player's house.</summary>
	public void DealCacheDecorateHouse(BagItem item)
	{
		User me = ParkMgr.i.me;
		if (me == null || me.houseInfoDic == null || item == null) return;
		foreach (List<BagItem> list in me.houseInfoDic.Values)
		{
			list.RemoveAll(b => b.sId == item.sId && b.key != item.key);
		}
	}
}
