using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The battle bag of a pet (curCatData): the gear it wears and its six skill slots, and a list
/// chosen by the tabs (curCheckType): the gear of the battle bag, the skills learned, the other
/// battle items, or the pet's master and servants. Each row carries a BagItemEvent with its entry
/// and a child with the row's buttons (DetailsItem, SkillItem, OtherItem, EquipItem), which read
/// the entry from it; a worn-gear or slot row is an EquipItem row, and pressing a slot row picks
/// the slot (skillFieId) its take-off button works on. A pressed master or servant row is
/// curClickGameData; a pressed picture of the player's pets (PhotoItem) is the pet shown. Built in
/// code; the scene "BattleBag" holds it, opened from the pet's info panel (OpenUI). While it is
/// open the toolbars keep out of the way; its close button (BattleUI's OnCloseBag) takes the scene
/// away and brings them back.
/// </summary>
public class BattleBagUI : MonoBehaviour
{
    public static BattleBagUI i;

    public const string SCENE = "BattleBag";

    // the pet the bag opens for
    private static GameData openCat;

    public GameData curCatData;
    public BattleUiCheckType curCheckType = BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT;
    public GameData curClickGameData;
    public SkillField skillFieId = SkillField.Begin;

    private Transform wornRoot;
    private Transform slotRoot;
    private Transform listRoot;
    private Transform photoRoot;

    public void Awake()
    {
        i = this;
        if (Global.i != null && transform.parent == null)
        {
            transform.parent = Global.i.transform;
        }
        if (curCatData == null)
        {
            curCatData = openCat ?? DataFactory.GetData<GameData>(DogMgr.mySltName);
        }
        openCat = null;
        Tab("tabEquip", BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT);
        Tab("tabSkill", BattleUiCheckType.CUR_CHECK_TYPE_SKILL);
        Tab("tabItem", BattleUiCheckType.CUR_CHECK_TYPE_ITEM);
        Tab("tabRelation", BattleUiCheckType.CUR_CHECK_TYPE_RELATION);
        wornRoot = Tool.BldChild("worn", transform);
        slotRoot = Tool.BldChild("slots", transform);
        listRoot = Tool.BldChild("list", transform);
        photoRoot = Tool.BldChild("photos", transform);
    }

    /// <summary>Opens the battle bag of a pet.</summary>
    public static void OpenUI(GameData gd)
    {
        if (i != null || gd == null)
        {
            return;
        }
        openCat = gd;
        Native.i.LoadLv(SCENE);
    }

    public void Start()
    {
        FixUi.i.OnBattleBag();
        UserUi.i.OnBattleBag();
        FillBag();
        FillPhotos();
        // The servants' records are asked for once a pet (BattleUI caches them).
        BattleUI.curCatData = curCatData;
        BattleUI.RequireCurSelectDogXiaodiInfo();
        ShowTab(curCheckType);
    }

    public void OnDestroy()
    {
        if (i != this)
        {
            return;
        }
        i = null;
        // back to the place's toolbars
        if (Global.i == null || FixUi.i == null || UserUi.i == null)
        {
            return;
        }
        if (Global.i.loc == Locale.Yard)
        {
            FixUi.i.OnYard();
            UserUi.i.OnYard();
        }
        else if (Global.i.loc == Locale.Room)
        {
            FixUi.i.OnRoom();
            UserUi.i.OnRoom();
        }
    }

    // The battle bag holds the battle gear of the player's bag, each with its equipment, and the
    // battle stones.
    void FillBag()
    {
        List<BagItem> list = DataFactory.MyUserData.userBattleData.bagList;
        list.Clear();
        foreach (List<BagItem> items in BagMgr.i.itemTypeList.Values)
        {
            foreach (BagItem item in items)
            {
                Equipment equip;
                if (Equipment.IsAddToBattleBag(item.sId) && BattleDataCons.equipmentTable.TryGetValue(item.sId, out equip))
                {
                    item.equipment = equip;
                    list.Add(item);
                }
                else if (item.nId == (int)ItemKey.Item_BattleStone)
                {
                    list.Add(item);
                }
            }
        }
    }

    // One picture a pet of the player (PhotoItem, as the pet list's prefab holds it); the pet shown
    // is marked.
    void FillPhotos()
    {
        foreach (GameData gd in DataFactory.MyUserData.dogDict.Values)
        {
            GameObject go = Tool.BldChild(gd.key, photoRoot).gameObject;
            go.SetActive(false);
            go.AddComponent<BoxCollider>();
            PhotoItem p = go.AddComponent<PhotoItem>();
            p.txt_Name = Tool.BldChild("txt_Name", go.transform).gameObject.AddComponent<TextMesh>();
            p.txt_Lv = Tool.BldChild("txt_Lv", go.transform).gameObject.AddComponent<TextMesh>();
            p.sex = Tool.BldChild("sex", go.transform).gameObject.AddComponent<UISprite>();
            p.photo = Tool.BldChild("photo", go.transform).gameObject.AddComponent<UITexture>();
            p.photoMat = new Material(Shader.Find("Unlit/Transparent Colored"));
            p.selected = Tool.BldChild("selected", go.transform);
            go.SetActive(true);
            p.InitItem(gd);
            p.Selected(gd == curCatData);
            UIEventListener.Get(go).onClick = delegate(GameObject g) { SelectCat(p); };
        }
    }

