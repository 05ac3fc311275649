using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One house of the beauty park street: its owner, its number and ticket labels, its lamp, the pet
/// sitting in it, and its furniture. The furniture is kept by house category (the item id's type
/// bits as BagMgr.ReCalcKeyHouse groups them, the keys of User.houseInfoDic) and each piece's model
/// by the item key, under the child "items". Windows sit on the front wall at (h, v) = (x, y),
/// fences on the ground at (h, v) = (x, z).
/// </summary>
public class BeautyParkUnitRoom : MonoBehaviour
{
    public const int KEY_WINDOW = 0x70300000;
    public const int KEY_FENCE = 0x70700000;

    /// <summary>How far one press of an arrow moves a window or fence.</summary>
    public const int MOVE_STEP = 5;
    /// <summary>Where a window may go on the wall, and a fence on the ground.</summary>
    public static readonly Rect WINDOW_AREA = new Rect(-40, 10, 80, 50);
    public static readonly Rect FENCE_AREA = new Rect(-50, -30, 100, 30);

    public string userId;
    public TextMesh numNum;
    public TextMesh tktNum;
    public Transform m_light;
    public Transform bDog;
    public DogSkin bSkin;

    private Transform itemsRoot;
    private Dictionary<int, List<BagItem>> houseInfo = new Dictionary<int, List<BagItem>>();
    private Dictionary<string, GameObject> itemObjs = new Dictionary<string, GameObject>();

    public void Awake()
    {
        itemsRoot = transform.Find("items");
    }

    /// <summary>
    /// The house category of an item id: its type bits, grouped as BagMgr does for the houses.
    /// For example "70300110" gives 0x70300000.
    /// </summary>
    public static int GetHouseItemKeyByID(string sId)
    {
        int key = CommonUtils.ParseInt16(sId) & 0x7ff00000;
        return BagMgr.i.ReCalcKeyHouse(key);
    }

    /// <summary>
    /// Shows or hides the house's furniture. An empty plot also forgets its owner, so it is never
    /// taken for the player's house.
    /// </summary>
    public void SetHouseState(bool visible)
    {
        itemsRoot.gameObject.SetActive(visible);
        if (!visible)
        {
            userId = null;
        }
    }

    /// <summary>
    /// Furnishes the house as the user has it.
    /// </summary>
    public void DecoratHouse(User user)
    {
        DecorateHouse(user.houseInfoDic, user.sId);
    }

    /// <summary>
    /// Furnishes the house from scratch with the placed pieces (isUse) of every category.
    /// </summary>
    public void DecorateHouse(Dictionary<int, List<BagItem>> dic, string userId)
    {
        this.userId = userId;
        ClearItems();
        if (dic == null)
        {
            return;
        }
        foreach (KeyValuePair<int, List<BagItem>> pair in dic)
        {
            foreach (BagItem item in pair.Value)
            {
                if (item.isUse)
                {
                    DecoratOne(item);
                }
            }
        }
    }

    /// <summary>
    /// Puts up the furniture piece with this item id (index 0).
    /// </summary>
    public void DecorateHouse(string strID)
    {
        BagItem item = new BagItem();
        item.sId = strID;
        item.idx = "0";
        item.key = strID + "_0";
        item.isUse = true;
        DecoratOne(item);
    }

