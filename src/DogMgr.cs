using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the pets shown in the scene: builds their models from GameData (skin and clothes),
/// places them in the house, dresses them in the shop and recycles them when the player moves.
/// Each model is named after its GameData key and carries a BaseDogScript.
/// </summary>
public class DogMgr
{
	/// <summary>Beds taken by sleeping pets, keyed by pet key.</summary>
	public static Dictionary<string, BagItem> bedDict = new Dictionary<string, BagItem>();
	/// <summary>Key of the player's pet that leads (walks out with the player).</summary>
	public static string myNowActName = string.Empty;
	/// <summary>Key of the player's selected pet.</summary>
	public static string mySltName = string.Empty;
	/// <summary>Key of the pet selected in the scene (may be the visited user's).</summary>
	public static string nowSltName = string.Empty;
	/// <summary>How the player's pets leave the place (House.OPT_*); OnHouse uses it once.</summary>
	public static int outOptType = House.OPT_NONE;

	const string MODEL_PATH = "DogRes/";
	const string BABY_ICON_PATH = "other/babyIcon";    // 生宝宝图标
	const float OUT_SCALE = 0.8f;                       // 公园/街道体型

	/// <summary>Every pet model in the scene, keyed by pet key.</summary>
	public Dictionary<string, Transform> AllDogs = new Dictionary<string, Transform>();
	public Transform iDog { get; private set; }
	public Transform oDog { get; private set; }
	public Transform dressDog { get; private set; }
	public int curLeadDogCount;

	HashSet<string> oKeys = new HashSet<string>();      // visited house's pets
	List<string> leadKeys = new List<string>();         // player's pets that went out together
	Vector3 dressBackPosi;
	Quaternion dressBackRot;

	static DogMgr _i;
	public static DogMgr i
	{
		get
		{
			if (_i == null) _i = new DogMgr();
			return _i;
		}
	}

	public static void LogoutGC()
	{
		if (_i != null) _i.GcAll();
		_i = null;
		bedDict.Clear();
		myNowActName = mySltName = nowSltName = string.Empty;
		outOptType = House.OPT_NONE;
	}

	public BaseDogScript iDogScript
	{
		get { return iDog != null ? iDog.GetComponent<BaseDogScript>() : null; }
	}

	/// <summary>The player's own pets in the scene.</summary>
	public int curActiveDogCount
	{
		get { return MyDogsInScene().Count; }
	}

	/// <summary>True when the player has no pet of his own that can go out.</summary>
	public bool IsNoDog
	{
		get
		{
			foreach (GameData d in DataFactory.MyUserData.dogDict.Values)
			{
				if (!d.isCared && IsFloor(d.store)) return false;
			}
			return true;
		}
	}

	/// <summary>True when the leading pet stands on the current floor.</summary>
	public bool HasCurFloorDog
	{
		get { return GetDog(myNowActName) != null; }
	}

	int CurFloor
	{
		get { return House.i != null ? House.i.m_nCurFloor : House.FLOOR_1; }
	}

	static bool IsFloor(int store)
	{
		return store == House.FLOOR_1 || store == House.FLOOR_2;
	}

	//============================================
	//        查询
	//============================================
	public Transform GetDog(string key)
	{
		Transform t;
		if (string.IsNullOrEmpty(key) || !AllDogs.TryGetValue(key, out t)) return null;
		return t;
	}

	public Transform GetNowSltDog()
	{
		return GetDog(nowSltName);
	}

	/// <summary>Key of the player's first pet living on the current floor, or empty.</summary>
	public string GetDogNowFloorFirst()
	{
		GameData first = null;
		foreach (GameData d in DataFactory.MyUserData.dogDict.Values)
		{
			if (d.isCared || d.store != CurFloor) continue;
			if (first == null || d.dogId < first.dogId) first = d;
		}
		return first == null ? string.Empty : first.key;
	}