    // A pressed picture: its pet's gear and skills are shown, and its servants' records asked for.
    void SelectCat(PhotoItem picked)
    {
        curCatData = picked.curCatData;
        foreach (PhotoItem p in photoRoot.GetComponentsInChildren<PhotoItem>())
        {
            p.Selected(p == picked);
        }
        BattleUI.curCatData = curCatData;
        BattleUI.RequireCurSelectDogXiaodiInfo();
        FreshCatUI();
    }

    /// <summary>Redraws the shown pet: the open tab, then its worn gear and skill slots where that tab does not.</summary>
    public void FreshCatUI()
    {
        ShowTab(curCheckType);
        if (curCheckType != BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT)
        {
            FreshEquipUI();
        }
        if (curCheckType != BattleUiCheckType.CUR_CHECK_TYPE_SKILL)
        {
            FreshSkillUI();
        }
    }

    /// <summary>Shows the list of type.</summary>
    public void ShowTab(BattleUiCheckType type)
    {
        curCheckType = type;
        switch (type)
        {
            case BattleUiCheckType.CUR_CHECK_TYPE_SKILL: FreshSkillUI(); break;
            case BattleUiCheckType.CUR_CHECK_TYPE_ITEM: FreshOtherUI(); break;
            case BattleUiCheckType.CUR_CHECK_TYPE_RELATION: FreshRelationUI(); break;
            default: FreshEquipUI(); break;
        }
    }

    BattleData Data
    {
        get { return ClientBattleManager.i.GetDogBattleData(curCatData.UserId, curCatData.dogId); }
    }

    /// <summary>
    /// Redraws the gear worn and, on the gear tab, the gear of the battle bag.
    /// </summary>
    public void FreshEquipUI()
    {
        Clear(wornRoot);
        foreach (KeyValuePair<EquimentIdx, Equipment> pair in Data.equipments)
        {
            BagItemEvent ev = Row(wornRoot, "worn_" + pair.Key, NameOf(pair.Value.id));
            ev.data = pair.Value;
            ButtonsEquip(ev.transform);
        }
        if (curCheckType != BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT)
        {
            return;
        }
        Clear(listRoot);
        List<BagItem> bag = DataFactory.MyUserData.userBattleData.bagList;
        for (int n = 0; n < bag.Count; n++)
        {
            BagItem item = bag[n];
            if (item.equipment == null)
            {
                continue;
            }
            BagItemEvent ev = Row(listRoot, "equip_" + n, NameOf(item.sId));
            ev.equipment = item;
            ev.bagIndex = CommonUtils.ParseInt(item.idx);
            GameObject btns = Btns(ev.transform);
            DetailsItem d = btns.AddComponent<DetailsItem>();
            d.txt_Check = Text(Button(btns.transform, "btnCheck", d.OnClickCheck));
            d.txt_Equip = Text(Button(btns.transform, "btnEquip", d.OnClickEquip));
            d.txt_Stregth = Text(Button(btns.transform, "btnStregth", d.OnClickStregth));
            btns.SetActive(true);
        }
    }

    /// <summary>
    /// Redraws the six skill slots and, on the skill tab, the skills learned.
    /// </summary>
    public void FreshSkillUI()
    {
        Clear(slotRoot);
        foreach (KeyValuePair<SkillField, SkillFieldInfo> pair in Data.selectSkills)
        {
            SkillFieldInfo info = pair.Value;
            string text = !info.isUnLock ? "-" : (info.skill == null ? string.Empty : ((int)info.skill.id).ToString());
            BagItemEvent ev = Row(slotRoot, "slot_" + pair.Key, text);
            ev.skill = info.skill;
            SkillField field = pair.Key;
            UIEventListener.Get(ev.gameObject).onClick = delegate(GameObject go) { skillFieId = field; };
            if (info.skill != null)
            {
                ButtonsEquip(ev.transform);
            }
        }
        if (curCheckType != BattleUiCheckType.CUR_CHECK_TYPE_SKILL)
        {
            return;
        }
        Clear(listRoot);
        foreach (Skill s in Data.skills)
        {
            BagItemEvent ev = Row(listRoot, "skill_" + (int)s.id, ((int)s.id).ToString());
            ev.skill = s;
            ButtonsSkill(ev.transform);
        }
    }

