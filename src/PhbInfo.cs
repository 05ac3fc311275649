using UnityEngine;
/// <summary>
/// 排行榜用户数据
/// </summary>
public class PhbItem
{
    /// <summary>
    /// 用户米米号
    /// </summary>
    public string userId;

    /// <summary>
    /// 用户统一标识
    /// </summary>
    public string platNum;

    /// <summary>
    /// 名次
    /// </summary>
    public int nUserOrderIndex;

    /// <summary>
    /// 用户昵称
    /// </summary>
    public string userNickname;

    /// <summary>
    /// 用户综合评分或财富值
    /// </summary>
    public int nUserCurValue;

    /// <summary>
    /// qq开放平台账号
    /// </summary>
    public string id;

    /// <summary>
    /// 活动名称
    /// </summary>
    public string fname;

    /// <summary>
    /// 类型(2：女神, 3：男神, else:空)
    /// </summary>
    public int type;
}
/// <summary>
/// 女神榜用户数据
/// </summary>
public class BeautyPHBItem
{
    /// <summary>
    /// 用户米米号
    /// </summary>
    public string m_strUserID;
    /// <summary>
    /// 名次
    /// </summary>
    public int m_nUserOrder;
    /// <summary>
    /// 用户昵称
    /// </summary>
    public string m_strUserNickName;
    /// <summary>
    /// 获得票数
    /// </summary>
    public int m_nTicketCount;
    /// <summary>
    /// 报名ID（用于投票是指定报名用户ID）
    /// </summary>
    public int m_nApplyID;
}
