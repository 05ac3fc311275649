using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The stadium track: the obstacles along it, lowest first, read from Resources/sport/props.json
/// ("types": the obstacle kinds; "props": kind "t" and middle height "h" of each obstacle). The
/// sections of the stadium take them in order: GetProp gives the next one not yet placed, PassProp
/// marks it placed. A new race (another Sport scene) starts again from the first.
/// </summary>
public class SportMgr
{
    private static SportMgr _i;
    public static SportMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new SportMgr();
            }
            return _i;
        }
    }

    private const string DATA_PATH = "sport/props";

    private List<PropData> props;
    private int idx;
    private Sport race;

    public PropData GetProp()
    {
        if (props == null)
        {
            props = Load();
        }
        if (Sport.i != race)
        {
            race = Sport.i;
            idx = 0;
        }
        return idx < props.Count ? props[idx] : null;
    }

    public void PassProp()
    {
        idx++;
    }

    private static List<PropData> Load()
    {
        List<PropData> list = new List<PropData>();
        TextAsset ta = Resources.Load(DATA_PATH, typeof(TextAsset)) as TextAsset;
        Hashtable root = ta != null ? JSONObject.ParseValue(ta.text) as Hashtable : null;
        if (root == null)
        {
            Debug.LogWarning("[SportMgr.Load] no track data at " + DATA_PATH);
            return list;
        }
        Dictionary<string, PropType> types = new Dictionary<string, PropType>();
        ArrayList ts = CommonUtils.GetVal<ArrayList>(root, "types");
        if (ts != null)
        {
            foreach (Hashtable t in ts)
            {
                PropType type = new PropType();
                type.name = CommonUtils.GetVal<string>(t, "name");
                type.isFit = CommonUtils.GetVal<bool>(t, "isFit");
                type.offset = CommonUtils.GetVal<float>(t, "offset");
                type.range = CommonUtils.GetVal<float>(t, "range");
                type.fit = CommonUtils.GetVal<float>(t, "fit");
                type.speedP = CommonUtils.GetVal<float>(t, "speedP");
                type.speedD = CommonUtils.GetVal<float>(t, "speedD");
                type.speedV = CommonUtils.GetVal<float>(t, "speedV");
                types[type.name] = type;
            }
        }
        ArrayList ps = CommonUtils.GetVal<ArrayList>(root, "props");
        if (ps != null)
        {
            foreach (Hashtable p in ps)
            {
                PropType type;
                if (types.TryGetValue(CommonUtils.GetVal<string>(p, "t"), out type))
                {
                    list.Add(new PropData(type, CommonUtils.GetVal<float>(p, "h")));
                }
            }
        }
        list.Sort(delegate(PropData a, PropData b) { return a.midH.CompareTo(b.midH); });
        return list;
    }
}
