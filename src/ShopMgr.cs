/*
 * Keeps the shop catalogue in a lazily created singleton and handles buying from it. Setting the
 * xml property rebuilds the tables. Each parsed item is filtered by platform and sale flags, then
 * filed three ways: by type index and sub index, by id, and into a flat per-type list. BuyItem
 * routes platform payments to native or SDK handlers, and sends every other purchase to the server
 * as a message that carries the item and money-check fields. DoSuccess receives the reply,
 * dispatches on the sent "cmd", deducts currency and grants bag items, pets or account upgrades.
 * ParseSub moves an item's subIdx to the slot of another sub code, and GetGameData builds GameData
 * from a pet hashtable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class ShopMgr : AbstractBaseAction
{
    /// <summary>
    /// Created on the first read of i. LogoutGC sets it back to null, so the next read builds a
    /// fresh, empty instance.
    /// </summary>
    private static ShopMgr _i;

    /// <summary>
    /// Indexed as [type index][sub index][sId] and filled only by SetData. Only the private
    /// three-key indexer reads it.
    /// </summary>
    private Dictionary<string, ShopItem>[][] itemsss;
    /// <summary>
    /// Same shape as itemsss but ordered for display: SetData puts FIRST items at the front and
    /// appends every other item.
    /// </summary>
    private List<ShopItem>[][] _itemsss;
    /// <summary>
    /// One flat list per type index. Only NEW and FIRST items enter it, with FIRST items at the
    /// front.
    /// </summary>
    public List<ShopItem>[] allItemList;

    public const int FEED = 0;
    public const int DRESS = 1;
    public const int PAINT = 2;
    public const int YARD = 3;
    public const int HOUSE = 4;
    public const int BONE = 5;
    /// <summary>
    /// GIFT has the value 4, the same as HOUSE, so both constants address the same type slot.
    /// </summary>
    public const int GIFT = 4;
    /// <summary>
    /// PROP is 6, the seventh type slot, which Init sizes with STONE_CNT.
    /// </summary>
    public const int PROP = 6;
    public const int YARD_ZHALAN = 0; // 小花园 栅栏 分类下标
    public const int YARD_GAMES = 1;	// 小花园 游乐场分类下标
    public const int YARD_TREE = 2;
    public const int YARD_FARM = 3;
    /// <summary>
    /// Sizes of the per-type sub arrays built in Init, for type indexes 0 to 6 in order. SetData
    /// drops any item whose subIdx is at or above the count for its type.
    /// </summary>
    private const int FEED_CNT = 9;
    private const int DRESS_CNT = 8;
    private const int PAINT_CNT = 14;
    private const int YARD_CNT = 4;
    private const int HOUSE_CNT = 9;
    private const int BONE_CNT = 2;
    private const int STONE_CNT = 5;
    /// <summary>
    /// Parsed from the buy_type attribute. COLOR_LEAF_BUY makes the xml setter put the price in
    /// nColorLeaf, and makes DoBuy charge color leaves.
    /// </summary>
    public enum BUY_TYPE
    {
        NONE_BUY = 0,
        COLOR_LEAF_BUY = 1,
    }
    /// <summary>
    /// Holds every item that passed SetData's bounds checks, keyed by sId. A later item with the
    /// same sId replaces the earlier one.
    /// </summary>
    Dictionary<string, ShopItem> allItems;
    /// <summary>
    /// Items whose is_sale attribute was not "1". They stay out of the category tables but can
    /// still be found through GetUnSale and GetAnyData.
    /// </summary>
    Dictionary<string, ShopItem> unSales;

    /// <summary>
    /// Discount factor set by UpdVipLv; 1 means full price.
    /// </summary>
    public float saleOff = 1f;

    private static Dictionary<string, int> qe;
    private static Dictionary<string, int> qf;

    /// <summary>
    /// Indexed by VIP level 0 to 8; higher levels clamp to the last entry. Example: level 4 gives
    /// 0.8, and level 12 gives 0.6.
    /// </summary>
    private static float[] saleOffs ={1f,0.95f,0.9f,0.85f,0.8f,0.7f,0.6f,0.6f,0.6f};

    private ShopMgr()
    {
    }

    /// <summary>
    /// Init runs before the instance is returned, so the tables exist and are empty even before any
    /// xml has been set.
    /// </summary>
    public static ShopMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new ShopMgr();
                _i.Init();
            }
            return _i;
        }
    }

    /// <summary>
    /// Item id read by retriveItem. LogoutGC clears only _i, so this value survives a logout.
    /// </summary>
    public static string getitemid = string.Empty;
    /// <summary>
    /// After this call the catalogue must be loaded again through xml, because the next read of i
    /// starts with empty tables.
    /// </summary>
    public static void LogoutGC()
    {
        _i = null;
    }
    /// <summary>
    /// Returns the per-sub display lists for one type. A type outside 0 to 6 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public List<ShopItem>[] this[int type]
    {
        get { return _itemsss[type]; }
    }

    public List<ShopItem> this[int type, int sub]
    {
        get { return _itemsss[type][sub]; }
    }

    /// <summary>
    /// Unlike the string indexer, this one throws KeyNotFoundException when the id is absent from
    /// the slot.
    /// </summary>
    private ShopItem this[int type, int sub, string id]
    {
        get { return itemsss[type][sub][id]; }
    }

    /// <summary>
    /// Returns null for an unknown id. Unsold items are not in allItems, so GetAnyData is needed to
    /// reach them.
    /// </summary>
    public ShopItem this[string id]
    {
        get
        {
            return allItems.ContainsKey(id) ? allItems[id] : null;
        }
    }

    #region 道具处理
    /// <summary>
    /// Rewrites item.subIdx from the item's sub code. The COLOR_LEAF_BUY value of 2 is set first,
    /// and the if/else chain below can still overwrite it. Only the first matching branch applies,
    /// and a sub matching no branch keeps its current subIdx. Most branches take the index that
    /// Global.ItemSub2Idx gives for a different sub code, so items of several sub codes share one
    /// display slot.
    /// </summary>
    public static void ParseSub(BaseItem item)
    {
        if (item is ShopItem && ((ShopItem)item).m_nBuyType == BUY_TYPE.COLOR_LEAF_BUY)
        {
            item.subIdx = 2;
        }

        // 部分家具热点挪到小花园了
        if (item.sub == 275775488)
        {
            item.subIdx = Global.ItemSub2Idx(271581184);
        }
        else if (item.sub == 276824064)
        {
            item.subIdx = Global.ItemSub2Idx(274726912);
        }
        else if (item.sub == 301989888)
        {
            item.subIdx = Global.ItemSub2Idx(275775488);
        }
        else if (item.sub == 278921216 || item.sub == 279969792)
        {
            item.subIdx = Global.ItemSub2Idx(272629760);
        }
        else if (item.sub == 807403520)
        {
            item.subIdx = Global.ItemSub2Idx(806354944);
        }
        else if (item.sub == 810549248 || item.sub == 812646400 || item.sub == 813694976)
        {
            item.subIdx = Global.ItemSub2Idx(809500672);
        }
        else if (item.sub == 808452096 || item.sub == 809500672)
        {
            // These two codes take their own slot shifted one lower. For example, sub 808452096
            // gets ItemSub2Idx(808452096) - 1.
            item.subIdx = Global.ItemSub2Idx(item.sub) - 1;
        }
        else if (item.sub == 537919488 || item.sub == 538968064 || item.sub == 545259520 || item.sub == 547356672 || item.sub == 550502400)
        {
            item.subIdx = Global.ItemSub2Idx(810549248);
        }
        else if (item.sub == 541065216)
        {
            item.subIdx = Global.ItemSub2Idx(1081081856);
        }
        else if (item.sub == 1083179008)
        {
            // Offset the other way: one slot above the index of 1075838976.
            item.subIdx = Global.ItemSub2Idx(1075838976) + 1;
        }
        else if (item.sub == 1086324736)
        {
            item.subIdx = Global.ItemSub2Idx(1077936128);
        }
        else if (item.sub == 1082130432)
        {
            item.subIdx = Global.ItemSub2Idx(1078984704);
        }
        else if (item.sub == 1081081856 || item.sub == 1077936128 || item.sub == 1078984704 || item.sub == 1089470464 || (item.sub == 1084227584 && item.subSub == 1084555264))
        {
            item.subIdx = Global.ItemSub2Idx(1080033280);
        }
        else if (item.sub == 1087373312 || item.sub == 1080033280 || item.sub == 1088421888 || item.sub == 1085276160 || item.sub == 1093664768 || item.sub == 1096810496)
        {
            item.subIdx = Global.ItemSub2Idx(1081081856);
        }
        else if (item.sub == 1091567616 || item.sub == 1090519040)
        {
            item.subIdx = Global.ItemSub2Idx(1074790400);
        }
        else if (item.sub == 1092616192 || item.sub == 1095761920)
        {
            item.subIdx = Global.ItemSub2Idx(1075838976);
        }
        else if (item.sub == ItemType.PAINT_CROP)
        {
            // Crop paint items go to fixed slot 3 without any lookup.
            item.subIdx = 3;
        }
        else if (1627389952 <= item.sub && item.sub <= 1643118592)
        {
            item.subIdx = Global.ItemSub2Idx(1611661312);
        }
        else if (1644167168 <= item.sub && item.sub <= 1659895808)
        {
            item.subIdx = Global.ItemSub2Idx(1611661312);
        }
        else if (item.sub == 1863319552)
        {
            item.subIdx = Global.ItemSub2Idx(1611661312);
        }
        else if (item.sub == 1612709888 || item.sub == 1613758464)
        {
            // The nId masked with 2147418112 is compared with the same value that BuyItem and
            // ParseBone use for the WEB_QQ platform. A match picks the first slot; any other value
            // falls back to the slot of 811597824.
            if ((item.nId & 2147418112) == 1644756992)
            {
                item.subIdx = Global.ItemSub2Idx(1611661312);
            }
            else
            {
                item.subIdx = Global.ItemSub2Idx(811597824);
            }
        }
        else if (item.sub == 1886388224)
        {
            item.subIdx = Global.ItemSub2Idx(1885339648);
        }
        else if (item.sub == 1887436800)
        {
            item.subIdx = Global.ItemSub2Idx(1886388224);
        }
        else if (item.sub == 548405248)
        {
            item.subIdx = Global.ItemSub2Idx(542113792);
        }
    }
    #endregion


    /// <summary>
    /// Allocates seven empty type slots, each sized by its *_CNT constant. Both i and the xml
    /// setter call it, so loading xml discards the previous catalogue, unsold items included.
    /// </summary>
    void Init()
    {
        unSales = new Dictionary<string, ShopItem>();
        allItems = new Dictionary<string, ShopItem>();
        itemsss = new Dictionary<string, ShopItem>[7][];
        _itemsss = new List<ShopItem>[7][];
        allItemList = new List<ShopItem>[7];
        itemsss[0] = new Dictionary<string, ShopItem>[FEED_CNT];
        itemsss[1] = new Dictionary<string, ShopItem>[DRESS_CNT];
        itemsss[2] = new Dictionary<string, ShopItem>[PAINT_CNT];
        itemsss[3] = new Dictionary<string, ShopItem>[YARD_CNT];
        itemsss[4] = new Dictionary<string, ShopItem>[HOUSE_CNT];
        itemsss[5] = new Dictionary<string, ShopItem>[BONE_CNT];
        itemsss[6] = new Dictionary<string, ShopItem>[STONE_CNT];
        _itemsss[0] = new List<ShopItem>[FEED_CNT];
        _itemsss[1] = new List<ShopItem>[DRESS_CNT];
        _itemsss[2] = new List<ShopItem>[PAINT_CNT];
        _itemsss[3] = new List<ShopItem>[YARD_CNT];
        _itemsss[4] = new List<ShopItem>[HOUSE_CNT];
        _itemsss[5] = new List<ShopItem>[BONE_CNT];
        _itemsss[6] = new List<ShopItem>[STONE_CNT];

        // SetData writes into these slots without null checks, so it relies on every dictionary
        // and list being allocated here.
        Tool.InitArrss(itemsss);
        Tool.InitArrss(_itemsss);
        Tool.InitArrss(allItemList);
    }

    // - after init -------------
    public ShopItem GetAnyData(string id)
    {
        // Checks the on-sale table first, then the unsold one; returns null if the id is in
        // neither.
        return this[id] ?? GetUnSale(id);
    }

    public ShopItem GetUnSale(string id)
    {
        return unSales.ContainsKey(id) ? unSales[id] : null;
    }

    // - after init -------------
    private void SetData(ShopItem item)
    {
        // Only upper bounds are checked. Example: YARD (3) has 4 subs, so an item with subIdx 4 is
        // dropped without being stored anywhere.
        if (item.sTypeIdx >= itemsss.Length) return;
        if (item.subIdx >= itemsss[item.sTypeIdx].Length) return;

        // The dictionary keeps one entry per sId, while the list below grows by one on each call.
        itemsss[item.sTypeIdx][item.subIdx][item.sId] = item;
        if (item.newType == ShopNewType.FIRST)
        {
            _itemsss[item.sTypeIdx][item.subIdx].Insert(0, item);
        }
        else
        {
            _itemsss[item.sTypeIdx][item.subIdx].Add(item);
        }
        // Written for every stored item, including items whose newType is neither NEW nor FIRST
        // and so never enter allItemList.
        allItems[item.sId] = item;
        if (item.newType == ShopNewType.NEW)
        {
            allItemList[item.sTypeIdx].Add(item);
        }
        else if (item.newType == ShopNewType.FIRST)
        {
            allItemList[item.sTypeIdx].Insert(0, item);
        }
    }

    private void SetUnSale(ShopItem item)
    {
        unSales[item.sId] = item;
    }

    /// <summary>
    /// param is the item id. The flow is: a WEB_QQ platform-item check, then routing for paid
    /// items, then local balance and limit checks before a server request. The guide task step at
    /// the end runs only for the server-request path, because every other path returns early.
    /// </summary>
    public void BuyItem(object param)
    {
        string itemId = param as string;

        ShopItem item = this[itemId];

        if (item == null)
        {
            item = GetUnSale(itemId);
        }

        // On WEB_QQ, items whose platform code matches the QQ value are paid through a "qq"
        // message. It carries name*description, id*rmb*1, and the session keys.
        if (Native.i.myPlat == MyPlat.WEB_QQ)
        {
            int plat = Global.BoneId2Plat(item.nId);
            if (plat == 1644756992)
            {
                GameUtils.SendMsg("qq", "2",
                    "goodsmeta", string.Concat(new string[]{item.std.name,"*",item.std.des}),
                    "payitem", string.Concat(new object[]{item.sId,"*",item.rmb,"*","1"}),
                    "itemid", item.sId,
                    "openid", QQPlatform.GetInstance().openid,
                    "openkey", QQPlatform.GetInstance().openkey,
                    "pf", QQPlatform.GetInstance().pf,
                    "pfkey", QQPlatform.GetInstance().pfkey
                    );

                return;
            }
        }

        // Paid items never reach the server request here. Amazon builds that cannot buy show alert
        // 10267, Vivo and MyCard go to their SDK wrappers, and all others go to Native.BuyItem
        // with the callback name "BuyReceiveMsg".
        if (PayAction.IsPayItem(item))
		{
            if (SwithPlat.IsAmazon() && !SwithPlat.canBuy)
            {
                MsgConfirmUI.i.Alert("10267", new string[0] { });
                return;
            }
            
			if (SwithPlat.IsVivo())
			{
				AndroidVivoPlatform.GetInstance().DoBuy(item);
				return;
			}
            
			if (SwithPlat.IsMyCard())
			{
                AndroidMyCardPlatform.GetInstance().DoBuy(item);
				return;
			}
            
			Native.i.BuyItem("BuyReceiveMsg", item);
			return;
		}
        else
        {
			// The dog card item is refused once foreverCardCnt reaches MAX_DOG_CNT - 2, with alert
			// 10183.
			if (itemId == "30600101" && DataFactory.MyUserData.foreverCardCnt >= Constants.MAX_DOG_CNT - 2)
			{
                MsgConfirmUI.i.Alert("10183", new string[] { });
				return;
			}

            // Sale prices are recomputed for both currencies. A price of 0 skips that currency's
            // check. Example: game price 100 with a gameMoney of 80 returns without any message.
            int rmbSalePrice = GameUtils.GetSalePrice(item, item.rmb);
            int gameSalePrice = GameUtils.GetSalePrice(item, item.money);

            if ((gameSalePrice > 0 && DataFactory.MyUserData.gameMoney < gameSalePrice) ||
                (rmbSalePrice > 0 && DataFactory.MyUserData.allRMB < rmbSalePrice))
            {
                return;
            }

            // Items with this sub code go through ReqBuyPet, whose cmd "4" makes DoSuccess route
            // the reply to DoBuyPet.
            if (item.sub == 1613758464)
            {
                ReqBuyPet(item);
            }
            else
            {
                // The storage expansion item needs level 30 or more, and storage_maxdogs below
                // MAX_STORAGE_DOG_CNT. Each failure shows a tip and sends nothing.
                if (item.sId == "30600201")
                {
                    // 30 级以下不让买
                    if (DataFactory.MyUserData.level < 30)
                    {
                        Debug.Log("[GameUtils]  CheckUseCondition 当前等级无法使用仓库功能");
                        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, string.Format(LocalLang.STORAGE_USE_LV, 30), LocalLang.OK);
                        return;
                    }
                    // 仓库达到上限不能扩展
                    if (item.sId == "30600201" && DataFactory.MyUserData.storage_maxdogs >= Constants.MAX_STORAGE_DOG_CNT)
                    {
                        Debug.Log("[GameUtils]  CheckUseCondition 仓库拓展达到上限");
                        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, string.Format(LocalLang.STORAGE_REACH_MAX, Constants.MAX_STORAGE_DOG_CNT), LocalLang.OK);
                        return;
                    }
                }
                ReqBuy(item);
            }
        }

        // Runs only during the guide. DoBuy runs the same USE_ITEM step only when not on the
        // guide, so each server purchase triggers it once, either here or in the reply.
        if (TaskManager.IsOnGuide)
        {
            TaskManager.TaskExecute(TaskConditionType.USE_ITEM, item.sId);
        }
    }

    /// <summary>
    /// Clamps the level to the table. Example: vipLvl 9 equals saleOffs.Length, so the last entry,
    /// 0.6, is used.
    /// </summary>
    public void UpdVipLv()
    {
        if (DataFactory.MyUserData.vipLvl >= saleOffs.Length)
        {
            saleOff = saleOffs[saleOffs.Length - 1];
        }
        else
        {
            saleOff = saleOffs[DataFactory.MyUserData.vipLvl];
        }
        ShopUi.iUpdVipLv();
    }

    public void retriveItem()
    {
        // This id is settled locally through PayAction.PayOK and sends no message.
        if (getitemid == "60210001")
        {
            PayAction.PayOK(null);
        }
        else
        {
            JSONObject jo = new JSONObject();
            jo.Add("m", "s");
            // cmd "3" is not "4", so DoSuccess hands the reply to DoBuy.
            jo.Add("cmd", "3");
            jo.Add("i", getitemid);

            // 增加本地验证金额的参数
            MoneyManager.AddMoneyInMsg(jo);

            // The item is looked up in both tables, because the pending id may be an unsold item.
            jo.JustAdd("ShopItem", GetAnyData(getitemid));
            GameUtils.SendMsg(jo);
        }
    }

    /// <summary>
    /// Sends no "cmd" key, so DoSuccess takes its default branch and calls DoBuy.
    /// </summary>
    private void ReqBuy(ShopItem item)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", "s");
        jo.Add("i", item.sId);

        // 增加本地验证金额的参数
        MoneyManager.AddMoneyInMsg(jo);

        // DoBuy reads this object back with GetSend, so the reply is handled with the item as it
        // was when the request was sent.
        jo.JustAdd("ShopItem", item);
        GameUtils.SendMsg(jo);
    }

    private void ReqBuyPet(ShopItem item)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", "s");
        jo.Add("cmd", "4");
        jo.Add("i", item.sId);

        // 增加本地验证金额的参数
        MoneyManager.AddMoneyInMsg(jo);

        jo.JustAdd("ShopItem", item);
        GameUtils.SendMsg(jo);
    }
    
    #region 响应处理

    /// <summary>
    /// Dispatches on the "cmd" of the sent message, not of the reply: "4" goes to DoBuyPet and
    /// everything else goes to DoBuy.
    /// </summary>
    public override void DoSuccess(JSONObject jo)
    {
        string cmd = jo.GetSend<string>("cmd");
        switch (cmd)
        {
            case "4": DoBuyPet(jo); break;
            default: DoBuy(jo); break;
        }
    }

    /// <summary>
    /// Steps in order: notify, deduct currency, apply effects chosen by item type or id, run tasks
    /// and achievements, then apply the "md" correction. Because "md" comes last, server balances
    /// in it replace the local deductions made here.
    /// </summary>
    private void DoBuy(JSONObject jo)
    {
        ShopItem item = jo.GetSend<ShopItem>("ShopItem");
        string note = string.Format(LocalLang.BagUi.buySuccess, item.std.name);
        NoticeUi.iNote(note);
        Debug.Log("[ShopMgr.DoBuy] " + item.sId);

        // Currency is chosen by buy type first, then by the cash flag. Color leaf wins even for
        // cash items, matching how the xml setter assigned the price.
        if (item.m_nBuyType == BUY_TYPE.COLOR_LEAF_BUY)
        {
            int salePrice = GameUtils.GetSalePrice(item, item.nColorLeaf);
            DataFactory.MyUserData.SubColorLeaf(salePrice);
        }
        else if (item.isCash)
        {
			// Not deducted on WEB_QQ.
			if (Native.i.myPlat != MyPlat.WEB_QQ)
			{
				int salePrice = GameUtils.GetSalePrice(item, item.rmb);
				DataFactory.MyUserData.SubRMBMoney(salePrice);
			}
		}
        else
        {
            int salePrice = GameUtils.GetSalePrice(item, item.money);
            DataFactory.MyUserData.SubGameMoney(salePrice);
        }

        // In the dog game a house item switches the room and is not added to the bag; otherwise it
        // goes to the bag and is shown in the scene.
        if (item.type == ItemType.HOUSEBLE)
		{
			if (Constants.isDogGame)
			{
                ParkMgr.i.UpdMyRoom(item.std.houseId);
                DataFactory.MyUserData.roomType = item.std.houseId;
            }
			else
			{
                string idx = jo.GetRecd<string>("idx");
                BagMgr.i.AddItem(item.sId, idx);
				paintItemToSence(item.sId, idx);

			}
		}
        else if (PayAction.IsBoneToMoney(item))
        {
            // Server totals replace both local balances outright.
            DataFactory.MyUserData.rmbMoney = jo.GetRecd<int>("rmb");
            DataFactory.MyUserData.gameMoney = jo.GetRecd<int>("gm");
        }
        else if (item.sId == "30600101")
        {
            // The dog card list from "dcd" is parsed again, and alert 10181 shows the updated live
            // dog count.
            ArrayList daggs = jo.GetRecd<ArrayList>("dcd");
            UserDataAction.ParseDogCardData(DataFactory.MyUserData, daggs);
            MsgConfirmUI.i.Alert("10181", new string[] { DataFactory.MyUserData.liveDogCnt.ToString() });
        }
		else if (item.sId == "30600201")
		{
			Hashtable hashtable = jo.GetRecd<Hashtable>("upda");
			// The new capacity is store_lvl from the reply's "upda" table.
			DataFactory.MyUserData.storage_maxdogs = CommonUtils.GetVal<int>(hashtable, "store_lvl");
			MsgConfirmUI.i.Alert("10273", new string[] { DataFactory.MyUserData.storage_maxdogs.ToString() });
        }
        else if (item.sId == "30600301")
		{
            Hashtable hashtable = jo.GetRecd<Hashtable>("upda");
            DataFactory.MyUserData.cardFrdExpire = CommonUtils.GetVal<string>(hashtable, "cfe");
            // preChkExp is reset to 0 along with the new cfe expiry.
            DataFactory.MyUserData.preChkExp = 0;
            MsgConfirmUI.i.Alert("10185", new string[] { });
            UserUi.i.FreshRobotVisible();
		}
        else if (item.sId == "30600401" || item.sId == "30600402" || item.sId == "30600403")
        {
            Hashtable hashtable = jo.GetRecd<Hashtable>("upda");
            DataFactory.MyUserData.cardExpExpire = CommonUtils.GetVal<string>(hashtable, "cexpe");
            DataFactory.MyUserData.cardExpType = CommonUtils.GetVal<int>(hashtable, "cexpt");
            DataFactory.MyUserData.cardExpLft = CommonUtils.GetVal<int>(hashtable, "cexpl");
            UserUi.i.FreshCardExpExpire();
        }
        else if (item.sId == "30600302")
        {
            Hashtable hashtable = jo.GetRecd<Hashtable>("upda");

            // 剩余次数和失效时间
            if (hashtable != null)
            {
                UserDataAction.ParseUserPropData(DataFactory.MyUserData, hashtable);
            }
            UserUi.i.FreshCareRobot();
        }
		else if (Native.i.myPlat != MyPlat.WEB_QQ)
		{
			// Default grant off WEB_QQ: one bag entry at the server-given idx, then scene
			// placement.
			string idx = jo.GetRecd<string>("idx");
            BagMgr.i.AddItem(item.sId, idx);
			paintItemToSence(item.sId, idx);
		}
		else
		{
			// On WEB_QQ a "bd" list can grant several items. This path adds them to the bag
			// without calling paintItemToSence.
			if(jo.RecdHasKey("bd"))
			{
                ArrayList arrayList = jo.GetRecd<ArrayList>("bd");
                foreach (Hashtable subHt in arrayList)
				{
                    string idx = CommonUtils.GetVal<string>(subHt, "idx");
                    string itemId = CommonUtils.GetVal<string>(subHt, "i");
                    BagMgr.i.AddItem(itemId, idx);
					// Reassigns item to the last granted entry, so the task call below uses that
					// id. If the id is in neither table, item becomes null and item.sId throws.
					item = i.GetAnyData(itemId);
				}

			}
			else
			{
                string idx = jo.GetRecd<string>("idx");
                BagMgr.i.AddItem(item.sId, idx);
				paintItemToSence(item.sId, idx);
			}
		}

        if (!TaskManager.IsOnGuide)
        {
            TaskManager.TaskExecute(TaskConditionType.USE_ITEM, item.sId);
        }

        // Runs for every purchase handled by DoBuy, whether or not the guide is active.
        TaskManager.TaskExecute(TaskConditionType.ENTER_SHOP, 1);

        // 成就-购物
        if (item.type == ItemType.DRESSABLE || item.type == ItemType.PAINTABLE || item.type == ItemType.HOUSEBLE)
        {
            AchieveManager.ParseSomeTypeAchieve(jo);
        }

		// 重置用户金额
        if (jo.RecdHasKey("md"))
        {
            Hashtable reviseMoneySubHt = jo.GetRecd<Hashtable>("md");
            int modefiedRMB = CommonUtils.GetVal<int>(reviseMoneySubHt, "rmb");
            DataFactory.MyUserData.rmbMoney = modefiedRMB;
            int modefiedGM = CommonUtils.GetVal<int>(reviseMoneySubHt, "gm");
            DataFactory.MyUserData.gameMoney = modefiedGM;
        }
    }

    /// <summary>
    /// The sent item is optional here and is only used for the log and the notice. A dog from "dd"
    /// is built by GetGameData, initialised with the user ID, and registered with both the user
    /// data and DataFactory. It is spawned only while the location is Room, after being looked up
    /// again by dogId.
    /// </summary>
    private void DoBuyPet(JSONObject jo)
    {
        ShopItem item = null;
        if (jo.SendHasKey("ShopItem"))
        {
            item = jo.GetSend<ShopItem>("ShopItem");
            Debug.Log("[ShopMgr.DoBuy] " + item.sId);
            NoticeUi.iNote(LocalLang.Market.SUCC_BUY);
        }
        else
        {
            Debug.Log("[ShopMgr.DoBuy] no item.");
        }

        // 狗网络数据
        if (jo.RecdHasKey("dd"))
        {
            Hashtable tDog = jo.GetRecd<Hashtable>("dd");
            GameData dog = GetGameData(tDog);
            dog.Init(DataFactory.MyUserData.ID);

            DataFactory.MyUserData.AddGameData(dog);
            DataFactory.SetData(dog.key, dog);

            if (Global.i.loc == Locale.Room)
            {
                GameData gd = DataFactory.MyUserData.GetGameData(dog.dogId);
                if (gd != null)
                {
                    DogMgr.i.BldDog(gd);
                }
            }
        }
    }

    /// <summary>
    /// Does nothing in the dog game. The bag entry is found under itemId + "_" + idx, the same id
    /// and idx that the caller has just passed to BagMgr.AddItem.
    /// </summary>
    private void paintItemToSence(string itemId, string idx)
    {
        if (Constants.isDogGame)
            return;
        BagItem bagItem = BagMgr.i[itemId + "_" + idx];
        BagItem buyItem = null;
        switch (bagItem.type)
        {
            case ItemType.DRESSABLE:
                CatShopUI.DressReset();
                // The dress preview is reset before the bought item is worn.
                Character.i.UpdDress(false,false, DogMgr.i.dressDog, bagItem);
                break;
            case ItemType.PAINTABLE:
                buyItem = CatShopUI.i.buyBagItem;
                // The bought item is placed only when the pending buyBagItem has the same sId and
                // a non-negative h. Its h and v are copied over. The pending item is cleared
                // either way.
                if (buyItem != null && buyItem.sId == bagItem.sId && buyItem.h >= 0)
                {
                    bagItem.h = buyItem.h;
                    bagItem.v = buyItem.v;
                    bagItem.isUse = true;
                    bagItem.isInScene = true;
                    BagMgr.i.PlaceItem(bagItem);
                }
                
                CatShopUI.PaintReset();
                CatShopUI.i.buyBagItem = null;
                break;
            case ItemType.HOUSEBLE:
                CatShopUI.PaintHouseReset();
                buyItem = CatShopUI.i.buyBagItem;
                // Unlike paint items, there is no h check here. Decoration needs Park.i, and
                // without it the position is copied but not applied.
                if (buyItem != null && buyItem.sId == bagItem.sId)
                {
                    bagItem.h = buyItem.h;
                    bagItem.v = buyItem.v;
                    bagItem.isUse = true;
                    bagItem.isInScene = true;
                    if (Park.i != null)
                    {
                        Park.i.DealCacheDecorateHouse(bagItem);
                        Park.i.DecorateMyHouse(bagItem);
                    }
                }
                CatShopUI.i.buyBagItem = null;
                break;
            default:
                break;
        }
    }
    #endregion

    /// <summary>
    /// Builds a GameData from a server pet table. Type 0 for another user's pet becomes 1, and any
    /// type above 17 also becomes 1; for example, type 20 becomes 1.
    /// </summary>
    public static GameData GetGameData(Hashtable table)
    {
        GameData data = new GameData();

        data.UserId = CommonUtils.GetVal<string>(table, "ui");
        data.TypeStr = "BorderCollie";
        data.dogId = CommonUtils.GetVal<int>(table, "di");      
        string name = CommonUtils.GetVal<string>(table, "name");
        // Names arrive Base64 encoded, and care names are decoded the same way.
        data.Name = CommonUtils.Base64Decode(name);                
        data.type = CommonUtils.GetVal<int>(table, "t");
        data.Level = CommonUtils.GetVal<int>(table, "lv");
        data.IsBoy = CommonUtils.GetVal<bool>(table, "s");
        data.dx = CommonUtils.GetVal<int>(table, "dx");

        Hashtable skin = CommonUtils.GetVal<Hashtable>(table, "skin");
        data.skin = JSONObject.ToString(skin);
        if (data.type == 0 && data.UserId != DataFactory.MyUserId)
        {
            data.type = 1;
        }
        if (data.type > 17)
        {
            data.type = 1;
        }

        Hashtable HASXT = CommonUtils.GetVal<Hashtable>(table, "xt");
        // When "xt" serializes to an empty string, xt is set to 100 instead of parsing.
        string xt = JSONObject.ToString(HASXT);
        if (!CommonUtils.IsEmpty(xt))
        {
            data.ParseXT = JSONObject.Parse(xt).RecdData;
        }
        else
        {
            data.xt = 100;
        }

        data.hunxue = CommonUtils.GetVal<int>(table, "hx");

        // The stat fields below are assigned after InitGameVal, so their table values are the ones
        // the object keeps.
        UserDataAction.InitGameVal(data);

        data.DogExp = CommonUtils.GetVal<int>(table, "e");
        data.Hunger = CommonUtils.GetVal<int>(table, "hu");
        data.Clean = CommonUtils.GetVal<int>(table, "c");
        data.Joyful = CommonUtils.GetVal<int>(table, "j");
        data.Water = CommonUtils.GetVal<int>(table, "w");
        data.Health = CommonUtils.GetVal<int>(table, "h");
        data.careId = CommonUtils.GetVal<int>(table, "c_i");
		data.careNm = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(table, "c_n"));
		data.careTime = CommonUtils.GetVal<string>(table, "care_time");

        // FirstSex is set only when the nested table exists and has first_sex; otherwise it keeps
        // its default.
        if (table.ContainsKey("dog_data_json"))
        {
            Hashtable dogDataJsonTable = CommonUtils.GetVal<Hashtable>(table, "dog_data_json");
            if (dogDataJsonTable != null && dogDataJsonTable.ContainsKey("first_sex"))
            {
                data.FirstSex = CommonUtils.GetVal<int>(dogDataJsonTable, "first_sex");
            }
        }

        return data;
    }

    #region xmlICON
    /// <summary>
    /// Calls Init first, so every load replaces the catalogue. Each child node becomes a ShopItem
    /// from its attributes, and unknown attributes are ignored. Items pass through filters in
    /// order: unknown to ItemMgr, ignored by Native, bone platform rules, unsold, then
    /// activity-only. Items that survive all of them go to SetData.
    /// </summary>
    public string xml
    {
        set
        {
            Init();
            XmlNodeList xnl = XMLFactory.ParseXML(value).ChildNodes;
            foreach (XmlNode xn in xnl)
            {
                ShopItem item = new ShopItem();
                foreach (XmlAttribute xa in xn.Attributes)
                {
                    string val = xa.Value;
                    switch (xa.Name)
                    {
                        case "item_id":
                            item.sId = val;
                            break;
                        case "price":
                            item.sPrice = val;
                            // int.Parse throws FormatException on a non-numeric price, which stops
                            // the loop. Items stored before that point remain.
                            item.nPrice = int.Parse(val);
                            break;
                        case "is_cash":
                            // Only the exact string "1" counts as true; any other value is false.
                            item.isCash = val == "1";
                            break;
                        case "is_sale":
                            item.isSale = val == "1";
                            break;
                        case "buy_type":
                            item.m_nBuyType = (BUY_TYPE)CommonUtils.ParseInt(val);
                            break;
                        case "item_type":
                            item.newType = (ShopNewType)CommonUtils.ParseInt(val);
                            break;
                        case "act_type":
                            item.actType = CommonUtils.ParseInt(val);
                            break;
                    }
                }

                if (ItemMgr.i.HasntData(item.sId))
                    continue;

                if (Native.i.IgnoreItem(item.sId)) continue;
                if (Native.i.IgnoreOnlineItem(item.sId)) continue;

                Global.ImproveItem(item);

                // nPrice lands in exactly one of nColorLeaf, rmb or money, with color leaf taking
                // priority over is_cash.
                if (item.m_nBuyType == BUY_TYPE.COLOR_LEAF_BUY)
                {
                    item.nColorLeaf = item.nPrice;
                }
                else if (item.isCash)
                {
                    item.rmb = item.nPrice;
                }
                else
                {
                    item.money = item.nPrice;
                }

                if (PayAction.IsBone(item))
                {
                    // A true result from ParseBone drops the bone item before it reaches either
                    // the sale or the unsold table.
                    if (ParseBone(item)) continue;
                }

                if (!item.isSale)
                {
                    SetUnSale(item);
                    continue;
                }

                // Activity items are stored only if BaseData.isActTime is set at load time.
                // Otherwise they are discarded, not kept as unsold.
                if (item.actType == 1)
                {
                    if (BaseData.isActTime)
                    {
                        SetData(item);
                    }
                    continue;
                }

                SetData(item);
            }
        }
    }

    /// <summary>
    /// Returns true when the bone item should be skipped. sPrice is replaced with std.prodPrice
    /// before the decision, so skipped items also get it. EDITOR keeps every bone. iOS and Android
    /// groups defer to SwithPlat. Each web platform passes its own platform code to IsLoadWebBones.
    /// WEAK_FB and any unlisted platform skip all bones.
    /// </summary>
    private bool ParseBone(ShopItem item)
    {
        item.sPrice = item.std.prodPrice;

		int plat = Global.BoneId2Plat(item.nId);
		switch (Native.i.myPlat)
		{
			case MyPlat.EDITOR:
                break;
			case MyPlat.IOS_CN:
            case MyPlat.IOS_TW:
            case MyPlat.IOS_JP:
            case MyPlat.IOS_KR:
            case MyPlat.IOS_US:
            case MyPlat.PLG_IOS_DE:
            case MyPlat.PLG_IOS_EN:
            case MyPlat.PLG_IOS_ES:
				if (SwithPlat.IsLoadIosBone(plat))return true;
                break;
            case MyPlat.ANDROID:
            case MyPlat.ANDROID_RR:
            case MyPlat.ANDROID_91:
            case MyPlat.ANDROID_KR:
            case MyPlat.ANDROID_US:
            case MyPlat.ANDROID_360:
            case MyPlat.ANDROID_MINU:
            case MyPlat.ANDROID_HUAWEI:
			case MyPlat.ANDROID_OPPO:
			case MyPlat.ANDROID_LENOVO:
			case MyPlat.ANDROID_QQ:
            case MyPlat.PLG_ANDR_DE:
            case MyPlat.PLG_ANDR_EN:
            case MyPlat.PLG_ANDR_ES:
				if (SwithPlat.IsLoadAndrBone(plat) ) return true;	
                break;
            case MyPlat.WEB_RR:
                if (SwithPlat.IsLoadWebBones(plat, 1611792384)) return true;
                break;
            case MyPlat.WEB_QQ:
                if (SwithPlat.IsLoadWebBones(plat, 1644756992)) return true;
                break;
            case MyPlat.WEB_SINA:
                if (SwithPlat.IsLoadWebBones(plat, 1611923456)) return true;
                break;
            case MyPlat.PLG_WEB_DE:
                if (SwithPlat.IsLoadWebBones(plat, 1636892672)) return true;
                break;
			case MyPlat.WEAK_FB:
            default:
                return true;
		}

        return false;
    }
    #endregion
}
