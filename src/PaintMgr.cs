/*
 * Keeps one shared manager that places furniture-type bag items into the house scene on fixed cell
 * grids, one each for the floor, the pool-side area and the wall. Items with a grid footprint are
 * built from loaded models, registered by item key and positioned from their column and row. The
 * current target item picks the active grid, and the move methods scan for a free cell to mark it.
 * Items with a negative footprint width instead retexture or toggle pre-existing scene transforms,
 * stored per category and floor. Transforms flagged as expiring are redrawn each frame with a
 * special material.
 */
using UnityEngine;
using System.Collections.Generic;

public class PaintMgr
{
	#region define

	/// <summary>
	/// Dropping the instance makes the next access of `i` build a new manager and rerun Init
	/// against whatever House is loaded then.
	/// </summary>
	public static void LogoutGC()
	{
		_i = null;
	}

	/// <summary>
	/// Default item ids that ResetWallFloor resolves through ItemMgr to restore the stock wall,
	/// floor and curtain textures.
	/// </summary>
	const string DFT_WALL_ID = "40800001";
	const string DFT_FLOOR_ID = "40900001";
	const string DFT_CURTAIN_ID = "40600002";
	const string DFT_FENCE_ID = "";

	/// <summary>
	/// Grid-placed items and their scene transforms, both keyed by item key; SetData and DelData
	/// keep the two in step.
	/// </summary>
	Dictionary<string, BagItem> items;
	Dictionary<string, Transform> tfs;

	/// <summary>
	/// Non-grid items and their fixed scene transforms, keyed first by category (`sub`) and then by
	/// floor number (1 or 2).
	/// </summary>
	Dictionary<int, Dictionary<int, BagItem>> oItems;
	Dictionary<int, Dictionary<int, Transform>> oTfs;

	/// <summary>
	/// Expiring transforms and their meshes, keyed by transform name, which GenItem sets to the
	/// item key so DelExpire(item.key) finds them.
	/// </summary>
	Dictionary<string, Transform> eTfs;
	Dictionary<string, Mesh> eMeshs;

	/// <summary>
	/// fMap2 mirrors fMap for the second floor, so floor items on each level occupy separate cells.
	/// </summary>
	Transform[,] fMap;		//2个格子墙地图
    Transform[,] fMap2;
	int fMaxH;
	int fMaxV;
	float fDelta;
	float fHalfD;
	float fEdgeH;
	float fEdgeV;

	/// <summary>
	/// Grid for items whose std.inSpace is 2 and for the bathroom categories; same cell size and
	/// column origin as the floor grid, but a different row origin.
	/// </summary>
	Transform[,] yMap;
	int yMaxH;
	int yMaxV;
	float yDelta;
	float yHalfD;
	float yEdgeH;
	float yEdgeV;

	/// <summary>
	/// Wall grid with finer 13-unit cells; rows run downward from wEdgeV, and every item sits at
	/// depth wEdgeZ.
	/// </summary>
	Transform[,] wMap;
	int wMaxH;
	int wMaxV;
	float wDelta;
	float wHalfD;
	float wEdgeH;
	float wEdgeV;
	float wEdgeZ;

	/// <summary>
	/// Marker stored in reserved cells; because it is neither null nor any item's transform,
	/// EnablePlace treats those cells as occupied.
	/// </summary>
	Transform fixTf;

	/// <summary>
	/// Grid and bounds currently in use, chosen by SwitchMap from the target item; null with zero
	/// bounds while there is no target.
	/// </summary>
	Transform[,] map;
	int maxH;
	int maxV;

	/// <summary>
	/// Maps special item ids to component types; only key presence is checked, and GenItem adds the
	/// components through its own switch.
	/// </summary>
	private Dictionary<string, System.Type> typeDict = new Dictionary<string, System.Type>();

	#endregion

	#region property

	public Transform tarTf
	{
		get{ return _tarTf; }
	}

	public BagItem tarItem
	{
		get{ return _tarItem; }
	}

	public Mesh tarMesh
	{
		get{ return _tarMesh; }
	}

	#endregion

	#region instance

	private static PaintMgr _i;

	private Transform _tarTf;
	private BagItem _tarItem;
	private Mesh _tarMesh;
	/// <summary>
	/// Game objects waiting for a texture, keyed by texture id, so one download can refresh every
	/// object that asked for it.
	/// </summary>
	private Dictionary<string, List<GameObject>> goTxtDict = new Dictionary<string, List<GameObject>>();

	private PaintMgr()
	{
	}

	/// <summary>
	/// Lazily created on first access; Init runs immediately and needs the House scene to exist.
	/// </summary>
	public static PaintMgr i
	{
		get
		{
			if (_i == null)
			{
				_i = new PaintMgr();
				_i.Init();
			}
			return _i;
		}
	}

	#endregion
	/// <summary>
	/// Grid constants are in world units. Example for a floor item with h=2, v=3 and std.h=2: x =
	/// 464 - 2*32 - 2*16 = 368, z = -250 + 3*32 = -154.
	/// </summary>
	private void Init()
	{
		fMaxH = 29;
		fMaxV = 6;
		fDelta = 32;
		fHalfD = fDelta / 2;
		fEdgeH = 464f;
		fEdgeV = -250f;

        wMaxH = 70;
        wMaxV = 8;
        wDelta = 13;
        wHalfD = wDelta / 2;
        wEdgeH = 454;
        wEdgeV = 120;
		wEdgeZ = -280;

		yMaxH = 29;
        yMaxV = 11;
        yDelta = 32;
        yHalfD = yDelta / 2;
        yEdgeH = 464;
        yEdgeV = -1500;

		eTfs = new Dictionary<string, Transform>();
		eMeshs = new Dictionary<string, Mesh>();

		items = new Dictionary<string, BagItem>();
		tfs = new Dictionary<string, Transform>();

		oItems = new Dictionary<int, Dictionary<int, BagItem>>(5);
		oTfs = new Dictionary<int, Dictionary<int, Transform>>(oItems.Count);

		if (House.i == null)
		{
			Debug.LogError("[PaintMgr.Init] House scene isn't loaded");
		}

		// The door transform becomes the reserved-cell marker, so InitMap must run after this
		// assignment.
		fixTf = House.i.door;

		InitMap();
		UpdateOTF();

		//宠物
		typeDict.Add("40a50001", typeof(Fuwa));
		typeDict.Add("40a50002", typeof(Fuwa));
		//array
		typeDict.Add("40a50003", typeof(Crystal));
		typeDict.Add("40a50004", typeof(Crystal));
	}

    public bool ContainsCompenent(string itemId)
    {
        return typeDict.ContainsKey(itemId);
    }

    public bool IsType(string itemId, System.Type t)
    {
        if (!ContainsCompenent(itemId))
        {
            return false;
        }
        return typeDict[itemId] == t;
    }

