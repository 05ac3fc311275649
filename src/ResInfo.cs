/// <summary>
/// 资源信息
/// </summary>
public class ResInfo {
    public string name;
    public string type;
    public string path;
    /// <summary>
    /// 版本号
    /// </summary>
    public int ver;
    /// <summary>
    /// 原始宽度
    /// </summary>
    public float h;
    /// <summary>
    /// 原始高度
    /// </summary>
    public float v;
    /// <summary>
    /// 是否 pow2图
    /// </summary>
    public bool isPow2;
    /// <summary>
    /// 是否 ARGB
    /// </summary>
    public bool isAlpha;
}