	/// <summary>How many of the player's pets are looked after in the house of userId.</summary>
	public int GetCareDogCnt(string userId)
	{
		int nId = CommonUtils.ParseInt(userId);
		int cnt = 0;
		foreach (GameData d in DataFactory.MyUserData.dogDict.Values)
		{
			if (d.isCared && d.careId == nId) cnt++;
		}
		return cnt;
	}

	/// <summary>Counts the player's pets in the scene; they go out together.</summary>
	public void CalcLeadDogCount()
	{
		leadKeys = MyDogsInScene();
		curLeadDogCount = leadKeys.Count;
	}

	List<string> MyDogsInScene()
	{
		List<string> ret = new List<string>();
		foreach (string key in AllDogs.Keys)
		{
			if (!oKeys.Contains(key) && IsMine(key)) ret.Add(key);
		}
		return ret;
	}

	static bool IsMine(string key)
	{
		GameData d = DataFactory.GetData<GameData>(key);
		return (d != null && d.UserId == DataFactory.MyUserId) || DataFactory.MyUserData.careDogDict.ContainsKey(key);
	}

	/// <summary>Pets living in u's house on a floor: its own ones not looked after elsewhere, and
	/// the ones it looks after.</summary>
	static List<GameData> HouseDogs(UserData u, int floor)
	{
		List<GameData> ret = new List<GameData>();
		if (u == null) return ret;
		foreach (GameData d in u.dogDict.Values)
		{
			if (!d.isCared && d.store == floor) ret.Add(d);
		}
		foreach (GameData d in u.careDogDict.Values)
		{
			if (d.store == floor) ret.Add(d);
		}
		return ret;
	}

	//============================================
	//        创建
	//============================================
	/// <summary>Builds (or returns) the model of a pet and places it in the house.</summary>
	public BaseDogScript BldDog(GameData gd)
	{
		if (gd == null) return null;
		Transform dog = GetDog(gd.key);
		if (dog == null)
		{
			DogSkin skin;
			dog = BldModel(gd, Global.i.transform, out skin);
			dog.gameObject.AddComponent<BaseDogScript>();
			dog.gameObject.AddComponent<AiAnim>();
			AllDogs[gd.key] = dog;
			Place(dog);
			DogStand(dog);
			BldBabyIcon(dog, gd);
		}
		return dog.GetComponent<BaseDogScript>();
	}

	/// <summary>
	/// A pet expecting a baby (its baby time runs, BABY_ALL_MIN_VAL minutes at most) carries the
	/// breeding icon over its head; the icon opens the breeding screen once the time is over.
	/// </summary>
	void BldBabyIcon(Transform dog, GameData gd)
	{
		if (gd.babyTime > ProtocolConstants.DogData.BABY_ALL_MIN_VAL) return;
		GameObject icon = Store.i.GetGo(BABY_ICON_PATH, dog);
		icon.name = "babyIcon";
		icon.transform.localPosition = Vector3.up * 40;
		BabyIcon babyIcon = icon.GetComponent<BabyIcon>();
		if (babyIcon == null) babyIcon = icon.AddComponent<BabyIcon>();
		babyIcon.dogName = gd.key;
	}

	/// <summary>Builds the player's pet and makes it the leading one.</summary>
	public Transform BldIDog(GameData gd)
	{
		BaseDogScript bds = BldDog(gd);
		if (bds == null) return null;
		SetIDog(bds.transform);
		return bds.transform;
	}

	/// <summary>Builds every pet of the player's house on the current floor.</summary>
	public void BldIAllDog()
	{
		foreach (GameData d in HouseDogs(DataFactory.MyUserData, CurFloor))
		{
			BldDog(d);
		}
		Transform act = GetDog(myNowActName);
		if (act == null)
		{
			List<string> mine = MyDogsInScene();
			if (mine.Count > 0) act = GetDog(mine[0]);
		}
		SetIDog(act);
	}

	/// <summary>A pet shown in a beauty room: model, skin and clothes, no behaviour.</summary>
	public Transform BldButyDog(GameData gd, Transform parent, out DogSkin skin)
	{
		skin = null;
		if (gd == null) return null;
		Transform dog = BldModel(gd, parent, out skin);
		dog.localPosition = Vector3.zero;
		dog.localRotation = Quaternion.identity;
		return dog;
	}

