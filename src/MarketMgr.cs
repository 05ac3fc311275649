using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The market's data behind MarketUI: the listings of each tab as the server sends them (30 at a
/// time, ProtocolConstants.MarketMsg.RQ_DATA_COUNT), shown PAGE_SIZE to a page, and the requests to
/// buy, put up, take down and put up again. Handles the "market" replies.
/// </summary>
public class MarketMgr : AbstractBaseAction
{
    private static MarketMgr _i;
    public static MarketMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new MarketMgr();
            }
            return _i;
        }
    }

    public const int PAGE_SIZE = 6;

    public MarketType curType = MarketType.Item;
    public int curPage;
    /// <summary>Listings received for each tab, by uuid.</summary>
    private Dictionary<MarketType, List<MarketListItemData>> lists = new Dictionary<MarketType, List<MarketListItemData>>();
    /// <summary>Tabs for which the server has more listings than received.</summary>
    private Dictionary<MarketType, bool> hasMore = new Dictionary<MarketType, bool>();

    /// <summary>
    /// Forgets what was received, so the next opening asks the server again.
    /// </summary>
    public static void GC()
    {
        if (_i == null)
        {
            return;
        }
        _i.lists.Clear();
        _i.hasMore.Clear();
        _i.curPage = 0;
        _i.curType = MarketType.Item;
    }

    public static int SortByUUID(MarketListItemData a, MarketListItemData b)
    {
        return a.uuid.CompareTo(b.uuid);
    }

    //==============================================================
    // Tabs and pages

    public void OpenTab(MarketType type)
    {
        curType = type;
        curPage = 0;
        if (MarketUI.i != null)
        {
            MarketUI.i.ShowTab((int)type - 1);
            MarketUI.i.SetSelected(null);
        }
        if (lists.ContainsKey(type))
        {
            ShowPage();
        }
        else
        {
            MarketUI.iClearList();
            ReqList(type, 0);
        }
    }

    public void ShowNextPage()
    {
        if (curPage < MaxPage - 1)
        {
            curPage++;
            ShowPage();
        }
        else if (HasMore(curType))
        {
            // The last page received: the next one has to be asked for.
            RequestMore((int)curType, LastUuid(curType));
        }
    }

    public void ShowPrePage()
    {
        if (curPage > 0)
        {
            curPage--;
            ShowPage();
        }
    }

    /// <summary>
    /// Asks for the listings of tab type that follow the one numbered uuid.
    /// </summary>
    public void RequestMore(int type, int uuid)
    {
        ReqList((MarketType)type, uuid);
    }

    /// <summary>Number of pages of the current tab; 0 when it is empty.</summary>
    public int MaxPage
    {
        get
        {
            int cnt = List(curType).Count;
            return (cnt + PAGE_SIZE - 1) / PAGE_SIZE;
        }
    }

    /// <summary>
    /// Shows the current page of the current tab, with a "get more" row after the last received
    /// listing while the server has more.
    /// </summary>
    public void ShowPage()
    {
        if (MarketUI.i == null)
        {
            return;
        }
        List<MarketListItemData> all = List(curType);
        int maxPage = MaxPage;
        curPage = Mathf.Clamp(curPage, 0, Math.Max(0, maxPage - 1));
        int start = curPage * PAGE_SIZE;
        List<MarketListItemData> page = all.GetRange(start, Math.Min(PAGE_SIZE, all.Count - start));

        MarketRowAttr.Prepare<MarketListItemAttr>(MarketUI.i.m_listItemPrefab);
        MarketRowAttr.Prepare<GetMoreItemAttr>(MarketUI.i.m_getMoreItemPrefab);
        MarketUI.i.SetSelected(null);
        MarketUI.i.FreshList(page, (int)curType);
        if (HasMore(curType) && (maxPage == 0 || curPage == maxPage - 1))
        {
            MarketUI.i.InstMoreItem((int)curType, LastUuid(curType));
            MarketUI.i.Reposition();
        }
        MarketUI.i.SetPage(maxPage == 0 ? 0 : curPage + 1, maxPage);
    }

    private List<MarketListItemData> List(MarketType type)
    {
        List<MarketListItemData> list;
        if (!lists.TryGetValue(type, out list))
        {
            list = new List<MarketListItemData>();
        }
        return list;
    }

    private bool HasMore(MarketType type)
    {
        bool more;
        return hasMore.TryGetValue(type, out more) && more;
    }

    private int LastUuid(MarketType type)
    {
        List<MarketListItemData> list = List(type);
        return list.Count > 0 ? list[list.Count - 1].uuid : 0;
    }

    //==============================================================
    // Requests

    private JSONObject NewMsg(string cmd)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", ProtocolConstants.MarketMsg.MSG_VAL);
        jo.Add("cmd", cmd);
        return jo;
    }

    private void ReqList(MarketType type, int fromUuid)
    {
        JSONObject jo = NewMsg(ProtocolConstants.MarketMsg.CMD_GET);
        jo.Add(ProtocolConstants.MarketMsg.MARKET_TYPE, (int)type);
        jo.Add("uuid", fromUuid);
        jo.Add("cnt", ProtocolConstants.MarketMsg.RQ_DATA_COUNT);
        GameUtils.SendMsg(jo);
    }

    public void Buy(MarketListItemData data)
    {
        JSONObject jo = NewMsg(ProtocolConstants.MarketMsg.CMD_BUY);
        jo.Add("uuid", data.uuid);
        // The price seen goes along, so the server can tell when it has changed meanwhile.
        jo.Add(ProtocolConstants.MarketMsg.PRICE, data.price);
        jo.Add(ProtocolConstants.MarketMsg.PRICE_IS_GOLD, data.priceIsGold ? 1 : 0);
        jo.JustAdd("data", data);
        GameUtils.SendMsg(jo);
    }

    /// <summary>
    /// Puts up an item or a pet (described by dataJson) for price, in gold or in bones.
    /// </summary>
    public void Add(MarketObjType objType, string dataJson, int price, bool isGold)
    {
        JSONObject jo = NewMsg(ProtocolConstants.MarketMsg.CMD_ADD);
        jo.Add(ProtocolConstants.MarketMsg.OBJ_TYPE, (int)objType);
        jo.Add(ProtocolConstants.MarketMsg.DATA_JSON, dataJson);
        jo.Add(ProtocolConstants.MarketMsg.PRICE, price);
        jo.Add(ProtocolConstants.MarketMsg.PRICE_IS_GOLD, isGold ? 1 : 0);
        GameUtils.SendMsg(jo);
    }

    /// <summary>Takes one of the player's listings down.</summary>
    public void Remove(MarketListItemData data)
    {
        JSONObject jo = NewMsg(ProtocolConstants.MarketMsg.CMD_REMOVE);
        jo.Add("uuid", data.uuid);
        jo.JustAdd("data", data);
        GameUtils.SendMsg(jo);
    }

    /// <summary>Puts a listing that was taken down (or ran out) up again.</summary>
    public void ContinueAdd(MarketListItemData data)
    {
        JSONObject jo = NewMsg(ProtocolConstants.MarketMsg.CMD_CONTINUE_ADD);
        jo.Add("uuid", data.uuid);
        jo.JustAdd("data", data);
        GameUtils.SendMsg(jo);
    }

    //==============================================================
    // Replies

    public override void DoSuccess(JSONObject jo)
    {
        base.DoSuccess(jo);
        UpdMoney(jo);
        MarketListItemData data = jo.GetSend<MarketListItemData>("data");
        switch (jo.GetSend<string>("cmd"))
        {
            case ProtocolConstants.MarketMsg.CMD_GET:
                DoList(jo);
                break;
            case ProtocolConstants.MarketMsg.CMD_BUY:
                RemoveEverywhere(data.uuid);
                NoticeUi.iNote(LocalLang.Market.SUCC_BUY);
                ShowPage();
                break;
            case ProtocolConstants.MarketMsg.CMD_ADD:
                foreach (MarketListItemData d in Parse(jo))
                {
                    Put(MarketType.MyAdd, d);
                }
                if (MarketUI.i != null)
                {
                    MarketUI.i.ShowAddBtns(false);
                }
                ShowPage();
                break;
            case ProtocolConstants.MarketMsg.CMD_REMOVE:
                RemoveEverywhere(data.uuid);
                Put(MarketType.MyRemove, data);
                ShowPage();
                break;
            case ProtocolConstants.MarketMsg.CMD_CONTINUE_ADD:
                RemoveEverywhere(data.uuid);
                List<MarketListItemData> back = Parse(jo);
                Put(MarketType.MyAdd, back.Count > 0 ? back[0] : data);
                ShowPage();
                break;
        }
    }

    public override void DoFail(JSONObject jo)
    {
        base.DoFail(jo);
        string ret = jo.GetRecd<string>(ProtocolConstants.MarketMsg.RET_TYPE);
        switch (ret)
        {
            case ProtocolConstants.MarketMsg.MONEY_NOT_ENOUGH:
            case ProtocolConstants.MarketMsg.FEE_NOT_ENOUGH:
                NoticeUi.iNote(LocalLang.CommConst.NOT_ENOUGH);
                break;
            case ProtocolConstants.MarketMsg.PRICE_HAS_CHANGED:
            case ProtocolConstants.MarketMsg.RET_TYPE_NO_THIS_ITEM:
                // The listing changed or went: the tab is asked for again.
                lists.Remove(curType);
                hasMore.Remove(curType);
                OpenTab(curType);
                break;
        }
    }

    private void DoList(JSONObject jo)
    {
        MarketType type = (MarketType)jo.GetSend<int>(ProtocolConstants.MarketMsg.MARKET_TYPE);
        List<MarketListItemData> got = Parse(jo);
        if (jo.GetSend<int>("uuid") == 0)
        {
            lists[type] = new List<MarketListItemData>();
        }
        foreach (MarketListItemData d in got)
        {
            Put(type, d);
        }
        if (!lists.ContainsKey(type))
        {
            lists[type] = new List<MarketListItemData>();
        }
        hasMore[type] = got.Count >= ProtocolConstants.MarketMsg.RQ_DATA_COUNT;
        if (type == curType)
        {
            ShowPage();
        }
    }

    private List<MarketListItemData> Parse(JSONObject jo)
    {
        List<MarketListItemData> got = new List<MarketListItemData>();
        ArrayList ds = jo.GetRecd<ArrayList>(ProtocolConstants.MarketMsg.DATA);
        if (ds != null)
        {
            foreach (object o in ds)
            {
                Hashtable ht = o as Hashtable;
                if (ht != null)
                {
                    got.Add(new MarketListItemData(ht));
                }
            }
        }
        return got;
    }

    // Keeps the tab's list in uuid order, one entry per uuid.
    private void Put(MarketType type, MarketListItemData d)
    {
        List<MarketListItemData> list;
        if (!lists.TryGetValue(type, out list))
        {
            list = new List<MarketListItemData>();
            lists[type] = list;
        }
        list.RemoveAll(delegate(MarketListItemData o) { return o.uuid == d.uuid; });
        list.Add(d);
        list.Sort(SortByUUID);
    }

    private void RemoveEverywhere(int uuid)
    {
        foreach (List<MarketListItemData> list in lists.Values)
        {
            list.RemoveAll(delegate(MarketListItemData o) { return o.uuid == uuid; });
        }
    }

    // A reply may carry the player's money after the deal ("md": gm, rmb).
    private void UpdMoney(JSONObject jo)
    {
        if (!jo.RecdHasKey("md"))
        {
            return;
        }
        Hashtable md = jo.GetRecd<Hashtable>("md");
        if (md.ContainsKey("gm"))
        {
            DataFactory.MyUserData.gameMoney = CommonUtils.GetVal<int>(md, "gm");
        }
        if (md.ContainsKey("rmb"))
        {
            DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(md, "rmb");
        }
        MarketUI.iUpdMoney();
    }
}