    /// <summary>
    /// On the item tab, redraws the battle items that are not gear.
    /// </summary>
    public void FreshOtherUI()
    {
        if (curCheckType != BattleUiCheckType.CUR_CHECK_TYPE_ITEM)
        {
            return;
        }
        Clear(listRoot);
        List<BagItem> bag = DataFactory.MyUserData.userBattleData.bagList;
        for (int n = 0; n < bag.Count; n++)
        {
            BagItem item = bag[n];
            if (item.equipment != null)
            {
                continue;
            }
            BagItemEvent ev = Row(listRoot, "item_" + n, NameOf(item.sId));
            ev.data = item;
            ev.bagIndex = CommonUtils.ParseInt(item.idx);
            GameObject btns = Btns(ev.transform);
            OtherItem o = btns.AddComponent<OtherItem>();
            o.bg = Tool.BldChild("bg", btns.transform).gameObject.AddComponent<UISprite>();
            GameObject check = Button(btns.transform, "btnCheck", o.OnClickCheck);
            GameObject use = Button(btns.transform, "btnUse", o.OnClickDown);
            o.bg_Check = check;
            o.bg_Use = use;
            o.txt_Check = Text(check);
            o.txt_Use = Text(use);
            btns.SetActive(true);
            o.HideUserButton(item.sId);
        }
    }

    // The relation tab: the master served and the servants; a pressed row is curClickGameData.
    void FreshRelationUI()
    {
        Clear(listRoot);
        ServantData sd = Data.servantData;
        List<CatID> cats = new List<CatID>();
        if (sd.IsServant)
        {
            cats.Add(sd.MasterInfo);
        }
        cats.AddRange(sd.GetServantList().Keys);
        foreach (CatID cat in cats)
        {
            GameData gd;
            if (!sd.servantGameData.TryGetValue(cat, out gd))
            {
                gd = new GameData();
                gd.UserId = cat.userId;
                gd.dogId = cat.index;
            }
            BagItemEvent ev = Row(listRoot, "cat_" + cat, CommonUtils.IsEmpty(gd.Name) ? cat.ToString() : gd.Name);
            GameData clicked = gd;
            UIEventListener.Get(ev.gameObject).onClick = delegate(GameObject go) { curClickGameData = clicked; };
            ButtonsSkill(ev.transform);
        }
    }

    //==============================================================
    // Rows

    BagItemEvent Row(Transform parent, string n, string text)
    {
        Transform row = Tool.BldChild(n, parent);
        row.gameObject.AddComponent<BoxCollider>();
        Tool.BldChild("text", row).gameObject.AddComponent<UILabel>().text = text;
        return row.gameObject.AddComponent<BagItemEvent>();
    }

    // A row's button holder, kept off until its script's fields are set (its Awake reads them).
    GameObject Btns(Transform row)
    {
        GameObject btns = Tool.BldChild("btns", row).gameObject;
        btns.SetActive(false);
        return btns;
    }

    void ButtonsEquip(Transform row)
    {
        GameObject btns = Btns(row);
        EquipItem e = btns.AddComponent<EquipItem>();
        e.txt_Check = Text(Button(btns.transform, "btnCheck", e.OnClickCheck));
        e.txt_Down = Text(Button(btns.transform, "btnDown", e.OnClickDown));
        btns.SetActive(true);
    }

    void ButtonsSkill(Transform row)
    {
        GameObject btns = Btns(row);
        SkillItem s = btns.AddComponent<SkillItem>();
        s.txt_Check = Text(Button(btns.transform, "btnCheck", s.OnClickCheck));
        s.txt_Equip = Text(Button(btns.transform, "btnEquip", s.OnClickEquip));
        btns.SetActive(true);
    }

    delegate void Click();

    GameObject Button(Transform parent, string n, Click click)
    {
        GameObject b = Tool.BldChild(n, parent).gameObject;
        b.AddComponent<BoxCollider>();
        UIEventListener.Get(b).onClick = delegate(GameObject go) { click(); };
        return b;
    }

    static TextMesh Text(GameObject button)
    {
        GameObject t = new GameObject("text");
        t.transform.parent = button.transform;
        t.layer = button.layer;
        return t.AddComponent<TextMesh>();
    }

    void Tab(string n, BattleUiCheckType type)
    {
        GameObject b = Tool.BldChild(n, transform).gameObject;
        b.AddComponent<BoxCollider>();
        UIEventListener.Get(b).onClick = delegate(GameObject go) { ShowTab(type); };
    }

    void Clear(Transform root)
    {
        for (int k = root.childCount - 1; k >= 0; k--)
        {
            Transform c = root.GetChild(k);
            // Taken off at once, so the new rows never sit beside the old ones.
            c.parent = null;
            Destroy(c.gameObject);
        }
    }

    static string NameOf(string itemId)
    {
        StdItem std = ItemMgr.i[itemId];
        return std != null && !CommonUtils.IsEmpty(std.name) ? std.name : itemId;
    }
}
