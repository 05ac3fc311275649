using UnityEngine;

/// <summary>
/// 商场物品类
/// </summary>
public class ShopItem : BaseItem {

    /// <summary>
    /// 商品价格
    /// </summary>
    public int nPrice;

    /// <summary>
    /// 是否直接购买（钻石[true]）（多彩豆[false]）
    /// </summary>
    public bool isCash;

    /// <summary>
    /// 商品是否按促销出售
    /// </summary>
    public bool isSale;

    /// <summary>
    /// 购买类型： [ 1.基本商品 2.购物车商品 3.限时商品(特价)]
    /// </summary>
    public ShopMgr.BUY_TYPE m_nBuyType;

    /// <summary>
    /// Display form of the price; it is not kept in step with nPrice by this class.
    /// </summary>
    public string sPrice;

    public int money;
    public int rmb;
    public int actType;
    public int nColorLeaf;
    public ShopNewType newType;

    public string prodId;
    public string payJson;
    /// <summary>
    /// -1 means no payment choice has been made yet.
    /// </summary>
    public int payChooseType = -1;
}
