/*
 * Keeps the family main page's message state per message type, 1 for member posts and 2 for family
 * events, plus a per-user avatar material cache that FItemEvent fills and reads. The instance is
 * built lazily on first access. GC drops it, so the next access starts again from the empty state
 * that Init sets up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FMainPageMgr
{
    private static FMainPageMgr _i;
    public static FMainPageMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new FMainPageMgr();
                _i.Init();
            }
            return _i;
        }
    }

    /// <summary>
    /// 1为成员发言 2为公会动态
    /// </summary>
    public int type;
    public Dictionary<int, List<FMsgInfo>> dataDic;
    public Dictionary<int, bool> endDic;
    public Dictionary<int, int> countDic;
    public Dictionary<int, string> gmtCreateDic;
    public Dictionary<int, System.DateTime> lastTimeDic;
    public Dictionary<int, string> oldGmtCreateDic;
    public Dictionary<string, Material> photoMatDic;

    private void Init()
    {
        dataDic = new Dictionary<int, List<FMsgInfo>>();
        dataDic.Add(1, new List<FMsgInfo>());
        dataDic.Add(2, new List<FMsgInfo>());

        endDic = new Dictionary<int, bool>();
        endDic.Add(1, false);
        endDic.Add(2, false);

        countDic = new Dictionary<int, int>();
        countDic.Add(1, 0);
        countDic.Add(2, 0);

        gmtCreateDic = new Dictionary<int, string>();
        gmtCreateDic.Add(1, string.Empty);
        gmtCreateDic.Add(2, string.Empty);

        oldGmtCreateDic = new Dictionary<int, string>();
        oldGmtCreateDic.Add(1, string.Empty);
        oldGmtCreateDic.Add(2, string.Empty);

        // Unlike the other per-type maps, this one starts with no keys, so reading it by index
        // before an entry is added throws KeyNotFoundException.
        lastTimeDic = new Dictionary<int, DateTime>();

        photoMatDic = new Dictionary<string, Material>();
    }
    public static void GC()
    {
        FMainPageMgr._i = null;
    }
}
