/*
 * Another player read from a server table. Parse fills owner and dog details, VIP level, online
 * state, family name, the monthly VIP expiry and a "btd" block with its dog, and builds
 * houseInfoDic of furniture groups from "bd_park" on top of five default groups. A table carrying
 * "mhd" is read as a vendor instead, taking only state and, when salable, price. Users sort by
 * level from highest to lowest, then by nId ascending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class User : IComparable<User>
{
    public string sNum;
    public int nNum;
    public UserState state;
    public string sId;
    /// <summary>
    /// nId is parsed from sId and breaks ties in CompareTo.
    /// </summary>
    public int nId;
    public int dId;
    public string uNick;
    public string dNick;
    public bool uIsBoy;
    public bool dIsBoy;
    public string uPicUrl;
    public int uPicVer;
    public int dType;
    public int lv;
    public int popu;
    public int inter;
    public int vipLv; // vip等级
    public bool isOnline; // 是否在线
    public bool isInGame; // 是否在游戏中
    public string platId;
    public RoomUnit roomUnit;
    public Dictionary<int, List<BagItem>> houseInfoDic;
    public int room;
    public string familyName = string.Empty;
    public bool isNotice; // 是否发加入家族通知
    // 主人正在玩的扭蛋相关数据
    public string boxId; // 扭蛋机ID
    public string price;
    public bool isCash;
    public int bNum;
    public int bTkt;
    public string bKey;
    public GameData bDog;

    public DateTime monthVipExpireTime;     //月VIP过期时间
    /// <summary>
    /// hasBox is called with sNum on every read; nothing is cached.
    /// </summary>
    public bool isBox
    {
        get
        {
            return ParkMgr.i.hasBox(sNum);
        }
    }

    /// <summary>
    /// 是否月VIP
    /// </summary>
    public bool IsMonthVIP
    {
        // True only while server time is before monthVipExpireTime; equal times count as expired.
        // An empty expiry string stores the server time at parse, so the result is false from then
        // on, and an unparsed default DateTime also gives false.
        get
        {
            TimeSpan diff = BaseData.nowServerDateTime.Subtract(monthVipExpireTime);
            return diff.TotalSeconds < 0;
        }
    }

    //============================================
    //        构造
    //============================================
    public User() { }

    public User(JSONObject jo)
    {
        Parse(jo);
    }
    /// <summary>
    /// Any object is accepted; a non-Hashtable becomes null through as, and that null is what Parse
    /// receives.
    /// </summary>
    public User(object data)
    {
        Parse(data as Hashtable);
    }


    //============================================
    //        解析访问信息
    //============================================
    private void Parse(JSONObject jo)
    {
        // The user table sits under "d" and is handed to Parse(Hashtable).
        Hashtable data = jo.GetRecd<Hashtable>("d");

        Parse(data);
    }

    /// <summary>
    /// Each "bd_park" entry is grouped under a key taken from its id, masked and then passed
    /// through BagMgr.i.ReCalcKeyHouse. Each item's key joins id and idx, so id S with idx 3 gives
    /// "S_3".
    /// </summary>
    private void PraseHouseData(Hashtable data)
    {
        // 先初始化默认地榻榻米家具
        InitDefaultHouseData();

        Dictionary<int, List<BagItem>> tempDic = new Dictionary<int, List<BagItem>>();
        /*bd_park ":[{"i":"737B6201","p":"0_0","idx":"0"},{"i":"72A13900","p":"","idx":"1"},{"i":"71C69C00","p":"","idx":"3"},{"i":"70A17600","p":"","idx":"7"}
            ,{"i":"70A66801","p":"","idx":"11"},{"i":"7C108600","p":"0_0","idx":"13"},{"i":"70A67301","p":"","idx":"14"},{"i":"75B5EA00","p":"0_0","idx":"18"}}" */
        ArrayList subdata = CommonUtils.GetVal<ArrayList>(data, "bd_park");
        if (null != subdata)
        {
            foreach (Hashtable ht in subdata)
            {
                // 计算每个家具的house
                string strId = CommonUtils.GetVal<string>(ht, "i");
                int tempIndex = CommonUtils.ParseInt16(strId);
                // The mask keeps bits 20 to 30, so ids that differ only in their lower 20 bits
                // fall into the same group.
                tempIndex &= 0x7ff00000; // 获取主类型 ~家具大类
                tempIndex = BagMgr.i.ReCalcKeyHouse(tempIndex);
                // 再判断house组
                List<BagItem> bags = null;
                if (tempDic.ContainsKey(tempIndex))
                {
                    bags = tempDic[tempIndex];
                }
                else
                {
                    bags = new List<BagItem>();
                    tempDic[tempIndex] = bags;
                }
                BagItem bi = new BagItem();
                // 保存家具
                bi.sId = CommonUtils.GetVal<string>(ht, "i");
                bi.idx = CommonUtils.GetVal<string>(ht, "idx");
                bi.key = bi.sId + "_" + bi.idx;
                string pos = CommonUtils.GetVal<string>(ht, "p");
                // A non-empty position marks the item as placed. Splitting on '_' gives the
                // coordinates, so "2_5" yields h 2 and v 5. A single-part position still sets
                // isUse but leaves h and v at their defaults.
                if (!CommonUtils.IsEmpty(pos))
                {
                    bi.isUse = true;
                    int[] coord = Tool.Split<int>(pos, '_');
                    if (coord.Length > 1)
                    {
                        bi.h = coord[0];
                        bi.v = coord[1];
                    }
                    bi.m_posY = 0;
                }
                else
                {
                    bi.isUse = false;
                }
                bags.Add(bi);
            }
        }
        // 只保存有摆放家具的
        foreach (KeyValuePair<int, List<BagItem>> pair in tempDic)
        {
            bool isUse = false;
            foreach (BagItem bi in pair.Value)
            {
                if (bi.isUse)
                {
                    isUse = true;
                    break;
                }
            }
            if (isUse)
            {
                houseInfoDic[pair.Key] = pair.Value;
            }
        }
    }

    /// <summary>
    /// 初始化默认家具数据
    /// </summary>
    private void InitDefaultHouseData()
    {
        // A fresh dictionary is created on every call, holding five one-item groups each marked in
        // use, so a user without "bd_park" data still has these groups.
        houseInfoDic = new Dictionary<int, List<BagItem>>();
        BagItem bi1 = new BagItem();
        List<BagItem> l1 = new List<BagItem>();
        bi1.sId = "70100602";
        bi1.isUse = true;
        l1.Add(bi1);

        BagItem bi2 = new BagItem();
        List<BagItem> l2 = new List<BagItem>();
        bi2.sId = "70200100";
        bi2.isUse = true;
        l2.Add(bi2);

        BagItem bi3 = new BagItem();
        bi3.sId = "70400102";
        bi3.isUse = true;
        List<BagItem> l3 = new List<BagItem>();
        l3.Add(bi3);

        BagItem bi4 = new BagItem();
        List<BagItem> l4 = new List<BagItem>();
        bi4.sId = "70500101";
        bi4.isUse = true;
        l4.Add(bi4);

        BagItem bi5 = new BagItem();
        List<BagItem> l5 = new List<BagItem>();
        bi5.sId = "7080000c";
        bi5.isUse = true;
        l5.Add(bi5);

        houseInfoDic.Add(1880096768, l1);
        houseInfoDic.Add(1881145344, l2);
        houseInfoDic.Add(1883242496, l3);
        houseInfoDic.Add(1884291072, l4);
        houseInfoDic.Add(1886388224, l5);
    }

    /// <summary>
    /// 解析访问信息
    /// </summary>
    /// <param name="data"></param>
    public void Parse(Hashtable data)
    {
        // If "p_n" gives nNum 0, the method returns with sNum set and every other field unchanged.
        Hashtable monthVipData = CommonUtils.GetVal<Hashtable>(data, "mhd");
        // 如果不带用户号，忽略
        sNum = CommonUtils.GetVal<string>(data, "p_n");
        nNum = CommonUtils.ParseInt(sNum);
        if (nNum == 0)
        {
            return;
        }

        // Without "mhd" the table is a normal visitor and all owner fields are read; with it, only
        // state and possibly price and isCash are set.
        if (null == monthVipData)
        {
            // 如果是正常用户访问
            state = UserState.Live;
            // 解析所有主人信息
            sId = CommonUtils.GetVal<string>(data, "i");
            nId = CommonUtils.ParseInt(sId);
            dId = CommonUtils.GetVal<int>(data, "di");
            uNick = CommonUtils.Base64Decode(data["n"]);
            dNick = CommonUtils.Base64Decode(data["name"]);
            uIsBoy = CommonUtils.GetVal<bool>(data, "us");
            dIsBoy = CommonUtils.GetVal<bool>(data, "s");
            uPicUrl = CommonUtils.GetVal<string>(data, "img");
            uPicVer = CommonUtils.GetVal<int>(data, "iv");
            dType = CommonUtils.GetVal<int>(data, "t");
            lv = CommonUtils.GetVal<int>(data, "lvl");
            popu = CommonUtils.GetVal<int>(data, "pp");
            inter = CommonUtils.GetVal<int>(data, "love");
            isInGame = true;
            platId = CommonUtils.GetVal<string>(data, "pi");
            room = CommonUtils.GetVal<int>(data, "r");
            PraseHouseData(data);

            isNotice = CommonUtils.GetVal<bool>(data, "ntc");

            boxId = CommonUtils.GetVal<string>(data, "uuid");

            // The btd block supplies bNum, bTkt and a key built from its uid and did. The dog
            // itself is parsed from the top-level "dd" table, while its clothes come from btd.
            if (data.ContainsKey("btd"))
            {
                Hashtable ba = CommonUtils.GetVal<Hashtable>(data, "btd");
                bNum = CommonUtils.GetVal<int>(ba, "num");
                bTkt = CommonUtils.GetVal<int>(ba, "t");
                string uid = CommonUtils.GetVal<string>(ba, "uid");
                int did = CommonUtils.GetVal<int>(ba, "did");
                bKey = DataFactory.GenKey(uid, did);
                Hashtable bdd = CommonUtils.GetVal<Hashtable>(data, "dd");
                if (null != bdd)
                {
                    bDog = new GameData();
                    bDog.Init(sId);
                    UserDataAction.ParseDogData(bDog, bdd);
                    bDog.clothes = CommonUtils.GetVal<string>(ba, "c");
                }
            }

            // The VIP level is first derived from the raw value, then passed with the time and
            // expiry string to GetVIPLvlByExpire for the final vipLv.
            int vipVal = CommonUtils.GetVal<int>(data, "vipv");
            vipVal = GameUtils.GetVIPLvlByVal(vipVal);
            int time = CommonUtils.GetVal<int>(data, "viptl");
            string expTime = CommonUtils.GetVal<string>(data, "vipte");
            vipLv = GameUtils.GetVIPLvlByExpire(vipVal, time, expTime);

            string lastOnlineTime = CommonUtils.GetVal<string>(data, "lft");
            isOnline = GameUtils.IsOnline(lastOnlineTime);

            if(data.ContainsKey("familyListData"))
            {
                Hashtable ht = CommonUtils.GetVal<Hashtable>(data,"familyListData");
                familyName = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(ht,"name"));
            }

            // Without "data_json", monthVipExpireTime keeps whatever value it already held.
            if (data.ContainsKey("data_json"))
            {
                Hashtable dataJson = CommonUtils.GetVal<Hashtable>(data, "data_json");
                string time_str = CommonUtils.GetVal<string>(dataJson, "month_vip_expire_time");
                if (CommonUtils.IsEmpty(time_str))
                {
                    monthVipExpireTime = BaseData.nowServerDateTime;
                }
                else
                {
                    monthVipExpireTime = CommonUtils.DateParse(time_str);
                }
            }

            // The head image URL and version are registered under sId once all fields are read.
            HeadImgManager.AddData(sId, uPicUrl, uPicVer);
        }
        else
        {
            // 如果是摊贩
            state = (UserState)CommonUtils.GetVal<int>(monthVipData, "s");
            if (state == UserState.Salable)
            {
                price = CommonUtils.GetVal<string>(monthVipData, "p");
                isCash = CommonUtils.GetVal<bool>(monthVipData, "pt");
            }
        }
    }

    public void Parse(User u)
    {
        // Only sNum and nNum are swapped with u; every other field of both objects stays as it
        // was.
        string tmp = sNum;
        sNum = u.sNum;
        u.sNum = tmp;
        int tmpInt = nNum;
        nNum = u.nNum;
        u.nNum = tmpInt;
    }

    //============================================
    //        比较function
    //============================================
    public int CompareTo(User o)
    {
        // Comparing o's level against this one reverses the order, so higher levels sort first.
        // Equal levels fall back to nId ascending; two users at level 5 with nId 3 and 7 sort 3
        // then 7.
        int temp = o.lv.CompareTo(lv);
        if (temp == 0)
        {
            temp = nId.CompareTo(o.nId);
        }

        return temp;
    }
}