    /// <summary>
    /// Puts up one piece. The same piece (same key) is rebuilt in place. Windows and fences are
    /// added beside the ones there; any other category holds one piece, so the new one replaces
    /// it.
    /// </summary>
    public void DecoratOne(BagItem item)
    {
        if (item.key == null)
        {
            item.key = item.sId + "_" + item.idx;
        }
        int cat = GetHouseItemKeyByID(item.sId);
        List<BagItem> list;
        if (!houseInfo.TryGetValue(cat, out list))
        {
            list = new List<BagItem>();
            houseInfo[cat] = list;
        }
        if (cat != KEY_WINDOW && cat != KEY_FENCE)
        {
            foreach (BagItem old in list)
            {
                RemoveObj(old.key);
            }
            list.Clear();
        }
        else
        {
            list.RemoveAll(delegate(BagItem old) { return old.key == item.key; });
            RemoveObj(item.key);
        }
        list.Add(item);

        StdItem std = ItemMgr.i[item.sId];
        GameObject go = Store.i.GetGo(std != null ? std.fbxId : item.sId, itemsRoot, gameObject.layer);
        if (go == null)
        {
            Debug.LogWarning("[BeautyParkUnitRoom.DecoratOne] no model for " + item.sId);
            return;
        }
        go.name = item.key;
        go.transform.localPosition = ItemPos(cat, item);
        itemObjs[item.key] = go;
    }

    /// <summary>
    /// The model of the piece with this item key, or null.
    /// </summary>
    public GameObject GetObjByItem(string key)
    {
        GameObject go;
        if (key != null && itemObjs.TryGetValue(key, out go))
        {
            return go;
        }
        return null;
    }

    /// <summary>
    /// The window position one step further: dir -1 left, 1 right, 2 up, -2 down, kept on the
    /// wall.
    /// </summary>
    public Vector3 MoveWindow(string sId, Vector3 pos, int dir)
    {
        switch (dir)
        {
            case -1: pos.x -= MOVE_STEP; break;
            case 1: pos.x += MOVE_STEP; break;
            case 2: pos.y += MOVE_STEP; break;
            case -2: pos.y -= MOVE_STEP; break;
        }
        pos.x = Mathf.Clamp(pos.x, WINDOW_AREA.xMin, WINDOW_AREA.xMax);
        pos.y = Mathf.Clamp(pos.y, WINDOW_AREA.yMin, WINDOW_AREA.yMax);
        return pos;
    }

    /// <summary>
    /// The fence position one step further: dir -1 left, 1 right, 2 back, -2 forward (z), kept on
    /// the house's ground.
    /// </summary>
    public Vector3 MoveFence(string sId, Vector3 pos, int dir)
    {
        switch (dir)
        {
            case -1: pos.x -= MOVE_STEP; break;
            case 1: pos.x += MOVE_STEP; break;
            case 2: pos.z += MOVE_STEP; break;
            case -2: pos.z -= MOVE_STEP; break;
        }
        pos.x = Mathf.Clamp(pos.x, FENCE_AREA.xMin, FENCE_AREA.xMax);
        pos.z = Mathf.Clamp(pos.z, FENCE_AREA.yMin, FENCE_AREA.yMax);
        return pos;
    }

    /// <summary>
    /// Records the new place (h, v) of the piece with this key.
    /// </summary>
    public void SetItemPos(string key, Vector2 v2)
    {
        foreach (List<BagItem> list in houseInfo.Values)
        {
            foreach (BagItem item in list)
            {
                if (item.key == key)
                {
                    item.h = (int)v2.x;
                    item.v = (int)v2.y;
                    return;
                }
            }
        }
    }

    // A window or fence stands where (h, v) says; unplaced ones (h = -1) and all other pieces at
    // the house's origin.
    private Vector3 ItemPos(int cat, BagItem item)
    {
        if (item.h == BagItem.DEFAULT_POS)
        {
            return Vector3.zero;
        }
        if (cat == KEY_WINDOW)
        {
            return new Vector3(item.h, item.v, 0);
        }
        if (cat == KEY_FENCE)
        {
            return new Vector3(item.h, 0, item.v);
        }
        return Vector3.zero;
    }

    private void RemoveObj(string key)
    {
        GameObject go;
        if (key != null && itemObjs.TryGetValue(key, out go))
        {
            if (go != null)
            {
                Destroy(go);
            }
            itemObjs.Remove(key);
        }
    }

    private void ClearItems()
    {
        foreach (GameObject go in itemObjs.Values)
        {
            if (go != null)
            {
                Destroy(go);
            }
        }
        itemObjs.Clear();
        houseInfo.Clear();
    }
}
