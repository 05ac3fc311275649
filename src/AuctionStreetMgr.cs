using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The auction street's houses as the server lists them, by house index (house number - 1).
/// Handles the "auction_street" replies.
/// </summary>
public class AuctionStreetMgr : AbstractBaseAction
{
    private static AuctionStreetMgr _i;
    public static AuctionStreetMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new AuctionStreetMgr();
            }
            return _i;
        }
    }

    public const string CMD_FIND = "1";

    /// <summary>Houses received so far, by house index.</summary>
    public Dictionary<int, User> houses = new Dictionary<int, User>();
    /// <summary>The house the last find landed on, -1 before any.</summary>
    public int findIdx = -1;

    /// <summary>
    /// Asks the server for the house at index idx (the number the player typed, minus one).
    /// </summary>
    public void DoRealFind(int idx)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", ProtocolConstants.ActType.ACTTYPE_AUCTION_STREET);
        jo.Add("cmd", CMD_FIND);
        jo.Add("idx", idx);
        GameUtils.SendMsg(jo);
    }

    /// <summary>
    /// A find reply lists the houses around the one asked for in "d" (each with its index "idx");
    /// the find lands on the asked house when it is among them.
    /// </summary>
    public override void DoSuccess(JSONObject jo)
    {
        base.DoSuccess(jo);
        if (jo.GetSend<string>("cmd") != CMD_FIND)
        {
            return;
        }
        int idx = jo.GetSend<int>("idx");
        ArrayList ds = jo.GetRecd<ArrayList>("d");
        if (ds != null)
        {
            foreach (Hashtable d in ds)
            {
                houses[CommonUtils.GetVal<int>(d, "idx")] = new User(d);
            }
        }
        if (houses.ContainsKey(idx))
        {
            findIdx = idx;
        }
        else
        {
            MsgConfirmUI.i.Alert("10054", (idx + 1).ToString());
        }
    }

    public override void DoFail(JSONObject jo)
    {
        base.DoFail(jo);
        if (jo.GetSend<string>("cmd") == CMD_FIND)
        {
            MsgConfirmUI.i.Alert("10054", (jo.GetSend<int>("idx") + 1).ToString());
        }
    }
}
