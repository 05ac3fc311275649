using UnityEngine;

/// <summary>
/// 标准物品类
/// </summary>
public class StdItem : BaseItem {

    /// <summary>
    /// Low 16 bits hold the space flags, so SPACE_ROOM and SPACE_YARD can be combined and tested
    /// with a bitwise AND.
    /// </summary>
    public const int SPACE_MASK = 0xFFFF;

    /// <summary>
    /// 屋子
    /// </summary>
    public const int SPACE_ROOM = 0x1;

    /// <summary>
    /// 院子
    /// </summary>
    public const int SPACE_YARD = 0x2;

    /// <summary>
    /// 有效
    /// </summary>
    public const int VALID = 0;

    /// <summary>
    ///  无效
    /// </summary>
    public const int INVALID = 1;

    /// <summary>
    /// 物品名称
    /// </summary>
    public string name;

    /// <summary>
    /// 最大拥有个数(含0)
    /// </summary>
    public int maxNum;

    /// <summary>
    /// 最大拥有属性值(认为未满),浮点数: 面积,元素属性,胶水等等
    /// </summary>
    public float maxVal;

    /// <summary>
    /// 单个新物品单个属性值
    /// </summary>
    public int subVal = 1;

    /// <summary>
    /// 物品描述
    /// </summary>
    public string des;

    /// <summary>
    /// 附加对象数据
    /// </summary>
    public string ext;

    /// <summary>
    /// 使用等级(上限), 0表示无限制
    /// </summary>
    public int lvl;

    /// <summary>
    /// 是否VIP物品
    /// </summary>
    public int vip;

    /// <summary>
    /// 摆放高度 
    /// </summary>
    public int h = -1;

    /// <summary>
    /// 可否通过市场获取
    /// </summary>
    public int isMarket;

    /// <summary>
    /// 加成类型
    /// </summary>
    public int addType;

    /// <summary>
    /// 加成数值
    /// </summary>
    public int addVal;

    /// <summary>
    /// 功能类型(屋子,院子)
    /// </summary>
    public int inSpace;

    /// <summary>
    /// 精品度
    /// </summary>
    public int v;

    /// <summary>
    /// 规格长宽
    /// </summary>
    public int hw;

    /// <summary>
    /// 图标返出
    /// </summary>
    public int vw;

    /// <summary>
    /// 模型资源
    /// </summary>
    public string fbxId;

    /// <summary>
    /// 模型放大倍数
    /// </summary>
    public float fbxScale = 0.75f;

    /// <summary>
    /// 图标放大倍数
    /// </summary>
    public float iconScale = 1f;

    /// <summary>
    /// 图标资源
    /// </summary>
    public string iconId;

    /// <summary>
    /// 图标资源
    /// </summary>
    public string pngId;

    /// <summary>
    /// 其他贴图资源
    /// </summary>
    public string[] pngIds;
    /// <summary>
    /// Parallel to pngIds in shape only; nothing here ties the two arrays to the same length.
    /// </summary>
    public string[] revIds;

    /// <summary>
    /// 粒子系统资源
    /// </summary>
    public string particleId;

    /// <summary>
    /// 装备属性
    /// </summary>
    public string[] equipmentAttrs;

    /// <summary>
    /// 装备格子索引
    /// </summary>
    public EquimentIdx eqType;

    /// <summary>
    /// 能量条道具
    /// </summary>
    public bool isBar;

    /// <summary>
    /// 最大生存天数(超过天数直接消失)
    /// </summary>
    public float maxDay;

    /// <summary>
    /// 最大价值(超过价格直接消失)
    /// </summary>
    public float maxMoney;

    /// <summary>
    /// 生产物品ID
    /// </summary>
    public string prodId;

    /// <summary>
    /// 购买生产物品单价
    /// </summary>
    public string prodPrice;

    /// <summary>
    /// 每次生产物品个数
    /// </summary>
    public string amount;

    /// <summary>
    /// 渲染盒子大小
    /// </summary>
    public Vector3 bcSize;

    /// <summary>
    /// 医学晃动类型
    /// </summary>
    public int shakeType;

    /// <summary>
    /// 屋子编号
    /// </summary>
    public int houseId;

    /// <summary>
    /// 套装组成
    /// </summary>
    public string[] suitIds;
    /// <summary>
    /// Kept as strings; BagItem.settleType holds the parsed integer for a single item.
    /// </summary>
    public string[] settleTypes;

    public int sitH;

    public int mlval;

    public int valid;
    /// <summary>
    /// True only when valid is exactly 0; any other value, not just INVALID, counts as invalid.
    /// </summary>
    public bool isValid { get { return valid == VALID; } }

    /// <summary>
    /// Hours and days are stored separately and are not derived from each other here.
    /// </summary>
    public int maxGrowHours;
    public float maxGrowDays;
    /// <summary>
    /// One value per stage; callers must check the length before indexing, since it can be null.
    /// </summary>
    public float[] maxDieDays;
}
