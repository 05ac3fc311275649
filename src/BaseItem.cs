using UnityEngine;

/// <summary>
/// 基础物品类
/// </summary>
public class BaseItem : BaseData {

    /// <summary>
    /// Standard definition this item was built from; may be null, and BagItem.Log dereferences it
    /// without a check.
    /// </summary>
    public StdItem std;

    /// <summary>
    /// 物品标识
    /// </summary>
    public string sId;

    /// <summary>
    /// 物品数字标识
    /// </summary>
    public int nId;

    /// <summary>
    /// 物品类型
    /// </summary>
    public int type;

    /// <summary>
    /// 物品子类型
    /// </summary>
    public int sub;

    /// <summary>
    /// 物品子子类型
    /// </summary>
    public int subSub;

    /// <summary>
    /// 物品类型索引
    /// </summary>
    public int typeIdx;

    /// <summary>
    /// 物品子类型索引
    /// </summary>
    public int sTypeIdx;

    /// <summary>
    /// 物品子子类型索引
    /// </summary>
    public int subIdx;

}