	/// <summary>
	/// Registers the fixed scene transforms for each non-grid category on floors 1 and 2; the
	/// message box and fence use the same transform on both floors.
	/// </summary>
	public void UpdateOTF()
	{
		//1
		SetOTf(0x40600000, 1, House.i.m_firstCurtain);
		SetOTf(0x40b00000, 1, House.i.msgBox);
		SetOTf(0x40800000, 1, House.i.m_firstWall);
		SetOTf(0x40900000, 1, House.i.m_firstFloor);
		SetOTf(0x41000000, 1, House.i.fence);
		SetOTf(0x41300000, 1, House.i.m_firstMenlian);
		//2
		SetOTf(0x40600000, 2, House.i.m_secondCurtain);
		SetOTf(0x40b00000, 2, House.i.msgBox);
		SetOTf(0x40800000, 2, House.i.m_secondWall);
		SetOTf(0x40900000, 2, House.i.m_secondFloor);
		SetOTf(0x41000000, 2, House.i.fence);
		SetOTf(0x41300000, 2, House.i.m_secondMenlian);

	}

	#region inner structure

	void InitMap()
	{
		// Fresh arrays are all null, so every cell starts free; the loops below then reserve fixed
		// blocks with fixTf.
		fMap = new Transform[fMaxH, fMaxV];
		fMap2 = new Transform[fMaxH, fMaxV];
		yMap = new Transform[yMaxH, yMaxV];
		wMap = new Transform[wMaxH, wMaxV];

        // 屏蔽门的占位
        for (int i = 11; i < 13; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                fMap[i, j] = fixTf;
                fMap2[i, j] = fixTf;
            }
        }

        //屏蔽冤大头机器狗
        for (int i = 26; i < 31; i++)
        {
            for (int j = 1; j < wMaxV; j++)
            {
                wMap[i, j] = fixTf;
            }
        }

        //屏蔽米兔灯
		for (int i = 32; i < 33; i++)
        {
            for (int j = 2; j < 5; j++)
            {
                wMap[i, j] = fixTf;
            }
        }

        //留大厅门
        for (int i = 35; i < 52; i++)
        {
            for (int j = 1; j < wMaxV; j++)
            {
                wMap[i, j] = fixTf;
            }
        }