	Transform BldModel(GameData gd, Transform parent, out DogSkin skin)
	{
		if (DogRef.i == null)
		{
			GameObject refGo = new GameObject("DogRef");
			refGo.transform.parent = Global.i.transform;
			refGo.AddComponent<DogRef>();
		}
		GameObject go = Store.i.GetGo(MODEL_PATH + gd.TypeStr);
		go.name = gd.key;
		go.layer = Constants.LAYER_DOG;
		go.transform.parent = parent;
		skin = go.AddComponent<DogSkin>();
		skin.Init(gd.skin, gd.type, gd.TypeStr);
		foreach (Renderer r in go.GetComponentsInChildren<Renderer>())
		{
			// 眼睛用眼睛材质，其余用皮肤材质
			r.material = r.name.ToLower().Contains("eye") && skin.eyeMat != null ? skin.eyeMat : skin.skinMat;
		}
		if (!CommonUtils.IsEmpty(gd.clothes))
		{
			foreach (string sId in gd.clothes.Split(','))
			{
				if (!CommonUtils.IsEmpty(sId)) Character.i.PutOnItem(go.transform, sId);
			}
		}
		go.transform.localScale = Vector3.one;
		return go.transform;
	}

	/// <summary>Sizes the leading pet for the street scenes.</summary>
	public void ScaleIDog()
	{
		if (iDog == null) return;
		iDog.localScale = Vector3.one * OUT_SCALE;
	}

	void SetIDog(Transform dog)
	{
		iDog = dog;
		if (dog == null) return;
		myNowActName = dog.name;
		if (CommonUtils.IsEmpty(mySltName)) mySltName = dog.name;
		if (GetNowSltDog() == null) nowSltName = dog.name;
	}

	void Place(Transform dog)
	{
		if (House.i == null || House.i.actScope == null) return;
		if (Global.i.loc != Locale.Room && Global.i.loc != Locale.Yard) return;
		Vector3 posi = House.i.RdmPosi();
		posi.y = House.i.GetDogYPos();
		dog.position = posi;
	}

	/// <summary>
	/// Fills the house just entered: the player's pets at home, or the visited user's pets and
	/// the player's leading pets on a visit. Pets coming through a door (outOptType) start at
	/// posi, the others spread over the place.
	/// </summary>
	public void OnHouse(Vector3 posi)
	{
		if (Global.i.IsMyRoom)
		{
			GcOAllDog();
			BldIAllDog();
		}
		else
		{
			foreach (GameData d in HouseDogs(DataFactory.OUserData, CurFloor))
			{
				if (AllDogs.ContainsKey(d.key)) continue;
				BldDog(d);
				oKeys.Add(d.key);
				if (oDog == null) oDog = GetDog(d.key);
			}
			foreach (string key in leadKeys)
			{
				if (!oKeys.Contains(key)) BldDog(DataFactory.GetData<GameData>(key));
			}
			Transform act = GetDog(myNowActName);
			if (act == null || oKeys.Contains(myNowActName))
			{
				act = BldIDog(DataFactory.GetData<GameData>(myNowActName));
			}
			SetIDog(act);
		}
		foreach (Transform d in AllDogs.Values)
		{
			Place(d);
			DogStand(d);
		}
		if (iDog != null && outOptType != House.OPT_NONE)
		{
			Vector3 p = posi;
			p.y = House.i.GetDogYPos();
			iDog.position = p;
		}
		outOptType = House.OPT_NONE;
	}

	//============================================
	//        动作
	//============================================
	public void DogStand(Transform dog)
	{
		if (dog == null) return;
		BaseDogScript bds = dog.GetComponent<BaseDogScript>();
		if (bds != null) bds.ClearTarget();
		AnimationManager.GetInstance(dog.name).PlayTargetAnimation(dog.GetComponent<Animation>(), "stand");
	}

