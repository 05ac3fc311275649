/*
 * Bundles a resource callback with its caller parameter, local and network paths, version,
 * instance flag and expected type, so one object carries what a pending resource request needs.
 */
using System;

/// <summary>
/// 回调数据类
/// </summary>
public class CallBackData {
    public ResCallback cb;
    public object param;

    public string path;
    public string netPath;
    public int version;
    public bool instance;
    /// <summary>
    /// The constructor does not set imgData, so it stays null until assigned.
    /// </summary>
    public ImgData imgData;
    public Type type;

    public CallBackData(ResCallback cb, object param, string path, string netPath, int ver, bool inst, Type type)
    {
        this.cb = cb;
        this.param = param;
        this.path = path;
        this.netPath = netPath;
        this.version = ver;
        this.instance = inst;
        this.type = type;
    }
}