        //泳池门
        for (int i = 14; i < 18; i++)
        {
            for (int j = 2; j < 4; j++)
            {
                yMap[i, j] = fixTf;
            }
        }
	}

	#endregion

	#region has

	bool HasData(string key)
	{
		return items.ContainsKey(key);
	}

	public bool HasTf(string key)
	{
		return tfs.ContainsKey(key);
	}

	/// <summary>
	/// True only when the category exists and holds an entry for that floor.
	/// </summary>
	bool HasOData(int sub, int floor)
	{
		bool isContains = oItems.ContainsKey(sub);
		if (isContains)
		{
			Dictionary<int, BagItem> dict = oItems[sub];
			isContains = dict.ContainsKey(floor);
		}
		return isContains;
	}

	public bool HasExpire(string key)
	{
		return eTfs.ContainsKey(key);
	}

	#endregion

	#region get

	Transform GetMap(int m, int n)
	{
		return map[m, n];
	}

	public BagItem GetData(string key)
	{
		return items.ContainsKey(key) ? items[key] : null;
	}

	/// <summary>
	/// Returns the first placed item of the category that is not, by reference, among notThis's
	/// values. For example, with two items of a category where the first is in notThis, the second
	/// is returned; null means none qualifies.
	/// </summary>
	public BagItem GetDataBySub(int sub, Dictionary<string, BagItem> notThis)
	{
		foreach (BagItem item in items.Values)
		{
			if (item.sub == sub)
			{
				if (notThis == null || notThis.Count <= 0)
				{
					return item;
				}
				else
				{
					bool isSame = false;
					foreach (BagItem item2 in notThis.Values)
					{
						if (item == item2)
						{
							isSame = true;
							break;
						}
					}
					
					if (!isSame)
					{
						return item;
					}
				}
				
			}
		}
		return null;
	}

	public Transform GetTf(string key)
	{
		if (!HasTf(key))
		{
			return null;
		}
		return tfs[key];
	}

	/// <summary>
	/// Throws when the category or floor is absent, so callers check HasOData first.
	/// </summary>
	BagItem GetOData(int sub, int floor)
	{
		return oItems[sub][floor];
	}

	/// <summary>
	/// Unlike GetOData, this returns null for any missing level instead of throwing.
	/// </summary>
	Transform GetOTf(int sub, int floor)
	{
		if (!oTfs.ContainsKey(sub) || oTfs[sub] == null || !oTfs[sub].ContainsKey(floor))
		{
			return null;
		}
		return oTfs[sub][floor];
	}

	Mesh GetEMesh(string key)
	{
		return eMeshs[key];
	}

	/// <summary>
	/// Falls back to parsing the key as a category number and reading the current floor's entry, so
	/// a non-grid key must be numeric and present.
	/// </summary>
	public BagItem GetAnyData(string key)
	{
		return HasData(key) ? GetData(key) : GetOData(int.Parse(key), House.i.m_nCurFloor);
	}

	#endregion

	#region set

	void SetMap(int m, int n, Transform tf)
	{
		map[m, n] = tf;
	}

	/// <summary>
	/// Overwrites any earlier transform under the same key; BldDetailItem relies on this to restore
	/// the placed transform.
	/// </summary>
	void SetData(Transform tf, BagItem item)
	{
		tfs[item.key] = tf;
		items[item.key] = item;
	}

	/// <summary>
	/// Stamps the floor onto the item so later UpdOther and DelItem calls can find it again.
	/// </summary>
	void SetOData(int sub, int floor, BagItem item)
	{
		item.m_nFloor = floor;
		if (!oItems.ContainsKey(sub) || oItems[sub] == null)
		{
			oItems[sub] = new Dictionary<int, BagItem>();
		}
		oItems[sub][floor] = item;
	}

	/// <summary>
	/// The log reads tf.name, so tf must be non-null.
	/// </summary>
	void SetOTf(int sub, int floor, Transform tf)
	{
		Debug.Log("[PaintMgr.SetOTf] sub = " + sub + ", floor = " + floor + ", tf = " + tf.name);
		if (!oTfs.ContainsKey(sub) || oTfs[sub] == null)
		{
			oTfs[sub] = new Dictionary<int, Transform>();
		}
		oTfs[sub][floor] = tf;
	}

	/// <summary>
	/// Keyed by tf.name; the mesh is cached so PostRender can draw it without looking it up again.
	/// </summary>
	void SetExpire(Transform tf, Mesh mesh)
	{
		eTfs[tf.name] = tf;
		eMeshs[tf.name] = mesh;
	}

	#endregion

	#region del

	void DelData(string key)
	{
		tfs.Remove(key);
		items.Remove(key);
	}

	void DelOData(int sub, int floor)
	{
		if (oItems.ContainsKey(sub) && oItems[sub].ContainsKey(floor))
		{
			oItems[sub].Remove(floor);
		}
	}

	public void DelExpire(string key)
	{
		eTfs.Remove(key);
		eMeshs.Remove(key);
	}

	#endregion

	#region out interface

	/// <summary>
	/// The public entry always allows a single asynchronous model fetch by passing first as true.
	/// </summary>
	public void LayoutItem(BagItem item, bool focus = false)
	{
		LayoutItem(item, true, focus);
	}

	void LayoutItem(BagItem item, bool first, bool focus = false)
	{
		Debug.Log("[PaintMgr.LayoutItem] key: " + item.key);
		// Items BagMgr refuses are reported by location and never reach the scene; outside Room
		// and Yard nothing is shown.
		if (!BagMgr.i.CanUse(item))
		{
            if (Global.i.loc == Locale.Room)
            {
				TipDlg.i.AlertMsg(LocalLang.PAINT_CANNOT_PLACE_AT_HOME);
			}
			else if (Global.i.loc == Locale.Yard)
			{
				TipDlg.i.AlertMsg(LocalLang.PAINT_CANNOT_PLACE_AT_YARD);
			}
            return;
        }

		Debug.Log("[PaintMgr.LayoutItem] CanUse : " + item.key);

		// A negative footprint width marks a non-grid item, which restyles a fixed scene transform
		// instead of spawning a model.
		if (item.std.h < 0)
		{
			UpdOther(item);
			return;
		}

		// An item already in the scene is only re-targeted, with the camera and UI updated, and is
		// not moved.
		if (HasTf(item.key))	// 是库中的物品
		{
			
            Transform tf = GetTf(item.key);
            SwitchTarCamUi(tf, item);
		}
		else	// 是从商城购买，直接放置
		{
            // GenItem returns null while the model is not cached; the fetch below then continues
            // in the string-keyed GenItemCallBack.
            Transform tf = GenItem(item, focus);
            if (tf != null)
            {
                GenItemCallBack(tf, item);
            }
            else if (first)
            {
                // The version comes from the resource table when the model is listed there,
                // otherwise it defaults to 1.
                string fbxLocaleKey = ResourceData.GetResourceKey(item.std.fbxId, ResourceType.paint);
                int ver = 1;
                if (LoadMgr.i.ResourceDic.ContainsKey(fbxLocaleKey))
                {
                    ver = LoadMgr.i.ResourceDic[fbxLocaleKey].version;
                }

				Store.i.GetRes<GameObject>(item.std.fbxId, ver, GenItemCallBack, item, true);
            }
		}
	}

    /// <summary>
    /// Loader callback: builds the fetched model the same way the synchronous path does, then hands
    /// over to the placement step.
    /// </summary>
    void GenItemCallBack(string path, object obj, object param)
    {
        BagItem item = param as BagItem;
        GameObject fbx = obj as GameObject;
        GenItem(fbx, item, false);
        GenItemCallBack(fbx.transform, item);
    }

	/// <summary>
	/// A new item is placed by a rightward scan from its current column; with h at -1 the scan
	/// starts at column 0 of row v.
	/// </summary>
	void GenItemCallBack(Transform tf, BagItem item)
	{
		tf.transform.parent = House.i.paintTier;
		SwitchTar(tf, item);

		if (LayoutRight())
		{
			BagMgr.i.HLightItem(item);
			NPaintUI.Act();
		}
		else
		{
			// When no free cell exists, the new object is destroyed and unregistered, the target
			// is cleared, and the player is told the area is full.
			Gc(tf);
			DelData(item.key);
			SwitchTar(null, null);
            NoticeUi.iNote(LocalLang.BagUi.fullPaint);
		}
	}

	/// <summary>
	/// Builds a display copy under tfParent on the given layer, reusing the model pipeline but
	/// leaving the real placement untouched.
	/// </summary>
	public Transform BldDetailItem(BagItem item, Transform tfParent, LayerMask layer)
    {
        GameObject go = null;

        go = Store.i.GetGo(item.std.fbxId, tfParent, layer);

        // Captured before GenItem, which re-registers the key to the copy.
        Transform placedTf = GetTf(item.key);
        Transform tf = GenItem(go, item, false);
        if (placedTf != null)
        {
            // Puts the scene instance back under the key; when the item was not placed, the copy
            // stays registered.
            SetData(placedTf, item);
        }

        // Resets the local transform to identity, replacing the fbxScale that GenItem applied.
        tf.localPosition = Vector3.zero;
        tf.localEulerAngles = Vector3.zero;
        tf.localScale = Vector3.one;

        return tf;
    }

	public Transform BldItem(BagItem item)
	{
		return BldItem(item, true);
	}

	/// <summary>
	/// Returns the placed transform only when the model was cached; after an asynchronous fetch it
	/// returns null and BldResCallback finishes the placement.
	/// </summary>
	public Transform BldItem(BagItem item, bool first)
	{
		Transform tf = GenItem(item, false);
		
		if (tf != null)
		{
			tf = BldItemCallBack(tf, item);
		}
		else if (first)
		{
			string fbxLocaleKey = ResourceData.GetResourceKey(item.std.fbxId, ResourceType.paint);
            int ver = 1;
            if (LoadMgr.i.ResourceDic.ContainsKey(fbxLocaleKey))
            {
                ver = LoadMgr.i.ResourceDic[fbxLocaleKey].version;
            }

			Store.i.GetRes<GameObject>(item.std.fbxId, ver, BldResCallback, item, true);
		}

		return tf;
	}

	private void BldResCallback(string path, object obj, object param)
	{
		BagItem item = param as BagItem;
		if (item == null)
		{
			Debug.Log("[PaintMgr.BldResCallback] item == null ");
			return;
		}
		
		if (null == obj)
		{
			return;
		}

		GameObject fbx = obj as GameObject;
		GenItem(fbx, item, false);
		BldItemCallBack(fbx.transform, item);
	}

	/// <summary>
	/// Places at the item's stored h and v without an occupancy check or camera move; the temporary
	/// target is needed because PlaceItem reads tarItem and tarTf.
	/// </summary>
	private Transform BldItemCallBack(Transform tf, BagItem item)
	{
		tf.transform.parent = House.i.paintTier;
		
		SetTar(tf, item);		//设置作为目标
		PlaceItem();
		SetTar(null, null);

		// Expiring items are registered here so PostRender draws their overlay.
		if (tf != null && item.isExpire) //for bag
		{
			PaintMgr.i.AddExpire(tf);
		}
		return tf;
	}

	//生成, 主要是为复用临时购买界面代码。购买时，如果是女娲就生成，否则不生成。
	Transform GenItem(BagItem item, bool focus = false)
	{
		GameObject go = Store.i.GetGo(item.std.fbxId, House.i.paintTier, Constants.LAYER_BLOCK);
		return GenItem(go, item, focus);
	}

	/// <summary>
	/// Prepares a model instance: name, scale, textures, collider, special components and cost
	/// icon, and then registers it under the item key.
	/// </summary>
	Transform GenItem(GameObject go, BagItem item, bool focus = false)
    {

        if (go == null)
        {
            Debug.LogWarning("item.std.fbxId not find!");
            return null;
        }

        Transform goTf = go.transform;
		BoxCollider bc = null;

        // The key as name is what lets Gc, MoneyManager and the expire tables find this object by
        // name.
        go.name = item.key;
		goTf.localScale = item.std.fbxScale * Vector3.one;

        // Removing the Animation component keeps imported clips from playing on placed furniture.
        if (go.GetComponent<Animation>() != null)
        {
            GameObject.Destroy(go.GetComponent<Animation>());
        }
		GenItemTextures(item, go, true);
        
        // Listed categories get a BoxCollider, the 0x41600000 category gets a BoxCollider plus
        // FlyItem, and every other category gets a MeshCollider.
        switch (item.sub)	// 这个是为了屏蔽布局动画显示闪一下
        {
			case 0x40400000:
			case 0x40700000:
			case 0x40a00000:
			case 0x40d00000:
			case 0x41200000:
			case 0x41500000:
				{
					bc = go.AddComponent<BoxCollider>();
				}
				break;
			case 0x41600000:	// 投影仪
                {
                    bc = go.AddComponent<BoxCollider>();
                    FlyItem fi = go.AddComponent<FlyItem>();
					fi.focus = focus;
                    fi.SetPos();
                }
				break;
			default:
				{
					MeshCollider mc = go.AddComponent<MeshCollider>();
				}
				break;
        }

        // Pairs with typeDict: only the ids registered in Init get a behaviour component.
        if (typeDict.ContainsKey(item.sId))
		{
			switch (item.sId)
			{
				case "40a50001": case "40a50002":
					{
                        go.AddComponent<Fuwa>();
					}
					break;
				case "40a50003": case "40a50004":
                    {
                        go.AddComponent<Crystal>();
                    }
                    break;
			}
		}

        switch (item.sub)
        {
            case 0x40d00000:	// 装饰画
                GetPicImg(false, goTf, item);
                break;
            case 0x40a00000:	// 落地灯
                {
                    // bc is non-null here because the first switch added a BoxCollider for this
                    // category. Only positive bcSize components override the fitted size; for
                    // example, bcSize (0, 50, 0) keeps x and z and sets y to 50.
                    Vector3 destBcSze = bc.size;
                    Vector3 bcSze = item.std.bcSize;
                    if (bcSze.x > 0)
                    {
                        destBcSze.x = bcSze.x;
                    }
                    if (bcSze.y > 0)
                    {
                        destBcSze.y = bcSze.y;
                    }
                    if (bcSze.z > 0)
                    {
                        destBcSze.z = bcSze.z;
                    }
                    bc.size = destBcSze;
                }
                break;
            default:
                break;
        }

        // Registers a cost icon for the object with MoneyManager.
        MoneyManager.Instance.NewMoneyIcon(goTf, item);

		SetData(goTf, item);

		return goTf;
	}

    /// <summary>
    /// Only the listed categories get textures. A single pngId goes on the main material; with a
    /// pngIds array, entry i goes on material i.
    /// </summary>
    void GenItemTextures(BagItem item, GameObject go, bool first)
    {
		if (item.sub == 0x40400000 || item.sub == 0x40c00000 || item.sub == 0x40d00000
			|| item.sub == 0x40a00000 || item.sub == 0x40700000 || item.sub == 0x40500000 || item.sub == 0x40100000
			|| item.sub == 0x41200000 || item.sub == 0x40e00000 || item.sub == 0x40f00000
			|| item.sub == 0x40200000 || item.sub == 0x41400000 || item.sub == 0x41500000
			|| item.sub == 0x41600000
		)
        {
            // With no pngIds array, the single pngId is applied to the renderer's main material.
            if (item.std.pngIds == null || item.std.pngIds.Length <= 0)	// 玩具类的通过pngId显示显示
            {
				string txtId = item.std.pngId;
                Texture tex = Store.i.GetRes<Texture>(txtId);
                if (tex == null)
                {
                    if (first)
                    {
						// Each object that hits a missing texture is queued under that texture id
						// so TextureCallback can revisit it once the load finishes.
						if (!goTxtDict.ContainsKey(txtId) || goTxtDict[txtId] == null)
						{
							goTxtDict[txtId] = new List<GameObject>();
						}

						goTxtDict[txtId].Add(go);

						string texLocaleKey = ResourceData.GetResourceKey(txtId, ResourceType.paintTexture);
						int ver = 1;
						ResourceData data = null;
						if (LoadMgr.i.ResourceDic.ContainsKey(texLocaleKey))
						{
							data = LoadMgr.i.ResourceDic[texLocaleKey];
							ver = data.version;
						}

						if (data != null)
						{
							// The resource table's URL is used when the texture is listed there;
							// otherwise the loader resolves it by id.
							Store.i.GetRes<Texture>(txtId, data.URL, ver, TextureCallback, item, false);
						}
						else
						{
							Store.i.GetRes<Texture>(txtId, ver, TextureCallback, item, false);
						}
                    }
                }
                else
                {
                    go.GetComponent<Renderer>().material.mainTexture = tex;
                }
            }
            else
            {
                for (int i = 0; i < item.std.pngIds.Length; ++i)	// 家俱类通过pngIds[i]改变主材质i上的贴图
                {
                    string txtId = item.std.pngIds[i];
                    Texture tex = Store.i.GetRes<Texture>(txtId);
                    if (tex == null)
                    {
						if (first)
						{
							if (!goTxtDict.ContainsKey(txtId) || goTxtDict[txtId] == null)
							{
								goTxtDict[txtId] = new List<GameObject>();
							}

							goTxtDict[txtId].Add(go);

							string texLocaleKey = ResourceData.GetResourceKey(txtId, ResourceType.paintTexture);
							int ver = 1;
							ResourceData data = null;
							if (LoadMgr.i.ResourceDic.ContainsKey(texLocaleKey))
							{
								data = LoadMgr.i.ResourceDic[texLocaleKey];
								ver = data.version;
							}

							if (data != null)
							{
								Store.i.GetRes<Texture>(txtId, data.URL, ver, TextureCallback, item, false);
							}
							else
							{
								Store.i.GetRes<Texture>(txtId, ver, TextureCallback, item, false);
							}
						}
                    }
                    else
                    {
                        // Materials are matched by position, so the renderer needs at least
                        // pngIds.Length materials.
                        go.GetComponent<Renderer>().materials[i].mainTexture = tex;
                    }
                }
            }
        }
    }

	/// <summary>
	/// Reruns GenItemTextures with first set to false for every queued object, so cached textures
	/// get applied and no new requests start. The loader's path has to match the texture id used as
	/// the queue key.
	/// </summary>
	private void TextureCallback(string path, object obj, object param)
	{
		BagItem item = param as BagItem;

		if (!goTxtDict.ContainsKey(path))return;

		List<GameObject> list = goTxtDict[path];

		if (list == null)return;

		for (int i = 0; i < list.Count; i++)
		{
			GameObject go = list[i];
			GenItemTextures(item, go, false);
		}
	}

	// 获取照片
	public void GetPicImg(bool isChoose, Transform tf, BagItem item)
	{
		// When a new photo was chosen, the viewer is closed and the cached image for this path is
		// dropped so the fresh one is fetched.
		if (isChoose)
		{
            PicViewUi.i.isAct = false;
			HeadImgManager.DelData(item.path);
		}
		if (tf == null || item.path == null)
		{
			return;
		}

		// The loader callback receives the transform as its parameter, so the image lands on the
		// object that asked for it.
		ImgData data = HeadImgManager.AddData(item.path, item.path, item.ver);
        GameUtils.GetImg(data, new ImgCall(GetImgBack), tf);
	}

    void GetImgBack(string key, Texture tt, object param)
    {
        if (tt == null)
        {
            Debug.LogWarning("[PaintMgr.GetImgBack] Callback texture is null. key: " + key);
            return;
        }

        Transform tarTf = param as Transform;
        if (tarTf == null)
        {
            return;
        }
        // Photos go on the second material, so the frame model needs at least two materials.
        tarTf.GetComponent<Renderer>().materials[1].mainTexture = tt;
    }

    //切换并刷照相机和操作界面
    public void SwitchTarCamUi(Transform tf, BagItem item)
    {
        SwitchTar(tf, item);
        Camera2Tar();
        NPaintUI.Act();
    }

	/// <summary>
	/// Re-selecting the current transform does nothing. Otherwise the old target's icon is switched
	/// back on and the new target's icon is switched off.
	/// </summary>
	public void SwitchTar(Transform tf, BagItem item)
	{
		if (tf == tarTf)	return;

		if(tarItem != null)	MoneyManager.Instance.ActTarget(tarItem.key, true);	// 取消tarTf对应的图标

		SetTar(tf, item);
		if (tf == null)
		{
			_tarMesh = null;
		}
		else
		{
			_tarMesh = GetMesh(tf);
			MoneyManager.Instance.ActTarget(item.key, false);	// 重新改变tarTf对应的图标
		}
	}

	/// <summary>
	/// The active grid follows the target, so any grid read or write must come after SetTar.
	/// </summary>
	void SetTar(Transform tf, BagItem item)
	{
		_tarItem = item;
		_tarTf = tf;
		SwitchMap();
	}

	//测试地面铺
	void SwitchMap()
	{
		// A wall category always uses wMap, a bathroom category always uses yMap, and everything
		// else is chosen by inSpace and the current floor.
		if (tarItem == null)
		{
			map = null;
			maxH = 0;
			maxV = 0;
		}
		else
		{
			switch (tarItem.sub)
			{
				default:
					if (tarItem.std.inSpace == 2)
					{
						map = yMap;
						maxH = yMaxH;
						maxV = yMaxV;
					}
					else
					{
						map = fMap;
						// 第二层屏蔽门占位。
						if(House.i.m_nCurFloor == 2)
							map = fMap2;

						maxH = fMaxH;
						maxV = fMaxV;
					}
					break;
				// 墙上的
				case 0x40d00000:
				case 0x40e00000:
                    map = wMap;
					maxH = wMaxH;
					maxV = wMaxV;
					break;
				// 浴室区
                case 0x41100000:
                case 0x41200000:
                case 0x41500000:
                    map = yMap;
                    maxH = yMaxH;
                    maxV = yMaxV;
                    break; 
			}
		}
	}

	/// <summary>
	/// The A* node at the item's position is marked passable or blocked. Skipped categories never
	/// block walking.
	/// </summary>
	void SetAstarNode(bool isPass, Transform tf, BagItem item)
	{
		if (item.sub == 0x40700000 || item.sub == 0x40d00000 || item.sub == 0x40e00000 )		// 装饰画 立式灯台 挂式灯
		{
			return;
		}
		
		Vector3 position = tf.position;
		Vector3 size = Vector3.zero;

		Bounds bounds = new Bounds(position, size);

		AstarPath.active.SetNodes(isPass, bounds, false);
	}

	//事先计算好路线和将镜头移向目标
	void Camera2Tar()
	{
        // For items that are not wall-mounted, the camera is moved right by 9.6 per row. For
        // example, v=3 adds 28.8 to the x of CompX minus 20.
        float x = Tool.CompX(tarTf) - 20;
		if (tarItem.sub != 0x40d00000 && tarItem.sub != 0x40e00000)	// 屋内墙上的灯也属于墙上的类别，但和墙之外的墙饰要区分开
		{
			x += 9.6f * tarItem.v;
		}

		Global.i.actBaseCam.MoveX2(x);
	}

	bool isYard(StdItem item)
	{
		return item.inSpace == 2;	//1房间2泳池3花园
	}

	//h+std.h*32/2为x
	void PlaceItem()
	{
		// x is the footprint's centre, measured leftward from the edge as h grows. Wall example
		// with h=10, std.h=2, v=1, std.v=2: x = 454 - 130 - 13 = 311, y = dog height + 120 - 13 -
		// 13 = dog height + 94, z = -280.
		switch (tarItem.sub)
		{
			default:
				if (isYard(tarItem.std))
				{
					float delH = yEdgeH - tarItem.h * yDelta - tarItem.std.h * yHalfD;
					float delV = yEdgeV + tarItem.v * yDelta;
					tarTf.position = new Vector3(delH, tarItem.m_posY, delV);
				}
				else
				{
					float delH = fEdgeH - tarItem.h * fDelta - tarItem.std.h * fHalfD;
					float delV = fEdgeV + tarItem.v * fDelta;
                    float posY = tarItem.m_posY;
					tarTf.position = new Vector3(delH, posY, delV);
					}
				break;
			// 墙上的
			case 0x40d00000:
			case 0x40e00000:
                {
                    float delH = wEdgeH - tarItem.h * wDelta - tarItem.std.h * wHalfD;
                    float delV = wEdgeV - tarItem.v * wDelta - tarItem.std.v * wHalfD;
					float posY = House.i.GetDogYPos();
                    tarTf.position = new Vector3(delH, posY + delV, wEdgeZ);
                }
				break;
			// 浴室区
			case 0x41100000:
			case 0x41200000:
			case 0x41500000:
				{
					float delH = yEdgeH - tarItem.h * yDelta - tarItem.std.h * yHalfD;
					float delV = yEdgeV + tarItem.v * yDelta;
					tarTf.position = new Vector3(delH, tarItem.m_posY, delV);
				}
                break;
			// 投影仪
			case 0x41600000:
				// The projector category keeps the position FlyItem.SetPos gave it.
				break;
		}

		// The projector neither occupies grid cells nor blocks A* nodes.
		if (tarItem.sub != 0x41600000)
		{
			MarkMap(tarTf);
			SetAstarNode(false, tarTf, tarItem);
		}
	}

	//h为列，v为行
	void LayoutOk(int h, int v)
	{
		// The old cells and A* node have to be released while h and v still hold the old spot; h
		// of -1 means the item was never placed.
		if (tarItem.h > -1)
		{
			MarkMap(null);
			SetAstarNode(true, tarTf, tarItem);
		}

		tarItem.h = h;
		tarItem.v = v;
		tarItem.m_nFloor = House.i.m_nCurFloor;
        // Floor height is fixed per level, 0 or 180; any other floor keeps the stored m_posY.
        if (House.i.m_nCurFloor == 1)
        {
            tarItem.m_posY = 0;
        }
        else if (House.i.m_nCurFloor == 2)
        {
            tarItem.m_posY = 180;
        }

		// Marks the new cells and blocks the node, then moves the camera and reports the new spot
		// to BagMgr.
		PlaceItem();
		Camera2Tar();
		BagMgr.i.PlaceItem(tarItem);
        SoundManager.Instance.PlaySound("up_furniture", false);
	}

	/// <summary>
	/// Each Layout method leaves the item where it is and returns false when the scan finds no free
	/// cell.
	/// </summary>
	public bool LayoutFwd()
	{
		int h = tarItem.h;
		int v = tarItem.v;

		if (Try2F(ref h, ref v))
		{
			LayoutOk(h, v);
			return true;
		}
		return false;
	}

	public bool LayoutBack()
	{
		int h = tarItem.h;
		int v = tarItem.v;

		if (Try2B(ref h, ref v))
		{
			LayoutOk(h, v);
			return true;
		}
		return false;
	}

	public bool LayoutLeft()
	{
		int h = tarItem.h;
		int v = tarItem.v;

		if (Try2L(ref h, ref v))
		{
			LayoutOk(h, v);
			return true;
		}
		return false;
	}

	public bool LayoutRight()
	{
		int h = tarItem.h;
		int v = tarItem.v;

		if (Try2R(ref h, ref v))
		{
			LayoutOk(h, v);
			return true;
		}
		return false;
	}

	/// <summary>
	/// The first step must stay inside the grid before any cell is tested, so the item always moves
	/// at least one cell.
	/// </summary>
	bool Try2F(ref int h, ref int v)	//尝试向前
	{
		return FwdHv(ref h, ref v) && SeekFwd(ref h, ref v);
	}

	bool Try2B(ref int h, ref int v)	//尝试向后
	{
		return BackHv(ref h, ref v) && SeekBack(ref h, ref v);
	}

	bool Try2L(ref int h, ref int v)	//尝试向左
	{
		return PrevHv(ref h, ref v) && SeekPrev(ref h, ref v);
	}

	bool Try2R(ref int h, ref int v)	//尝试向右
	{
		return NextHv(ref h, ref v) && SeekNext(ref h, ref v);
	}

	/// <summary>
	/// The Seek methods recurse one cell per call until EnablePlace accepts a cell or the grid edge
	/// is reached. Depth is bounded by the grid's cell count, at most 560 on the wall grid.
	/// </summary>
	bool SeekFwd(ref int h, ref int v)	//向前
	{
		if (EnablePlace(h, v))	return true;
		return FwdHv(ref h, ref v) && SeekFwd(ref h, ref v);
	}

	bool SeekBack(ref int h, ref int v)	//向后
	{
		if (EnablePlace(h, v))	return true;
		return BackHv(ref h, ref v) && SeekBack(ref h, ref v);
	}

	bool SeekNext(ref int h, ref int v)	//向右
	{
		if (EnablePlace(h, v))	return true;
		return NextHv(ref h, ref v) && SeekNext(ref h, ref v);
	}

	bool SeekPrev(ref int h, ref int v)	//向左
	{
		if (EnablePlace(h, v))	return true;
		return PrevHv(ref h, ref v) && SeekPrev(ref h, ref v);
	}

	bool FwdHv(ref int h, ref int v)	//往上走
	{
		v = v - 1;
		return v >= 0;
	}

	/// <summary>
	/// The lowest valid top row is maxV minus the footprint height; for example, with maxV 6 and
	/// std.v 2 the row can be at most 4.
	/// </summary>
	bool BackHv(ref int h, ref int v)	//往下走
	{
		v = v + 1;
		return v <= maxV - tarItem.std.v;
	}

	/// <summary>
	/// Wraps to column 0 of the next row. With maxH 29 and std.h 2, moving right from h=27 gives
	/// 28, which exceeds 27, so h becomes 0 and v increases by 1.
	/// </summary>
	bool NextHv(ref int h, ref int v)	//往右走
	{
		h = h + 1;
		if (h > maxH - tarItem.std.h)	//最大的行号加宽高小于图格宽高
		{
			h = 0;
			v = v + 1;
			if (v > maxV - tarItem.std.v)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Wraps to the last column that still fits on the row above, and fails once the scan passes
	/// row 0.
	/// </summary>
	bool PrevHv(ref int h, ref int v)	//往左走
	{
		h = h - 1;
		if (h < 0)
		{
			h = maxH - tarItem.std.h;
			v = v - 1;
			if (v < 0)
			{
				return false;
			}
		}
		return true;
	}

	bool EnablePlace(int h, int v)	//能否放置
	{
		// Checks that the whole footprint lies inside the grid; for example, h=28 with std.h 2 on
		// a 29-column grid fails because 30 > 29.
		if (h + tarItem.std.h > maxH || v + tarItem.std.v > maxV)
		{
			return false;
		}

		if (tarItem.sub == 0x40700000)		//装饰画是可以穿过非装饰画的，也就是当初为什么用2*2，现在看来是不需要的
		{
			return true;
		}

		// Cells holding the target's own transform count as free, so an item can move onto cells
		// it already covers.
		for (int i = 0; i < tarItem.std.h; i++)
		{
			for (int j = 0; j < tarItem.std.v; j++)
			{
				Transform deskTf = GetMap(h + i, v + j);	// 保证到达位置的tarTf不为null 且 deskTf != tarTf
				if (deskTf != null && deskTf != tarTf)
				{
					return false;
				}
			}
		}
		return true;
	}

	//tf为当前物品的transform，这里提供了一个标记工具
	void MarkMap(Transform tf)
	{
		// Skipping this category here keeps it consistent with EnablePlace, which never checks its
		// occupancy.
		if(tarItem.sub == 0x40700000)	return;		//装饰画的不占位，原因同上

		for (int i = 0; i < tarItem.std.h; i++)
		{
			for (int j = 0; j < tarItem.std.v; j++)
			{
				int tempH = tarItem.h + i;
				int tempV = tarItem.v + j;

				Transform tarItemTf = GetMap(tempH, tempV);
				// Reserved cells are never overwritten, so clearing an item with null cannot free
				// a door block.
				if (tarItemTf == fixTf) // 如果当前位置是门，就给列表放一行空字符串作为标记
				{
					BagMgr.i.RecPlaceItem(tarItem, string.Empty);
				}
				else// 不是门就在当前位置图上设置为当前物品的transform信息，这是一个空间划分的过程。
				{
					SetMap(tempH, tempV, tf);
				}
			}
		}
	}

    /// <summary>
    /// 打包
    /// </summary>
	public void PackMove()
	{
		// Hides the target's components while it is being packed; DontPack turns them back on and
		// reopens the paint UI.
		Tool.ActComp(false, tarTf);
	}

	public void DontPack(object param)
	{
		Tool.ActComp(true, tarTf);
		NPaintUI.Act();
	}

    /// <summary>
    /// DelTar runs before the target is cleared because it reads tarItem; the shop's pending item
    /// is reset to unplaced as well.
    /// </summary>
    public void PackItem(object param)
    {
    	DelTar();
		BagMgr.i.UnHLightItem(tarItem);
    	SwitchTar(null, null);
        SoundManager.Instance.PlaySound("down_furniture", false);

        if(CatShopUI.i != null && CatShopUI.i.buyBagItem != null)
        {
            CatShopUI.i.buyBagItem.h = -1;
            CatShopUI.i.buyBagItem.v = -1;
        }
    }

	/// <summary>
	/// A grid item is removed by making it the temporary target, so DelTar's grid and A* cleanup
	/// apply; afterwards no item is targeted.
	/// </summary>
	public void DelItem(BagItem item)
	{
		if (HasData(item.key))
		{
			DelExpire(item.key);
            if (item == tarItem)
            {
                NPaintUI.Unact();
            }
			Transform tf = GetTf(item.key);
			SetTar(tf, item);
			DelTar();
            SetTar(null, null);
			return;
		}

		// A non-grid item is only dropped from the tables; its scene transform stays as it is.
		if (HasOData(item.sub, item.m_nFloor))
		{
			DelOData(item.sub, item.m_nFloor);
			return;
		}
	}

	/// <summary>
	/// Cleanup order matters: the object and its A* node go first, then the grid cells are cleared
	/// while h and v still point at them, and only then are the coordinates reset.
	/// </summary>
	void DelTar()
	{	
		Gc(tarItem);

		MarkMap(null);
		DelExpire(tarItem.key);
		DelData(tarItem.key);
				
		// h of -1 is the unplaced marker that LayoutOk and the rightward scan rely on.
		tarItem.h = -1;
		tarItem.v = 0;
        tarItem.settleType = 0;	
	}

	/// <summary>
	/// Brings the expire overlay in line with the item's isExpire flag, but only for items present
	/// in the scene.
	/// </summary>
	public void UpdItem(BagItem item)
	{
		if (!HasTf(item.key))
		{
			return;
		}
		
		if (item.isExpire)
		{
			Transform tf = GetTf(item.key);
			AddExpire(tf);
		}
		else
		{
			DelExpire(item.key);
		}
	}

	/// <summary>
	/// In use means the item is already applied somewhere; when that is another floor, selecting it
	/// here does nothing.
	/// </summary>
	void UpdOther(BagItem item)
	{
		int floor = House.i.m_nCurFloor;
		if (item.isUse)
		{
			if (floor != item.m_nFloor)
			{
				return;
			}
		}

		Transform tf = GetOTf(item.sub, floor);
		if (tf == null)
		{
			return;
		}

		// Categories other than wall, floor and fence move the camera to their fixed transform, 40
		// units left of its computed x.
		if (!IsWallFloor(item.sub))
		{
			float x = Tool.CompX(tf) - 40;
			Global.i.actBaseCam.MoveX2(x);
		}

		if (HasOData(item.sub, floor))
		{
			BagItem item2 = GetOData(item.sub, floor);
			// Choosing the item already applied toggles it off for ordinary categories; a wall,
			// floor or fence cannot be removed this way.
			if (item == item2)
			{
                if (!IsWallFloor(item2.sub))
                {
                    BagMgr.i.UnHLightItem(item2);
                    UnactOTf(tf);
                    oItems[item2.sub].Remove(floor);
                }
				return;
			}
			else if (item2.m_nFloor == House.i.m_nCurFloor)
			{
				BagMgr.i.UnHLightItem(item2);
			}
		}

		// Whatever was applied before stays in oItems until SetOData overwrites it with this item.
		BldOther(item);
		BagMgr.i.HLightItem(item);
	}

	/// <summary>
	/// Returns null when the current floor has no fixed transform for the category; otherwise it
	/// retextures and records the item under the current floor.
	/// </summary>
	public Transform BldOther(BagItem item)
	{
        Debug.Log(item.sId + ", " + item.sub + "," + item.m_nFloor);
		int floor = House.i.m_nCurFloor;
		Transform tf = GetOTf(item.sub, floor);
		if (tf == null)
		{
            return null;
		}
        BldOtherTextures(tf, item, true);
		SetOData(item.sub, floor, item);

		// The transform is shown and named after the category's decimal value; UnactOTf later
		// blanks the name.
		if (!IsWallFloor(item.sub))
		{
			Tool.ActComp(true, tf);
			tf.name = item.sub.ToString();
		}
        return tf;
	}

    /// <summary>
    /// Setting sharedMaterial changes every renderer that uses the same material, not just this
    /// transform.
    /// </summary>
    void BldOtherTextures(Transform tf, BagItem item, bool first)
    {
        Texture2D tex = null;
        switch (item.sub)
        {
            case 0x41000000:	// 栅栏
                {
                    Texture2D fence = Store.i.GetRes<Texture2D>(item.std.fbxId);
                    if (fence != null)
                    {
                        // The fence has a day texture under fbxId and a night texture under fbxId
                        // plus "_1"; both are stored on House, and the one matching Global.i.isDay
                        // is used.
                        House.i.fenceTt = fence;
                    }
                    else if (first)
                    {
						string fbxLocaleKey = ResourceData.GetResourceKey(item.std.fbxId, ResourceType.paint);
						int ver = 1;
						if (LoadMgr.i.ResourceDic.ContainsKey(fbxLocaleKey))
						{
							ver = LoadMgr.i.ResourceDic[fbxLocaleKey].version;
						}
						Store.i.GetRes<Texture2D>(item.std.fbxId, ver, BldOtherTexturesCallBack, new object[] { tf, item }, false);
                    }

                    fence = Store.i.GetRes<Texture2D>(item.std.fbxId + "_1");
                    if (fence != null)
                    {
                        House.i.fenceTtN = fence;
                    }
                    else if (first)
                    {
						string fbxLocaleKey = ResourceData.GetResourceKey(item.std.fbxId + "_1", ResourceType.paint);
						int ver = 1;
						if (LoadMgr.i.ResourceDic.ContainsKey(fbxLocaleKey))
						{
							ver = LoadMgr.i.ResourceDic[fbxLocaleKey].version;
						}

						Store.i.GetRes<Texture2D>(item.std.fbxId + "_1", ver, BldOtherTexturesCallBack, new object[] { tf, item }, false);
                    }
                    if( Global.i.isDay )
                        tex = House.i.fenceTt;
                    else
                        tex = House.i.fenceTtN;
                    
                    House.i.FreshPaint();
                }
                break;
            default:
                {
                    tex = Store.i.GetRes<Texture2D>(item.std.fbxId);
                    if (tex == null)
                    {
                        // 优先获取本地的，然后从网后台加载。
						if (first)
						{
							string fbxId = item.std.fbxId;

							// The texture arrives later and is applied by the lambda; until then
							// the final assignment below sets a null texture.
							Store.i.GetRes<Texture2D>(fbxId, (string path, object obj, object param) =>
							{
								object[] objs = param as object[];
								Transform otf = objs[0] as Transform;
								otf.GetComponent<Renderer>().sharedMaterial.mainTexture = obj as Texture2D;

							}, new object[] { tf, item });
						}

                    }
                }
                break;
        }

        tf.GetComponent<Renderer>().sharedMaterial.mainTexture = tex;
    }


    /// <summary>
    /// Reruns with first set to false so cached textures are applied without starting another
    /// fetch.
    /// </summary>
    void BldOtherTexturesCallBack(string path, object obj, object param)
    {
        object[] objs = param as object[];
        Transform tf = objs[0] as Transform;
        BagItem item = objs[1] as BagItem;
        BldOtherTextures(tf, item, false);
    }

    /// <summary>
    /// Resets the current floor: wall, floor and fence transforms get default textures, and every
    /// other fixed transform is hidden.
    /// </summary>
    public void PrepHouse()
    {
        int floor = House.i.m_nCurFloor;
        foreach(int sub in oTfs.Keys)
        {
            if (oTfs[sub][floor] == null)
            {
                Debug.LogError("=============家具为空：key:" + sub + ", floor:" + floor);
                continue;
            }
            if (IsWallFloor(sub))
            {
                ResetWallFloor(sub, oTfs[sub][floor]);
            }
            else
            {
                UnactOTf(oTfs[sub][floor]);
            }
        }
    }

    /// <summary>
    /// Only the wall, floor and curtain categories have defaults; any other category is left
    /// unchanged.
    /// </summary>
    void ResetWallFloor(int sub, Transform tf)
    {
        switch (sub)
        {
		case 0x40800000:	//墙
			Store.i.GetRes<Texture>(ItemMgr.i[DFT_WALL_ID].fbxId, (string path, object obj, object param) =>
			{
				tf.GetComponent<Renderer>().material.mainTexture = obj as Texture;
			}, null);
			break;
		case 0x40900000:	//地板
			Store.i.GetRes<Texture>(ItemMgr.i[DFT_FLOOR_ID].fbxId, (string path, object obj, object param) =>
			{
				tf.GetComponent<Renderer>().material.mainTexture = obj as Texture;
			}, null);
			break;
		case 0x40600000:	//窗帘
			Store.i.GetRes<Texture>(ItemMgr.i[DFT_CURTAIN_ID].fbxId, (string path, object obj, object param) =>
			{
				tf.GetComponent<Renderer>().material.mainTexture = obj as Texture;
			}, null);
			break;
        }
    }

    /// <summary>
    /// Hides the transform and clears the name BldOther gave it.
    /// </summary>
    void UnactOTf(Transform tf)
	{
		Tool.ActComp(false, tf);
		tf.name = string.Empty;
	}

	Mesh GetMesh(Transform tf)
	{
		return tf.GetComponent<MeshFilter>().sharedMesh;
	}

	/// <summary>
	/// The transform needs a MeshFilter, because GetMesh reads its shared mesh.
	/// </summary>
	public void AddExpire(Transform tf)
	{
		Mesh mesh = GetMesh(tf);
		SetExpire(tf, mesh);
	}

	/// <summary>
	/// Draws every expiring mesh again at its transform's pose on top of the normal render.
	/// </summary>
	public void PostRender()
	{
		foreach (Transform tf in eTfs.Values)
		{
			Mesh mesh = GetEMesh(tf.name);
			// DrawMeshNow draws right away with the currently set pass, so SetPass has to come
			// first each time.
			House.i.expireMat.SetPass(0);
			Graphics.DrawMeshNow(mesh, tf.position, tf.rotation);
		}
	}

	bool IsWallFloor(int sub)
	{
		return (sub == 0x40800000 || sub == 0x40900000 || sub == 0x41000000);
	}

	bool IsCurtain(int sub)
	{
		return sub == 0x40600000;
	}

	/// <summary>
	/// The name is read after Tool.Destroy, so this depends on the transform still being readable
	/// at that point.
	/// </summary>
	void Gc(Transform tf)
	{	
		Tool.Destroy(tf);
		MoneyManager.Instance.GC(tf.name);	// 清除图标缓存
	}

	void Gc(BagItem item)
	{
        Transform tf = GetTf(item.key);
        if (tf == null)
        {
            return;
        }
        // Frees the A* node before destroying the object, since SetAstarNode reads the transform's
        // position.
        SetAstarNode(true, tf, item);
		Gc(tf);
	}

	/// <summary>
	/// Destroys every grid-placed object and empties all item tables. oTfs is kept because its
	/// transforms belong to the scene.
	/// </summary>
	public void Gc()
	{
		foreach (BagItem item in items.Values)
		{
			Gc(item);
		}
		
		tfs.Clear();
		items.Clear();
		oItems.Clear();
		eTfs.Clear();
		eMeshs.Clear();
		// Rebuilding the grids wipes all occupancy while the reserved blocks come back.
		InitMap();
	}

	#endregion
}