	//============================================
	//        换装
	//============================================
	/// <summary>Takes the pet to the dressing spot; it becomes the leading pet.</summary>
	public void OnDress(string key)
	{
		Transform dog = GetDog(key);
		if (dog == null) return;
		if (dressDog != dog)
		{
			OutDress();
			dressDog = dog;
			dressBackPosi = dog.position;
			dressBackRot = dog.rotation;
		}
		SetIDog(dog);
		mySltName = key;
		ResetDress();
	}

	/// <summary>Every pet in the scene wears its own clothes again.</summary>
	public void OnDressAll()
	{
		foreach (Transform d in AllDogs.Values)
		{
			if (d != null) Character.i.Reset(d.name);
		}
	}

	/// <summary>The dressed pet goes back where it stood.</summary>
	public void OutDress()
	{
		if (dressDog == null) return;
		dressDog.position = dressBackPosi;
		dressDog.rotation = dressBackRot;
		DogStand(dressDog);
		dressDog = null;
	}

	/// <summary>Puts the dressed pet in the dressing pose again.</summary>
	public void ResetDress()
	{
		if (dressDog == null || House.i == null) return;
		Vector3 posi = Global.i.loc == Locale.Yard ? House.i.dogDressYardPos : House.i.dogDressRoomPos;
		posi.y = House.i.GetDogYPos();
		dressDog.position = posi;
		dressDog.eulerAngles = 180 * Vector3.up;                // 面向镜头
		DogStand(dressDog);
	}

	/// <summary>Dresses the next of the player's pets in the scene.</summary>
	public void SwitchDress()
	{
		List<string> mine = Global.i.IsMyRoom ? MyDogsInScene() : leadKeys;
		if (mine.Count < 2) return;
		int idx = dressDog == null ? -1 : mine.IndexOf(dressDog.name);
		string next = mine[(idx + 1) % mine.Count];
		if (dressDog != null) Character.i.Reset(dressDog.name);
		OnDress(next);
	}

	//============================================
	//        回收
	//============================================
	public void GcDog(string key)
	{
		Transform dog = GetDog(key);
		AllDogs.Remove(key ?? string.Empty);
		oKeys.Remove(key ?? string.Empty);
		if (dog == null) return;
		if (dog == iDog) iDog = null;
		if (dog == oDog) oDog = null;
		if (dog == dressDog) dressDog = null;
		DogSkin skin = dog.GetComponent<DogSkin>();
		Object.Destroy(dog.gameObject);
		DestroySkin(skin);
	}

	public void GcDog(BaseDogScript model)
	{
		if (model == null) return;
		GcDog(model.name);
	}

	/// <summary>Recycles every pet but the leading one.</summary>
	public void Gc()
	{
		foreach (string key in new List<string>(AllDogs.Keys))
		{
			if (GetDog(key) != iDog) GcDog(key);
		}
		oDog = null;
	}

	/// <summary>Recycles the player's pets (and the ones he looks after).</summary>
	public void GcAllMyDog()
	{
		foreach (string key in new List<string>(AllDogs.Keys))
		{
			if (!oKeys.Contains(key) && IsMine(key)) GcDog(key);
		}
	}

	/// <summary>Recycles the visited house's pets.</summary>
	public void GcOAllDog()
	{
		foreach (string key in new List<string>(oKeys))
		{
			GcDog(key);
		}
		oDog = null;
	}

	public void GcButyDog(Transform bDog, DogSkin bSkin)
	{
		if (bDog != null) Object.Destroy(bDog.gameObject);
		DestroySkin(bSkin);
	}

	void GcAll()
	{
		foreach (string key in new List<string>(AllDogs.Keys))
		{
			GcDog(key);
		}
	}

	static void DestroySkin(DogSkin skin)
	{
		if (skin == null) return;
		if (skin.skinMat != null) Object.Destroy(skin.skinMat);
		if (skin.eyeMat != null) Object.Destroy(skin.eyeMat);
	}
}
