using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A pet's master-and-servant ties in battle: the master it serves (a null CatID when free) and
/// until when, the pets serving it and until when, and the game data of those pets as the server
/// sent it (BattleUI.InitRalation fills servantGameData).
/// </summary>
public class ServantData
{
    public CatID MasterInfo = new CatID();
    public DateTime servantEndTM;
    public Dictionary<CatID, GameData> servantGameData = new Dictionary<CatID, GameData>();

    private Dictionary<CatID, DateTime> servants = new Dictionary<CatID, DateTime>();

    /// <summary>Serving a master whose time has not run out.</summary>
    public bool IsServant
    {
        get { return !MasterInfo.IsNull && servantEndTM > BaseData.nowServerDateTime; }
    }

    /// <summary>The pets serving this one, with the end of their service.</summary>
    public Dictionary<CatID, DateTime> GetServantList()
    {
        return new Dictionary<CatID, DateTime>(servants);
    }

    /// <summary>
    /// Reads the servants text ("userId_index_end" entries, the end as "yyyy-MM-dd HH:mm:ss", split
    /// by ','), replacing the servants known.
    /// </summary>
    public void ParseServants(string xdlt)
    {
        servants.Clear();
        if (CommonUtils.IsEmpty(xdlt))
        {
            return;
        }
        foreach (string entry in xdlt.Split(','))
        {
            string[] parts = entry.Trim().Split(new char[] { '_' }, 3);
            if (parts.Length < 2 || CommonUtils.IsEmpty(parts[0]))
            {
                continue;
            }
            CatID cat = new CatID(parts[0], CommonUtils.ParseInt(parts[1]));
            servants[cat] = parts.Length > 2 ? CommonUtils.DateParse(parts[2]) : DateTime.MaxValue;
        }
    }

    /// <summary>Sets the master served (a null CatID when free) and the end of the service.</summary>
    public void SetMaster(CatID master, DateTime end)
    {
        MasterInfo = master ?? new CatID();
        servantEndTM = end;
    }

    /// <summary>Lets a servant go: it and its data are forgotten.</summary>
    public void FreeServant(CatID cat)
    {
        servants.Remove(cat);
        servantGameData.Remove(cat);
    }
}
