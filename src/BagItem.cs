using UnityEngine;
using System.Collections;

/// <summary>
/// 具体化物品类
/// </summary>
public class BagItem : BaseItem {
    /// <summary>
    /// 默认位置索引
    /// </summary>
    public const int DEFAULT_POS = -1;
	/// <summary>
	/// 地图关卡
	/// </summary>
	public int m_nFloor = 1;
    /// <summary>
    /// 唯一标识
    /// </summary>
    public string idx = "0";

    /// <summary>
    /// 唯一标识总键
    /// </summary>
    public string key;

    /// <summary>
    /// 字典键
    /// </summary>
    public string dKey;

    /// <summary>
    /// 是否拥有用户
    /// </summary>
    public bool isMy = true;

    /// <summary>
    /// 用户标识
    /// </summary>
    public string uId = DataFactory.MyUserId;

    /// <summary>
    /// 物品个数
    /// </summary>
    public int num = 1;

    /// <summary>
    /// 是否使用
    /// </summary>
    public bool isUse;

    /// <summary>
    /// 是否可使用
    /// </summary>
    public bool isInScene;

    /// <summary>
    /// 属性值(认为未满),浮点数: 面积,元素属性,胶水等等
    /// </summary>
    public int v;

    /// <summary>
    /// 百分比(单个物品 [0,1] 浮点数)
    /// </summary>
    public float per = 1.0f;

    //===============================================================================

    /// <summary>
    /// 摆放高度
    /// </summary>
    public int h = -1;

    /// <summary>
    /// 经验值
    /// </summary>
    public int exp;

    /// <summary>
    /// 装备
    /// </summary>
    public Equipment equipment;

    /// <summary>
    /// 摆放高度像素值
    /// </summary>
    public int m_posY = 0;
    /// <summary>
    /// Separate from std versioning; nothing here compares the two.
    /// </summary>
    public int ver;

    /// <summary>
    /// 物品图标地址
    /// </summary>
    public string path = null;

    /// <summary>
    /// 物品是否到期
    /// </summary>
    public bool isExpire = false;

    /// <summary>
    /// 物品使用天数
    /// </summary>
    public float day = 0;

    /// <summary>
    /// 物品价值
    /// </summary>
    public int money = 0;

    /// <summary>
    /// 是否礼物
    /// </summary>
    public bool isGift = false;

    /// <summary>
    /// 是否礼物打六折出售（x）(x){逻辑为先判断是否商品吧改名为giftshop
    /// </summary>
    public bool isShop = false;

    /// <summary>
    /// 该物品是否为多彩逗
    /// </summary>
    public bool giftIsCash = false;

    /// <summary>
    /// 获取该礼物价格
    /// </summary>
    public int giftPrice;

    /// <summary>
    /// 该物品合成条件
    /// </summary>
    public int giftCon;

    /// <summary>
    /// 该物品生成条件
    /// </summary>
    public int giftConOnly;

    /// <summary>
    /// 获取该礼物要求等级
    /// </summary>
    public int giftLvl;

    /// <summary>
    /// 上衣礼物清单
    /// </summary>
    public string[] giftTops = null;

    /// <summary>
    /// 下装礼物清单
    /// </summary>
    public string[] giftBtms = null;

    /// <summary>
    /// 剩余时间
    /// </summary>
    public float settleLeft;

    /// <summary>
    /// 经过时间
    /// </summary>
    public float settlePass;

    /// <summary>
    /// 配件即将掉落类型（0：真,1：假）
    /// </summary>
    public int settleType;

    /// <summary>
    /// 转态更新时间
    /// </summary>
    public System.DateTime settleNow;

    /// <summary>
    /// 累积价值
    /// </summary>
    public int ttlMoney;

    /// <summary>
    /// 位置(屋子,院子)
    /// </summary>
    public int inSpace;

    /// <summary>
    /// Builds a new compact table on every read, with short keys i, idx and n; edits to the
    /// returned table do not change the item.
    /// </summary>
    public Hashtable cacheTable
    {
        get {
            Hashtable ht = new Hashtable();
            ht["i"] = sId;
            ht["idx"] = idx;
            ht["n"] = num;

            return ht;
        }
    }

    /// <summary>
    /// Debug dump only. Throws NullReferenceException if std is null, because std.maxDay is read
    /// without a check.
    /// </summary>
    public void Log()
    {
        Hashtable ht = new Hashtable();
        ht["sId"] = this.sId;
        ht["nId"] = this.nId;

        ht["idx"] = this.idx;
        ht["num"] = this.num;

        ht["type"] = this.type;
        ht["sub"] = this.sub;

        ht["typeIdx"] = this.typeIdx;
        ht["sTypeIdx"] = this.sTypeIdx;

        ht["subIdx"] = this.subIdx;

        ht["std.maxDay"] = std.maxDay;
        ht["std.maxVal"] = std.maxVal;
        ht["day"] = this.day;
        ht["isExpire"] = this.isExpire;

        JSONObject jo = new JSONObject();
        jo.Add("BagItem", ht);

        Debug.Log("BagItem : " + jo.ToString());
    }
}
