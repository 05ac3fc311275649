/*
 * Drives an NGUI panel that lists goods by category, either from the player's bag or from the
 * shop, pages them across twenty slots, and previews, places, buys or sells them. The static
 * OpenUI entry points store the category (nowType), the bag-or-shop mode (nowSltType) and the tab
 * (nowIdx) before loading or reactivating the single instance. That instance's Start or SetAwake
 * then reads those statics. SetAwake sets up the buttons and calls FreshUI, which builds the
 * category tabs and selects one through ClickSubMenu; that picks a list from BagMgr or ShopMgr and
 * hands it to a FreshListView overload. Slot clicks go through ClickGoodsItem to paging, bag use
 * or the detail preview, and OnClickClose commits placements and sales and undoes previews.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ChartboostSDK;
using Newtonsoft.Json;

public class CatShopUI : MonoBehaviour
{
    /// <summary>
    /// Tab indexes passed as idx to OpenUI by ActPowerPage and OpenUIBone, so those pages open on
    /// that tab instead of tab 0.
    /// </summary>
    private const int FEED_POWER = 4;
    private const int BONE_BONE = 1;

    /// <summary>
    /// Values of nowType. They also index typeArr, whose entry 5 is picBoneType, so SHOP_TYPE_BONE
    /// lines up with the bone tab images.
    /// </summary>
    private const int SHOP_TYPE_POWER = 0;
    private const int SHOP_TYPE_PAINT = 2;
    private const int SHOP_TYPE_BONE = 5;

    /// <summary>
    /// Static so it survives between openings and can be set by OpenUI before any instance exists.
    /// CAT_SHOP_BAG or CAT_SHOP_SHOP decides whether BagMgr or ShopMgr supplies the list.
    /// </summary>
    public static int nowSltType = Constant.CAT_SHOP_BAG;

    #region UI

    //vip off
    public UITexture uiOff;
    /// <summary>
    /// Discount badge images chosen in ClickShop: VIP level n uses entry n-1, and levels at or
    /// above the array length use the last entry.
    /// </summary>
    public Texture2D[] ttOffs;

    //添加微博卡片
    public UITexture ttMyCard;

    public UITexture ttFreeBone;

    #endregion

    public static CatShopUI i { get; set; }

    /// <summary>
    /// Current category. It indexes typeArr, so it has to stay within the six entries built in
    /// Awake.
    /// </summary>
    public static int nowType;

    /// <summary>
    /// Tab to select when FreshUI runs. ClickSubMenu rewrites it from the selected tab, so
    /// reopening returns to the last tab viewed.
    /// </summary>
    static int nowIdx;

    /// <summary>
    /// Position in the current list of the next item to place in a slot. FreshListView computes it
    /// from curPage and advances it once per filled slot.
    /// </summary>
    public int index = 0;

    /// <summary>
    /// Number of goods slots the pager assumes. On pages other than the first, slot 0 becomes the
    /// previous-page entry, and slot ITEM_NUM-1 becomes the next-page entry on every page except
    /// the last.
    /// </summary>
    public const int ITEM_NUM = 20;
    public const string SPRITE_NAME_BONES = "bones";
    public const string SPRITE_NAME_COIN = "coin";

    //list view parameter
    bool isFirstPage = false;
    bool isLastPage = false;
    int curPageSize = 0;

    public const int TYPE_SHOP = 2;
    public const int TYPE_BAG = 1;

    #region ui
    public Transform t_goodsLVParent;
    public Transform t_typesLVParent;
    /// <summary>
    /// Detail panel filled by ShowItemDetail and hidden again in SetAwake.
    /// </summary>
    public ItemDetailUI detail;

    /// <summary>
    /// Image that follows a dragged item, placed by DragSltItem and hidden whenever SetAwake runs.
    /// </summary>
    public UITexture uiSltItem;

    /// <summary>
    /// Tab currently highlighted. ClickBag and ClickShop reselect it, so it must already be set by
    /// an earlier FreshUI.
    /// </summary>
    GameObject typeSelectedObj;
    GameObject itemSelectedObj;

    public UIGrid goodsGrid;
    public UIGrid typeGrid;
    public UIDraggableCamera moveCamera;
    public UICamera cursorCamera;
    public Transform t_clothes;

    public Transform tfBtnBack;
    public Transform tfBtnBackEmpty;
    public Transform tfBag;
    public Transform tfBagSlt;
    public Transform tfShop;
    public Transform tfShopSlt;
    public Transform tfBtnEmpty;
    public Transform tfBtnReset;
    public Transform tfBtnChg;

    public Texture2D[] picFoodsType;
    public Texture2D[] picClothesType;

    public Texture2D[] picPaintType;
    public Texture2D[] picHouseType;

    public Texture2D[] picBoneType;

    public Texture2D picNew;

    /// <summary>
    /// Tab images per category, built in Awake and read as typeArr[nowType][tab]. The length of
    /// each row is the tab count.
    /// </summary>
    Texture2D[][] typeArr;

    public Transform tfBtnGoto;
    public UISprite uiSBtnChg;

    public Transform tfBgStreet;

    #endregion

    /// <summary>
    /// Lists last chosen by ClickSubMenu. ClickGoodsItem pages through whichever one matches
    /// nowSltType.
    /// </summary>
    List<ShopItem> shopList;
    List<BagItem> bagList;

    int curPage
    {
        get { return _curPage; }
        set { _curPage = value; }
    }

    int _curPage;

    /// <summary>
    /// Item built in ShowItemDetail for paint and park house previews, rather than taken from the
    /// bag.
    /// </summary>
    public BagItem buyBagItem;

    /// <summary>
    /// Last clothing put on for try-on. Clicking the same item again takes it off and clears this.
    /// </summary>
    BaseItem preDressItem = null;
    /// <summary>
    /// Sell mode, toggled by OnClickBack. While it is true, clicking a bag item sells it instead of
    /// using it.
    /// </summary>
    bool backing = false;

    /// <summary>
    /// Local position the drag camera is snapped to whenever a list is rebuilt, so each new list
    /// starts at its beginning.
    /// </summary>
    Vector3 cameraPos = new Vector3(340f, 0, 0);

    public static void OpenUI(int type)
    {
        // Clears the shared base item, then opens in bag mode on tab 0.
        ItemManager.Item_Base = null;
        OpenUI(type, Constant.CAT_SHOP_BAG);
        //打开小屋装备需要当前的宠物为空
        if (!Global.i.IsMyRoom && Global.i.loc != Locale.Park)
        {
            UserUi.i.ShowMyUserData();
        }
    }

    /// <summary>
    /// 判断是否显示按钮
    /// </summary>
    public bool showMycard
    {
        get
        {
            // The stored flag is read before the login-day check below can write it.
            bool showpaintflag = false;
            if (Tool.HasPlayerPrefs("showMyCardFlag"))
            {
               showpaintflag = Tool.GetPlayerPrefsInt("showMyCardFlag") == 1;
                
            }
            // The getter also writes: once loginDays reaches 3 the flag is stored as 1, so later
            // reads stay eligible through the stored value alone.
            if (DataFactory.MyUserData.loginDays >= 3)
            {
                Tool.SetPlayerPrefsInt("showMyCardFlag", 1);
            }
            // Every condition must hold: an ad is available, the bone category is open, the flag
            // or three login days is present, the language is TW, and the build is Google market
            // or iPhone. Example: loginDays 2 with no stored flag gives false even when all the
            // rest hold.
            return AdUi.haveAd && nowType == SHOP_TYPE_BONE
                && (showpaintflag || DataFactory.MyUserData.loginDays >= 3)
                && LocalLang.myLang == MyLang.TW && (SwithPlat.IsGoogleMarket() || SwithPlat.isIPhone);
        }
    }

    void OnClickMyCard(GameObject go)
    {
        AdUi.OpenUI(true);
    }

    /// <summary>
    /// 免费获取骨头
    /// </summary>
    /// <param name="go"></param>
    void OnClickFreeBone(GameObject go)
    {
        // Nothing happens when the platform reports free bones unavailable.
        if (SwithPlat.CanGetFreeBone())
        {
            if (Chartboost.hasRewardedVideo(CBLocation.Default))
            {
                Chartboost.showRewardedVideo(CBLocation.Default);
            }
            else
            {
                // With nothing cached, a video is requested and show is called right after,
                // without waiting for the cache request.
                Chartboost.cacheRewardedVideo(CBLocation.Default);
                Chartboost.showRewardedVideo(CBLocation.Default);
            }
        }
    }

    /// <summary>
    /// 打开商件骨头页面
    /// </summary>
    /// <param name="param"></param>
    public static void OpenUIBone(object param)
    {
        // Opens the shop side of the bone category on tab BONE_BONE.
        OpenUI(SHOP_TYPE_BONE, Constant.CAT_SHOP_SHOP, BONE_BONE);
    }

    /// <summary>
    /// 行动力页面
    /// </summary>
    /// <param name="param"></param>
    public static void ActPowerPage(object param)
    {
        OpenUI(SHOP_TYPE_POWER, Constant.CAT_SHOP_SHOP, FEED_POWER);
    }

    public static void OpenUI(int type, int sltType, int idx)
    {
        // The statics are set first. A new instance reads them when its Start calls
        // SetAwake(true), and an existing one reads them in the SetAwake call below.
        nowIdx = idx;
        nowType = type;
        nowSltType = sltType;
        if (i == null)
        {
            // With no instance yet, the panel's level is loaded, and the new instance's own Start
            // later shows it.
            Native.i.LoadLv("CatShopUI");

        }
        else
        {
            i.SetAwake(true);
            // Sends the same task notification Start sends, so a reopening reports like a first
            // opening.
            TaskManager.OptFunc(12);
        }
        if (Global.i.loc != Locale.Park)
        {
            // Outside the park, every category except outfit calls DogMgr's OnDressAll and then
            // OutDress.
            if (nowType != Constant.CAT_SHOP_OUTFIT)
            {
                DogMgr.i.OnDressAll();
                DogMgr.i.OutDress();
            }
        }
    }

    public static void OpenUI(int type, int sltType)
    {
        OpenUI(type, sltType, 0);
    }

    /// <summary>
    /// For the house category the street background and goto button always show. For the bone
    /// category they show only in the park, and for other categories they are hidden. The sprite
    /// names the category that OnClickGoto switches to.
    /// </summary>
    void FreshStreetUI()
    {
        if (nowType == Constant.CAT_SHOP_HOUSE)
        {
            uiSBtnChg.spriteName = "gotoBone";
            Tool.NGUIActive(true, tfBtnGoto, tfBgStreet);
        }
        else if (nowType == SHOP_TYPE_BONE)
        {
            uiSBtnChg.spriteName = "gotoPaint";
            Tool.NGUIActive(Global.i.loc == Locale.Park, tfBtnGoto, tfBgStreet);

        }
        else
        {
            Tool.NGUIActive(false, tfBtnGoto, tfBgStreet);
        }
    }

    public static bool IsOpen
    {
        // True only when an instance exists and its GameObject is active.
        get { return i != null && i.IsAct; }
    }

    public static void Unact()
    {
        if (i == null)
        {
            return;
        }
        // Closing goes through the close button's path, so placements and sales are committed here
        // too.
        i.OnClickClose(null);
    }

    public bool IsAct
    {
        // Reads the legacy GameObject.active flag.
        get { return gameObject.active; }
    }


    void Awake()
    {
        // Registers the singleton that every static member relies on.
        i = this;
        if (Global.i != null)
        {
            // Parents the panel under Global's transform. When Global.i is null the panel stays
            // where it was loaded.
            transform.parent = Global.i.transform;
        }
        // Order follows nowType: entries 3 and 4 share picHouseType, and entry 5 is the bone set.
        typeArr = new Texture2D[6][]{
            picFoodsType, picClothesType, picPaintType, picHouseType, picHouseType, picBoneType};
        return;
    }

    public void ClickBag(GameObject obj)
    {
        // Already in bag mode, so nothing is rebuilt.
        if (nowSltType == Constant.CAT_SHOP_BAG)
        {
            return;
        }
        if (Global.i.loc == Locale.Park)
        {
            // In the park the house is redrawn from the owned-items dictionary, dropping any shop
            // previews placed while browsing.
            Park.i.DecorateMyHouse(BagMgr.i.GetMyHouseDic());
        }
        if (NPaintUI.i != null)
        {
            NPaintUI.Unact();
        }
        nowSltType = Constant.CAT_SHOP_BAG;
        backing = false;
        curPage = 0;

        Tool.NGUIActive(true, tfBagSlt, tfShop, tfBtnBack, tfBtnEmpty);
        Tool.NGUIActive(false, tfBag, tfShopSlt, tfBtnBackEmpty, tfBtnReset, uiOff.transform);
        Tool.NGUIActive(false, detail.gameObject);

        // The tab count comes from the category's image row; for example, four images give tabs 0
        // to 3.
        int TypeCount = typeArr[nowType].Length;

        FreshTypeListView(TypeCount);
        // Reselects the current tab with reset true, so the list is rebuilt from the bag starting
        // at page 0.
        ClickSubMenu(typeSelectedObj, true);
    }

    public void ClickShop(GameObject obj)
    {
        TaskManager.OptFunc(16);
        nowSltType = Constant.CAT_SHOP_SHOP;
        backing = false;
        curPage = 0;

        Tool.NGUIActive(false, tfBagSlt, tfShop, tfBtnBack, tfBtnEmpty);
        Tool.NGUIActive(true, tfBag, tfShopSlt, tfBtnBackEmpty, uiOff.transform);

        // The preview categories (outfit, paint, house) get the reset button, and every other
        // category gets the empty placeholder instead.
        Tool.NGUIActive(nowType == Constant.CAT_SHOP_OUTFIT || nowType == SHOP_TYPE_PAINT || nowType == Constant.CAT_SHOP_HOUSE, tfBtnReset);
        Tool.NGUIActive(!(nowType == Constant.CAT_SHOP_OUTFIT || nowType == SHOP_TYPE_PAINT || nowType == Constant.CAT_SHOP_HOUSE), tfBtnEmpty);

        int count = typeArr[nowType].Length;

        FreshTypeListView(count);
        ClickSubMenu(typeSelectedObj, true);
        Tool.NGUIActive(DataFactory.MyUserData.vipLvl > 0, uiOff.transform);
        // Example with five badge textures: vipLvl 2 uses ttOffs[1], vipLvl 5 or 9 uses ttOffs[4],
        // and vipLvl 0 hides the badge.
        if (DataFactory.MyUserData.vipLvl > 0)
        {
            if (DataFactory.MyUserData.vipLvl >= ttOffs.Length)
            {
                uiOff.material.mainTexture = ttOffs[ttOffs.Length - 1];
            }
            else
            {
                uiOff.material.mainTexture = ttOffs[DataFactory.MyUserData.vipLvl - 1];
            }
        }
    }

    void Start()
    {
        // First showing after Awake, and the first time the instance reads the statics set by
        // OpenUI.
        SetAwake(true);
        TaskManager.OptFunc(12);
    }

    void SwitchDressType()
    {
        // Only the outfit category has dress handling. With no current dog nothing is dressed and
        // the switch button is left as it was.
        switch (nowType)
        {
            case Constant.CAT_SHOP_OUTFIT:
                var curDog = DataFactory.MyUserData.currDog;
                if (curDog == null)
                {
                    return;
                }
                DogMgr.i.OnDress(curDog.key);
                // In the player's own room active dogs are counted, elsewhere lead dogs. The
                // switch-dog button needs bag mode, the outfit category and more than one dog.
                int count = Global.i.IsMyRoom ? DogMgr.i.curActiveDogCount : DogMgr.i.curLeadDogCount;
                Tool.NGUIActive(nowSltType == Constant.CAT_SHOP_BAG && nowType == Constant.CAT_SHOP_OUTFIT && count > 1, tfBtnChg);
                break;
        }
    }

    public void SetAwake(bool isShow)
    {
        // Each showing starts outside sell mode on page 0.
        backing = false;
        curPage = 0;

        NGUITools.SetActive(gameObject, isShow);
        // The bone category is forced into shop mode with both mode tabs hidden, whatever
        // nowSltType was.
        if (nowType == SHOP_TYPE_BONE)
        {
            nowSltType = Constant.CAT_SHOP_SHOP;

            Tool.NGUIActive(false, tfBag, tfBagSlt, tfShop, tfShopSlt, tfBtnReset, tfBtnBack, uiOff.transform);
            Tool.NGUIActive(true, tfBtnBackEmpty, tfBtnEmpty);
        }
        else if (nowSltType == Constant.CAT_SHOP_SHOP)
        {
            bool preview = nowType == Constant.CAT_SHOP_OUTFIT || nowType == SHOP_TYPE_PAINT || nowType == Constant.CAT_SHOP_HOUSE;
            Tool.NGUIActive(false, tfBagSlt, tfShop, tfBtnBack, uiOff.transform);
            Tool.NGUIActive(true, tfBag, tfShopSlt, tfBtnBackEmpty);
            Tool.NGUIActive(preview, tfBtnReset);
            Tool.NGUIActive(!preview, tfBtnEmpty);
        }
        else
        {
            // Any mode other than shop is normalized to bag.
            nowSltType = Constant.CAT_SHOP_BAG;

            Tool.NGUIActive(false, tfBag, tfShopSlt, tfBtnReset, tfBtnBackEmpty, uiOff.transform);
            Tool.NGUIActive(true, tfBagSlt, tfShop, tfBtnEmpty, tfBtnBack);
        }
        Tool.NGUIActive(detail.gameObject, false);
        Tool.NGUIActive(false, uiSltItem.transform);

        // When hiding, lists and dressing are not refreshed; only the buttons above are toggled.
        if (isShow)
        {
            FreshUI();
            SwitchDressType();
            FreshStreetUI();
        }
        // The card reads showMycard, which may store its flag. The free-bone button depends on
        // platform and data flags, not on isShow.
        Tool.SetActiveSelf(ttMyCard.gameObject, isShow && showMycard);
        Tool.SetActiveSelf(ttFreeBone.gameObject, (SwithPlat.CanGetFreeBone() && BaseData.FreeBoneVisible));
    }

    public void FreshUI(bool reset = true)
    {

        // Rebuilds the tabs, then selects tab nowIdx, so t_typesLVParent needs a child at that
        // index. reset false keeps the current page.
        int count = typeArr[nowType].Length;

        FreshTypeListView(count);

        ClickSubMenu(t_typesLVParent.GetChild(nowIdx).gameObject, reset);

        int dogCount = Global.i.IsMyRoom ? DogMgr.i.curActiveDogCount : DogMgr.i.curLeadDogCount;
        Debug.Log("__________________________________________________________________");
        Debug.Log("__________________________________________________________________");
        Debug.Log("__________________________curDogCut___________________________" + dogCount);
        Debug.Log("__________________________________________________________________");
        Debug.Log("__________________________________________________________________");
        Tool.NGUIActive(nowSltType == Constant.CAT_SHOP_BAG && nowType == Constant.CAT_SHOP_OUTFIT && dogCount > 1, tfBtnChg);
    }

    public void FreshTypeListView(int cnt)
    {
        // A category with no tab images leaves the tabs as they were.
        if (cnt <= 0)
        {
            Debug.LogWarning("[ CatShopUI ] : list is null or list count is null");
            return;
        }

        for (int i = 0; i < t_typesLVParent.childCount; i++)
        {
            Transform lvItem = t_typesLVParent.GetChild(i);

            // Plant mode hides every tab and clears its image, leaving only the list that
            // ClickSubMenu picks for plant mode.
            if (FarmManager.i.PlantMode)
            {
                TypeItemAttr uiA = lvItem.GetComponent<TypeItemAttr>();
                if (uiA != null)
                {
                    uiA.type_tag.mainTexture = null;
                }
                NGUITools.SetActive(lvItem.gameObject, false);
            }
            else if (i > cnt - 1)
            {
                NGUITools.SetActive(lvItem.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(lvItem.gameObject, true);
                TypeItemAttr uiAttr = lvItem.GetComponent<TypeItemAttr>();
                // The tab's type is its position. ClickSubMenu reads type 0 as the whole category
                // and type n as sub-list n-1.
                uiAttr.type = i;
                if (i == 0)
                {
                    // Tab 0 shows the category's first image in bag mode and picNew in shop mode.
                    switch (nowSltType)
                    {
                        case Constant.CAT_SHOP_BAG:
                            uiAttr.type_tag.material.mainTexture = typeArr[nowType][i];
                            break;
                        case Constant.CAT_SHOP_SHOP:
                            uiAttr.type_tag.material.mainTexture = picNew;
                            break;
                    }
                }
                else
                {
                    uiAttr.type_tag.material.mainTexture = typeArr[nowType][i];
                }
                uiAttr.InitUI();
            }

        }

        // Asks the grid to lay out again after tabs were shown or hidden.
        typeGrid.repositionNow = true;
    }

    public void BuyItem(GameObject param)
    {
        // Does nothing until a goods slot has been selected.
        if (this.itemSelectedObj == null)
        {
            return;
        }

        GoodsItemAttr itemAttr = this.itemSelectedObj.GetComponent<GoodsItemAttr>();
        BaseItem item = itemAttr.data;
        // Only the item's sId is passed to the shop manager.
        ShopMgr.i.BuyItem(item.sId);
    }

    /// <summary>
    /// 点击类型按钮【服饰或者油漆等】
    /// </summary>
    /// <param name="itemObj"></param>
    private void ClickGoodsType(GameObject itemObj)
    {
        // Clicking the tab already selected does not reload or reset paging, but the task
        // notification still fires.
        if (itemObj != typeSelectedObj)
        {
            backing = false;
            curPage = 0;
            //将物品条件菜单激活
            ClickSubMenu(itemObj);
        }

        TaskManager.OptFunc(23);
    }

    /// <summary>
    /// 初始化列表
    /// </summary>
    /// <param name="itemObj"></param>
    /// <param name="reset"></param>
    private void ClickSubMenu(GameObject itemObj, bool reset = true)
    {


        // Deselects the previous tab before marking the new one. itemObj must carry a
        // TypeItemAttr.
        TypeItemAttr preAttr = null;
        if (typeSelectedObj != null)
        {
            preAttr = typeSelectedObj.GetComponent<TypeItemAttr>();
            preAttr.Selected(false);
        }

        typeSelectedObj = itemObj;
        preAttr = typeSelectedObj.GetComponent<TypeItemAttr>();
        preAttr.Selected(true);
        int count = Global.i.IsMyRoom ? DogMgr.i.curActiveDogCount : DogMgr.i.curLeadDogCount;
        Tool.NGUIActive(nowSltType == Constant.CAT_SHOP_BAG && nowType == Constant.CAT_SHOP_OUTFIT && count > 1, tfBtnChg);
        // reset false, as used by FreshUI(false) after a bag deletion, keeps curPage and the page
        // flags so the same page is redrawn.
        if (reset)
        {
            index = 0;
            isFirstPage = true;
            isLastPage = false;
            curPageSize = 0;
            curPage = 0;
        }
        nowIdx = preAttr.type;
        int dataType = preAttr.type;
        switch (nowSltType)
        {
            case Constant.CAT_SHOP_BAG:
                // In the park the bag list is house items. Tab 0 is the full house list; tab n is
                // the dictionary entry keyed by GetHouseDicKeyByType(n-1), or null when there is
                // none, which hides the goods area.
                if (Global.i.loc == Locale.Park)
                {
                    if (dataType == 0)
                    {
                        this.bagList = BagMgr.i.mAllBagHouseItemList;
                    }
                    else
                    {
                        Dictionary<int, List<BagItem>> myBagHouseDic = BagMgr.i.GetMyBagHouseDic();
                        int keys = GetHouseDicKeyByType((dataType - 1));
                        if (myBagHouseDic.ContainsKey(keys))
                        {
                            this.bagList = myBagHouseDic[keys];
                        }
                        else
                        {
                            this.bagList = null;
                        }
                    }
                    FreshListView(0, this.bagList);
                }
                else
                {
                    // Plant mode reads sub-list 3 of the current category regardless of the tab.
                    if (FarmManager.i.PlantMode)
                    {
                        bagList = BagMgr.i[nowType, 3];
                    }
                    else if (dataType == 0)
                    {
                        // A category missing from itemTypeList gives null, and FreshListView then
                        // hides the list.
                        bagList = BagMgr.i.itemTypeList.ContainsKey(nowType) ? BagMgr.i.itemTypeList[nowType] : null;
                    }
                    else
                    {
                        bagList = BagMgr.i[nowType, dataType - 1];
                    }
                    FreshListView(0, bagList);
                }
                break;
            case Constant.CAT_SHOP_SHOP:
                if (FarmManager.i.PlantMode)
                {
                    // Plant mode in the shop reads category 3, sub-list 3, whatever nowType is.
                    shopList = ShopMgr.i[3, 3];
                }
                else if (dataType == 0)
                {
                    shopList = ShopMgr.i.allItemList[nowType];
                }
                else
                {
                    shopList = ShopMgr.i[nowType, dataType - 1];
                }
                FreshListView(0, this.shopList);
                break;
        }

        // Refreshed on each tab change because showMycard depends on nowType.
        Tool.SetActiveSelf(ttMyCard.gameObject, showMycard);
    }

    /// <summary>
    /// 根据类型返回列表的Key
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private int GetHouseDicKeyByType(int type)
    {
        // Maps a house sub-type to the key of BagMgr's house dictionary. A type matching none of
        // the cases returns 0.
        int keys = 0;
        switch (type)
        {
            case (int)BaseData.HOUSE_TYPE.WALL:
                keys = 0x70100000;
                break;
            case (int)BaseData.HOUSE_TYPE.PLOT:
                keys = 0x70200000;
                break;
            case (int)BaseData.HOUSE_TYPE.FURNITURE:
                keys = 0x70300000;
                break;
            case (int)BaseData.HOUSE_TYPE.DECORATE:
                keys = 0x70400000;
                break;
            case (int)BaseData.HOUSE_TYPE.GROUND:
                keys = 0x70500000;
                break;
            case (int)BaseData.HOUSE_TYPE.DWELLING:
                keys = 0x70600000;
                break;
            case (int)BaseData.HOUSE_TYPE.OBJECT:
                keys = 0x70700000;
                break;
            case (int)BaseData.HOUSE_TYPE.BG:
                keys = 0x70800000;
                break;
        }

        return keys;
    }


    /// <summary>
    /// 加载物品列表【shop list for default】
    /// </summary>
    /// <param name="type"></param>
    public void FreshListView(int type, List<ShopItem> mList)
    {
        // A null or empty list hides the goods area and leaves the paging state unchanged.
        if (mList == null || mList.Count <= 0)
        {
            Tool.NGUIActive(t_goodsLVParent, false);
            return;
        }

        this.itemSelectedObj = null;
        Tool.NGUIActive(t_goodsLVParent, true);

        int cnt = mList.Count;

        // Page layout: the first page holds 19 items plus a next entry, middle pages hold 18 items
        // between previous and next, and the last page holds up to 19 items after the previous
        // entry.
        int pageSize_min = ITEM_NUM - 1;
        int pageSize_middle = ITEM_NUM - 2;
        // Examples: 20 items or fewer give one page; 21 items give (2 / 18) + 2 = 2 pages; 50
        // items give (31 / 18) + 2 = 3 pages.
        int pageCnt = cnt <= ITEM_NUM ? 1 : ((cnt - pageSize_min) / pageSize_middle + 2);
        switch (type)
        {
            // type -1 steps back one page, clamped at 0. index is then recomputed as the number of
            // items on all earlier pages.
            case -1:
                if (curPage <= 0)
                {
                    curPage = 0;
                }
                else
                {
                    curPage -= 1;
                }
                isLastPage = false;
                // Example: page 2 starts at (2 - 1) * 18 + 19 = 37, and page 1 starts at 19.
                index = (curPage == 0) ? 0 : ((curPage - 1) * pageSize_middle + pageSize_min);

                if (pageCnt == 1)
                {
                    isFirstPage = true;
                    isLastPage = true;
                }
                else
                {
                    if (curPage <= 0)
                    {
                        isFirstPage = true;
                    }
                }

                break;
            // type 1 steps forward, clamped at the last page, and marks the last page so the
            // trailing slots either show items or are hidden.
            case 1:
                if (curPage >= pageCnt - 1)
                {
                    curPage = pageCnt - 1;
                }
                else
                {
                    curPage += 1;
                }
                index = curPage == 0 ? 0 : ((curPage - 1) * pageSize_middle + pageSize_min);

                isFirstPage = false;
                if (curPage >= (pageCnt - 1))
                {
                    isLastPage = true;
                }
                break;
            // type 0 redraws the current page, as after a tab change or a deletion.
            case 0:
                index = curPage == 0 ? 0 : ((curPage - 1) * pageSize_middle + pageSize_min);
                if (pageCnt <= 1)
                {
                    isFirstPage = true;
                    isLastPage = true;
                }
                break;
        }

        curPageSize = 0;

        // With 50 items: page 0 shows items 0–18 in slots 0–18 and a next entry in slot 19. Page 1
        // shows previous, items 19–36 and next. Page 2 shows previous, items 37–49 in slots 1–13,
        // and hides slots 14–19.
        for (int i = 0; i < t_goodsLVParent.childCount; i++)
        {
            Transform lvItem = t_goodsLVParent.GetChild(i);

            NGUITools.SetActive(lvItem.gameObject, true);
            GoodsItemAttr goodsAttr = lvItem.GetComponent<GoodsItemAttr>();
            // Slot 0 holds the first item only on the first page. Otherwise it is set up with -1,
            // which ClickGoodsItem handles as the previous-page entry.
            if (i == 0)
            {
                if (isFirstPage)
                {
                    goodsAttr.InitUI(mList[index]);
                    goodsAttr.ShowBtnBack(backing);
                    curPageSize += 1;
                    index += 1;
                }
                else
                {
                    goodsAttr.InitUI(null, -1);
                }
            }
            else if (i == (ITEM_NUM - 1))
            {
                if (isLastPage)
                {
                    if (index >= cnt)
                    {
                        NGUITools.SetActive(t_goodsLVParent.GetChild(i).gameObject, false);
                    }
                    else
                    {
                        goodsAttr.InitUI(mList[index]);
                        goodsAttr.ShowBtnBack(backing);
                        curPageSize += 1;
                        index += 1;
                    }
                }
                else
                {
                    goodsAttr.InitUI(null, 1);
                }
            }
            else
            {
                if (isLastPage)
                {
                    if (index < cnt)
                    {
                        goodsAttr.InitUI(mList[index]);
                        goodsAttr.ShowBtnBack(backing);
                        curPageSize += 1;
                        index += 1;
                    }
                    else
                    {
                        NGUITools.SetActive(t_goodsLVParent.GetChild(i).gameObject, false);
                    }
                }
                else
                {
                    goodsAttr.InitUI(mList[index]);
                    goodsAttr.ShowBtnBack(backing);
                    curPageSize += 1;
                    index += 1;
                }
            }
        }

        // Any running SpringPosition is disabled first so it cannot pull the camera away from
        // cameraPos after the snap.
        goodsGrid.repositionNow = true;
        SpringPosition xdSpring = moveCamera.GetComponent<SpringPosition>();
        if (xdSpring != null)
        {
            xdSpring.enabled = false;
        }
        moveCamera.transform.localPosition = cameraPos;
    }

    /// <summary>
    /// 加载物品列表【bagList list for condition item ,[constant.CAT_SHOP_BAG]】
    /// </summary>
    /// <param name="type">扩展菜单型</param>
    /// <param name="mList"></param>
    public void FreshListView(int type, List<BagItem> mList)
    {

        // Same pager as the shop overload. The difference is that on pages other than the last,
        // middle slots past the end of the list are hidden but still counted.
        if (mList == null || mList.Count <= 0)
        {
            Tool.NGUIActive(t_goodsLVParent, false);
            return;
        }
        this.itemSelectedObj = null;
        Tool.NGUIActive(t_goodsLVParent, true);


        int cnt = mList.Count;

        int pageSize_min = ITEM_NUM - 1;
        int pageSize_middle = ITEM_NUM - 2;
        int pageCnt = cnt <= ITEM_NUM ? 1 : ((cnt - pageSize_min) / pageSize_middle + 2);
        switch (type)
        {
            case -1:
                if (curPage <= 0)
                {
                    curPage = 0;
                }
                else
                {
                    curPage -= 1;
                }
                isLastPage = false;
                index = curPage == 0 ? 0 : ((curPage - 1) * pageSize_middle + pageSize_min);

                if (pageCnt == 1)
                {
                    isFirstPage = true;
                    isLastPage = true;
                }
                else
                {
                    if (curPage <= 0)
                    {
                        isFirstPage = true;
                    }
                }

                break;
            case 1:
                if (curPage >= pageCnt - 1)
                {
                    curPage = pageCnt - 1;
                }
                else
                {
                    curPage += 1;
                }
                index = curPage == 0 ? 0 : ((curPage - 1) * pageSize_middle + pageSize_min);

                isFirstPage = false;
                if (curPage >= (pageCnt - 1))
                {
                    isLastPage = true;
                }
                break;
            case 0:
                index = curPage == 0 ? 0 : ((curPage - 1) * pageSize_middle + pageSize_min);
                if (pageCnt <= 1)
                {
                    isFirstPage = true;
                    isLastPage = true;
                }
                break;
        }

        curPageSize = 0;

        for (int i = 0; i < t_goodsLVParent.childCount; i++)
        {
            Transform lvItem = t_goodsLVParent.GetChild(i);

            NGUITools.SetActive(lvItem.gameObject, true);
            GoodsItemAttr goodsAttr = lvItem.GetComponent<GoodsItemAttr>();
            if (i == 0)
            {
                if (isFirstPage)
                {
                    goodsAttr.InitUI(mList[index]);
                    goodsAttr.ShowBtnBack(backing);
                    curPageSize += 1;
                    index += 1;
                }
                else
                {
                    goodsAttr.InitUI(null, -1);
                }
            }
            else if (i == 19)
            {
                if (isLastPage)
                {
                    if (index >= cnt)
                    {
                        NGUITools.SetActive(t_goodsLVParent.GetChild(i).gameObject, false);
                    }
                    else
                    {
                        goodsAttr.InitUI(mList[index]);
                        goodsAttr.ShowBtnBack(backing);
                        curPageSize += 1;
                        index += 1;
                    }
                }
                else
                {
                    goodsAttr.InitUI(null, 1);
                }
            }
            else
            {
                if (isLastPage)
                {
                    if (index < cnt)
                    {
                        goodsAttr.InitUI(mList[index]);
                        goodsAttr.ShowBtnBack(backing);
                        curPageSize += 1;
                        index += 1;
                    }
                    else
                    {
                        NGUITools.SetActive(t_goodsLVParent.GetChild(i).gameObject, false);
                    }
                }
                else
                {
                    // On pages other than the last, a slot beyond the list end is hidden, yet
                    // curPageSize and index still advance for it.
                    if (index < mList.Count)
                    {
                        goodsAttr.InitUI(mList[index]);
                        goodsAttr.ShowBtnBack(backing);
                    }
                    else
                    {
                        NGUITools.SetActive(lvItem.gameObject, false);
                    }
                    curPageSize += 1;
                    index += 1;
                }
            }
        }

        goodsGrid.repositionNow = true;
        SpringPosition xdSpring = moveCamera.GetComponent<SpringPosition>();
        if (xdSpring != null)
        {
            xdSpring.enabled = false;
        }
        moveCamera.transform.localPosition = cameraPos;

    }

    private void ClickGoodsItem(GameObject itemObj)
    {
        // Moves the selection highlight from the previously selected slot to the clicked one.
        GoodsItemAttr goodsAttr = null;
        if (itemSelectedObj != null)
        {
            goodsAttr = itemSelectedObj.GetComponent<GoodsItemAttr>();
            goodsAttr.Selected(false);
        }

        itemSelectedObj = itemObj;
        goodsAttr = itemObj.GetComponent<GoodsItemAttr>();
        goodsAttr.Selected(true);

        // In sell mode a bag item is sold by its key and nothing else runs. Shop items fall
        // through to the normal handling.
        if (backing)
        {
            BagItem bItem = goodsAttr.data as BagItem;
            if (bItem != null)
            {
                BagMgr.i.SaleItem(bItem.key);
                return;
            }
        }

        // Slot type: -1 turns to the previous page, 0 is an item, 1 turns to the next page.
        switch (goodsAttr.type)
        {
            case -1:
                switch (nowSltType)
                {
                    case Constant.CAT_SHOP_BAG:
                        FreshListView(-1, bagList);
                        break;
                    case Constant.CAT_SHOP_SHOP:
                        FreshListView(-1, shopList);
                        break;
                }
                break;
            case 0:
                switch (nowSltType)
                {
                    case Constant.CAT_SHOP_BAG:
                        // Bag items are used through SltBagItem. Items whose sub equals 0x4F000000
                        // also open their shop record in the detail view with shop set to false.
                        SltBagItem(goodsAttr.data);
                        if (goodsAttr.data != null && goodsAttr.data.sub == 0x4F000000)//邀请好友上线的发放物品
                        {
                            ShowItemDetail(ShopMgr.i.GetAnyData(goodsAttr.data.sId), false);
                        }
                        TaskManager.OptFunc(23);
                        break;
                    case Constant.CAT_SHOP_SHOP:
                        // Shop items open the detail view, and for clothes, paint or park house
                        // items a preview is applied as well.
                        ShowItemDetail(goodsAttr.data);
                        TaskManager.OptFunc(24);
                        break;
                }
                break;
            case 1:
                switch (nowSltType)
                {
                    case Constant.CAT_SHOP_BAG:
                        FreshListView(1, bagList);
                        break;
                    case Constant.CAT_SHOP_SHOP:
                        FreshListView(1, shopList);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// 选择背包物品
    /// </summary>
    /// <param name="item"></param>
    private void SltBagItem(BaseItem item)
    {
        // Categories other than these four do nothing when a bag item is selected.
        switch (nowType)
        {
            case SHOP_TYPE_POWER:
            case Constant.CAT_SHOP_OUTFIT:
            case SHOP_TYPE_PAINT:
            case Constant.CAT_SHOP_HOUSE:
                // Start point at the screen centre. Random.Range(int, int) excludes its upper
                // bound, so the x offset is -5..4 times 50, that is -250 to +200 pixels.
                Vector3 scrScreenPass = new Vector3(Screen.width / 2, Screen.height / 2, -1000);//滑动起始icon的坐标
                scrScreenPass.x += UnityEngine.Random.Range(-5, 5) * 50;
                BagMgr.i.SwitchItem((BagItem)item, scrScreenPass);
                break;
        }
    }

    public bool IsInside(Vector3 posi)
    {
        // Points with y under 80 count as over the panel, but only while it is active.
        return IsAct && posi.y < 80;
    }

    public static bool IsTypeAct(int type)
    {
        return i != null && i.IsAct && nowType == type;
    }

    public void HideItemDetailUI()
    {
        detail.CloseUI();
    }

    private void ShowItemDetail(BaseItem item, bool shop = true)
    {
        // The detail view is filled first, then a preview is applied according to sTypeIdx.
        detail.ShowItemDetail(item, shop);

        switch (item.sTypeIdx)
        {
            case BaseData.SHOP_TYPE.CLOTHES:
                // Try-on toggle: a different item is put on and remembered, while clicking the
                // remembered item again takes it off.
                if (preDressItem == null || preDressItem.sId != item.sId)
                {
                    Character.i.PutOnItem(DogMgr.i.iDog, item.sId);
                    preDressItem = item;
                }
                else
                {
                    Character.i.TakeOffItem(DogMgr.i.iDog, item.sId);
                    preDressItem = null;
                }
                break;
            case BaseData.SHOP_TYPE.PAINT:
                // The preview is a new BagItem whose key is sId + "_" + a random idx, with isShop
                // set, laid out through PaintMgr.
                buyBagItem = new BagItem();
                buyBagItem.sId = item.sId;
                buyBagItem.nId = CommonUtils.ParseInt16(item.sId);
                buyBagItem.idx = CommonUtils.GetRandomInt(10000000).ToString();
                buyBagItem.std = ItemMgr.i[item.sId];
                buyBagItem.key = buyBagItem.sId + "_" + buyBagItem.idx;
                buyBagItem.isShop = true;
                Global.ImproveItem(buyBagItem);
                PaintMgr.i.LayoutItem(buyBagItem, true);
                break;
            case BaseData.SHOP_TYPE.HOUSE11:
                if (Global.i.loc == Locale.Park)
                {
                    // A movable house item is placed as an item flagged in use, becomes the park's
                    // selection, and opens the paint panel. Other items are applied by sId alone,
                    // with no selection and the paint panel closed.
                    if (CatUnitRoom.CanMove(item.sId))
                    {
                        buyBagItem = new BagItem();
                        buyBagItem.sId = item.sId;
                        buyBagItem.nId = CommonUtils.ParseInt16(item.sId);
                        buyBagItem.idx = CommonUtils.GetRandomInt(10000000).ToString();
                        buyBagItem.std = ItemMgr.i[item.sId];
                        buyBagItem.key = buyBagItem.sId + "_" + buyBagItem.idx;
                        buyBagItem.isUse = true;
                        Park.i.DecorateMyHouse(buyBagItem);
                        ParkMgr.i.m_selectItem = buyBagItem;
                        NPaintUI.Act();
                    }
                    else
                    {
                        buyBagItem = new BagItem();
                        buyBagItem.sId = item.sId;
                        Park.i.DecorateMyHouse(item.sId);
                        ParkMgr.i.m_selectItem = null;
                        NPaintUI.Unact();
                    }
                }
                break;
            case BaseData.SHOP_TYPE.DECORATE:
                // Decorate items only get the detail view.
                break;
        }
    }

    public void OnClickClose(GameObject go)
    {
        // Hides the panel first, then commits placements and pending sales in the bag manager.
        Tool.NGUIActive(false, gameObject);
        BagMgr.i.CommitPlace();
        BagMgr.i.CommitSale();
        Tool.NGUIActive(false, tfBtnChg);
        if (FarmManager.i.PlantMode)
        {
            // Plant mode: restores the bar, clears the highlight of the seed chosen earlier, and
            // resets the choice.
            FixUi.i.ShowBar(true);
            if (BagMgr.i.hasChoosed)
            {
                DelItemHl(BagMgr.i.prevChooseSeed);
            }
            BagMgr.i.resetChoose();
        }
        else
        {
            if (Global.i.loc != Locale.Park)
            {
                // Away from the park, previews are undone through OnClickReset, dogs are undressed
                // and the right menu is flagged inactive.
                OnClickReset(null);
                if (nowType == SHOP_TYPE_PAINT)
                {
                    NPaintUI.Unact();
                }
                DogMgr.i.OutDress();
                RMenuUi.i.isAct = false;
            }
            else
            {
                // In the park, shop mode redraws the house from owned items to discard previews.
                // Friend.Act then runs in either mode.
                if (nowSltType == Constant.CAT_SHOP_SHOP)
                {
                    Park.i.DecorateMyHouse(BagMgr.i.GetMyHouseDic());
                }
                Friend.Act();
            }
            //打开小屋装备需要当前的宠物为空
            if (!Global.i.IsMyRoom && Global.i.loc != Locale.Park)
            {
                UserUi.i.OnRoom();
            }
            // The paint panel is closed on every close outside plant mode.
            NPaintUI.Unact();
        }
    }

    public void OnClickBack(GameObject go)
    {
        // go must not be null, since its name is logged.
        Debug.Log("[ CatShopUI.OnClickBack ] : gameObject.name : " + go.name);
        // Each press flips sell mode. Only active item slots (type 0) show the sell button, and
        // paging entries have it hidden.
        backing = !backing;
        for (int i = 0; i < t_goodsLVParent.childCount; i++)
        {
            Transform lvItem = t_goodsLVParent.GetChild(i);
            if (lvItem.gameObject.active)
            {
                GoodsItemAttr goodsAttr = lvItem.GetComponent<GoodsItemAttr>();
                if (goodsAttr.type == 0)
                {
                    goodsAttr.ShowBtnBack(backing);
                }
                else
                {
                    goodsAttr.ShowBtnBack(false);
                }
            }
        }

        // Leaving sell mode commits pending sales at once. Closing the panel also commits them.
        if (!backing)
        {
            BagMgr.i.CommitSale();
        }
    }

    public static void DressReset()
    {
        // With no dog being dressed there is nothing to reset.
        if (DogMgr.i.dressDog == null)
        {
            return;
        }
        Character.i.Reset(DogMgr.i.dressDog.name);
        DogMgr.i.ResetDress();
    }

    public static void PaintReset()
    {
        // Paint previews are cleared, then the room or yard is redrawn according to location.
        // Other locations only get the clear.
        PaintMgr.i.Gc();
        switch (Global.i.loc)
        {
            case Locale.Room:
                BagMgr.i.OnHouse();
                break;
            case Locale.Yard:
                BagMgr.i.OnYard();
                break;
        }
    }

    public static void PaintHouseReset()
    {
        // Park.i is checked because outside the park it may not exist.
        if (Park.i != null)
        {
            Park.i.DecorateMyHouse(BagMgr.i.GetMyHouseDic());
        }
    }

    public void OnClickReset(GameObject go)
    {
        // Undoes previews for the current category. Categories with no preview are left alone.
        if (nowType == Constant.CAT_SHOP_OUTFIT)
        {
            DressReset();
        }
        else if (nowType == SHOP_TYPE_PAINT)
        {
            PaintReset();
        }
        else if (nowType == Constant.CAT_SHOP_HOUSE)
        {
            PaintHouseReset();
        }
    }

    public void OnClickChg(GameObject go)
    {
        DogMgr.i.SwitchDress();
    }

    public void DragSltItem(Texture2D pic, Vector3 pos)
    {
        uiSltItem.material.mainTexture = pic;
        Tool.NGUIActive(true, uiSltItem.transform);

        // The screen position is converted through the cursor camera, and z is set to 0.
        Vector3 worldPosi = cursorCamera.GetComponent<Camera>().ScreenToWorldPoint(pos);
        worldPosi.z = 0;
        uiSltItem.transform.position = worldPosi;
    }

    public void AddItemHl(BagItem data)
    {
        // Slots are looked up by GameObject name equal to the item key, so only a slot named after
        // the key is marked.
        GoodsItemAttr goods = FindItem(data.key);
        if (goods != null)
        {
            goods.used = true;
        }
        if (Global.i.loc == Locale.Park)
        {
            // In the park the house item with this sId is flagged in use, or the item is added to
            // the house bag when none is found.
            BagItem bitem = BagMgr.i.GetHouseItemFromUse(data.sId,true);
            if (bitem != null)
            {
                bitem.isUse = true;
            }
            else
            {
                BagMgr.i.AddHouseBagItem(data);
            }
        }
    }

    public void DelItemHl(BagItem data)
    {
        GoodsItemAttr goods = FindItem(data.key);
        if (goods != null)
        {
            goods.used = false;
        }
        // Unlike AddItemHl, the house item's use flag is cleared in any location.
        BagItem bitem = BagMgr.i.GetHouseItemFromUse(data.sId,true);
        if (bitem != null)
        {
            bitem.isUse = false;
        }
    }

    public static void UpdItemProgress(BagItem data)
    {
        // Bag updates arriving while the panel is closed are ignored.
        if (i == null || !i.IsAct)
        {
            return;
        }

        GoodsItemAttr goods = i.FindItem(data.key);
        if (goods == null)
        {
            return;
        }
        goods.UpdItem(data);
    }

    /// <summary>
    /// 删除UI上背包相删的物品
    /// </summary>
    /// <param name="data"></param>
    public static void DelItem(BagItem data)
    {
        if (i == null || !i.IsAct)
        {
            return;
        }

        i._DelItem(data);
    }

    /// <summary>
    /// 背包中删除物品后更新UI
    /// </summary>
    /// <param name="data"></param>
    private void _DelItem(BagItem data)
    {
        // Rebuilds the tabs and the current tab's list with reset false, so the page being viewed
        // stays open.
        FreshUI(false);
    }

    /// <summary>
    /// 通过名字查找物品
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    private GoodsItemAttr FindItem(string name)
    {
        // Transform.Find looks among the direct children by name, so slot names must equal item
        // keys.
        Transform goods = t_goodsLVParent.Find(name);
        if (goods != null)
        {
            GoodsItemAttr attr = goods.gameObject.GetComponent<GoodsItemAttr>();
            return attr;
        }
        return null;
    }

    public static bool Pack(Vector2 pos)
    {
        if (i == null)
        {
            return false;
        }

        // The Vector2 converts implicitly to a Vector3 with z = 0 before the y test.
        if (i.IsInside(pos))
        {
            return true;
        }
        return false;
    }

    #region 实装头骨入口
    public void OnClickGoto()
    {
        // Works only in the park. It switches between the house and bone categories by reopening;
        // OpenUI(type) asks for bag mode, but SetAwake forces the bone category into shop mode.
        if (Global.i.loc != Locale.Park)
        {
            return;
        }
        switch (nowType)
        {
            case Constant.CAT_SHOP_HOUSE:
                uiSBtnChg.spriteName = "gotoBone";
                CatShopUI.OpenUI(SHOP_TYPE_BONE);
                break;
            case SHOP_TYPE_BONE:
                uiSBtnChg.spriteName = "gotoPaint";
                CatShopUI.OpenUI(Constant.CAT_SHOP_HOUSE);
                break;
        }
    }
    #endregion
}
