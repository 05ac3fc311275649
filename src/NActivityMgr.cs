/*
 * Lazily created singleton that runs a lottery activity. The static xml setter parses activity
 * configuration into nItemDic, keyed by activity id and then by item id, and also records the
 * start time, end time and visibility. On the instance side, InitActivity asks the server for the
 * prize list once and then reuses the cached items. SendLotteryGetMsg requests a draw, and
 * ParseGetMsg applies the reply: it sets the winning index into items, adds a bag item, or adds
 * game data for a dog. items must be filled by ParseInitMsg before a draw reply arrives, because
 * the winning index points into it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Xml;

public class NActivityMgr
{
    private static NActivityMgr _i;
    public static NActivityMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new NActivityMgr();
            }
            return _i;
        }
    }
    
    /// <summary>
    /// 注意这个不是服务器下发的标识
    /// </summary>
    public bool isNormal = false;
    /// <summary>
    /// These statics are overwritten by every data node that carries the matching attribute, so
    /// with several nodes the last one wins.
    /// </summary>
    public static System.DateTime startDateTime;
    public static System.DateTime endDateTime;
    static bool newActivityVisible;
    public static bool NewActivityVisible { get { return newActivityVisible; } }
    static Dictionary<int, Dictionary<int, NewActivityItem>> nItemDic = new Dictionary<int, Dictionary<int,NewActivityItem>>();
    public static string xml { set
    {
        if (value == null)
        {
            return;
        }
        // A null assignment keeps the current table. Any other value clears it and rebuilds it
        // from scratch.
        nItemDic.Clear();
        XmlNode node = XMLFactory.ParseXML(value);
        foreach (XmlNode dataNode in node.ChildNodes)
        {
            // A node without an id attribute is stored under key 0, and a non-numeric id makes
            // int.Parse throw.
            int id = 0;
            foreach (XmlAttribute att in dataNode.Attributes)
            {
                switch (att.Name)
                {
                    case "id":
                        id = int.Parse(att.Value);
                        break;
                    case "startTime":
                        startDateTime = CommonUtils.DateParse(att.Value);
                        break;
                    case "endTime":
                        endDateTime = CommonUtils.DateParse(att.Value);
                        break;
                    case "visib":
                        newActivityVisible = int.Parse(att.Value) == 1;
                        break;
                }
            }
            if (!nItemDic.ContainsKey(id))
            {
                nItemDic[id] = new Dictionary<int, NewActivityItem>();
            }
            foreach (XmlNode childNode in dataNode.ChildNodes)
            {
                NewActivityItem item = new NewActivityItem();
                foreach (XmlAttribute att in childNode.Attributes)
                {
                    switch (att.Name)
                    {
                        case "id":
                            item.id = int.Parse(att.Value);
                            break;
                        case "item":
                            item.items = att.Value.Split('_');
                            break;
                        case "prop":
                            item.prop = int.Parse(att.Value);
                            break;
                    }
                }
                // Items are keyed by their own id, so a repeated id replaces the earlier entry.
                nItemDic[id][item.id] = item;
            }
        }
    } }

    public string awardItem = string.Empty;
    bool hasInit = false;
    string[] items;


    /// <summary>
    /// 发送初始化消息
    /// </summary>
    public void InitActivity()
    {
        // Only the first call goes to the server. Later calls pass the cached items straight to
        // NActivity.
        if (!hasInit)
        {
            SendLotteryInitMsg();
        }
        else
        {
            NActivity.i.InitActivity(items);
        }
    }

    /// <summary>
    /// protocol 1
    /// </summary>
    public void SendLotteryInitMsg()
    {
        GameUtils.SendMsg("loty", "2");
    }

    /// <summary>
    /// protocol 2
    /// </summary>
    /// <param name="json"></param>
    public void ParseInitMsg(JSONObject json)
    {
        Debug.Log("NActivityMgr ParseInitMsg Send:" + json.SendDataJosn);
        Debug.Log("NActivityMgr ParseInitMsg Recd:" + json.RecdDataJosn);
        if (json.RecdHasKey("lottery_data"))
        {
            string r = json.GetRecd<string>("lottery_data");
            // Only the part before the first '|' is used; for example, "a_b_c|x" yields items a, b
            // and c.
            string r2 = r.Split('|')[0];
            items = r2.Split('_');
            hasInit = true;
            NActivity.i.InitActivity(items);
        }
    }
    int finalIndex;

    /// <summary>
    /// protocol 3
    /// </summary>
    public void SendLotteryGetMsg()
    {
        GameUtils.SendMsg("loty", "3");
    }

    /// <summary>
    /// protocol 4
    /// </summary>
    /// <param name="json"></param>
    public void ParseGetMsg(JSONObject json)
    {
        Debug.Log("NActivityMgr ParseGetMsg Send:" + json.SendDataJosn);
        Debug.Log("NActivityMgr ParseGetMsg Recd:" + json.RecdDataJosn);
        if (NActivity.i != null)
            NActivity.i.UpdateMoney();
        if (json.RecdHasKey("lndex"))
        {

            // The stored index is also read by the "dd" branch below and by GetFinalItemId.
            finalIndex = json.GetRecd<int>("lndex");
            if (NActivity.i != null)
                NActivity.i.SetFinalIndex(items[finalIndex]);
        }
        if (json.RecdHasKey("bd"))
        {
            Hashtable data = json.GetRecd<Hashtable>("bd");
            awardItem = CommonUtils.GetVal<string>(data, "i");
            Debug.Log("收到物品: " + awardItem);
            string idx = CommonUtils.GetVal<string>(data, "idx");
            // The bag item is added only when "i" is non-empty, together with its "idx" value.
            if (!CommonUtils.IsEmpty(awardItem))
            {
                BagMgr.i.AddItem(awardItem, idx);
            }
        }
        if (json.RecdHasKey("dd"))
        {
            //服务器默认给猫,设置成猫
            awardItem = items[finalIndex];
            // The received data becomes a GameData, which is initialised with the player's own id
            // and registered both on the user and in DataFactory under its key.
            Hashtable data = json.GetRecd<Hashtable>("dd");
            GameData gd = ShopMgr.GetGameData(data);
            gd.Init(DataFactory.MyUserData.ID);
            DataFactory.MyUserData.AddGameData(gd);
            DataFactory.SetData<GameData>(gd.key, gd);
            // The dog is spawned right away only when the player is in the Room locale.
            if (Global.i.loc == Locale.Room)
            {
                GameData g = DataFactory.MyUserData.GetGameData(gd.dogId);
                if (g != null)
                {
                    DogMgr.i.BldDog(g);
                }
            }
        }
    }

    /// <summary>
    /// Returns an empty string until items is loaded, or when the stored index falls outside it.
    /// </summary>
    public string GetFinalItemId()
    {
        if (items != null && items.Length > finalIndex)
            return items[finalIndex];
        return string.Empty;
    }
}
/// <summary>
/// One configured activity entry: its id, its item list split on '_', and a numeric prop value.
/// </summary>
public class NewActivityItem
{
    public int id;
    public string[] items;
    public int prop;
}
