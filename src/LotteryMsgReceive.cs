/*
 * Handles lottery and activity replies by the sent "cmd". Command 1 applies whichever of the final
 * index, money, won item and user property fields the reply carries. Commands 2 and 3 pass the
 * message to NActivityMgr. DoFail only checks for "rt" and takes no action on it.
 */
using UnityEngine;
using System.Collections;

public class LotteryMsgReceive : AbstractBaseAction
{
    //成功接收到消息
    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        base.DoSuccess(json);
        Debug.Log("[LotteryMsgReceive]  成功收到活动消息");
        string cmd = json.GetSend<string>("cmd");
        Debug.Log("[LotteryMsgReceive]  cmd " + cmd);
        switch (cmd)
        {
            case "1":



                if (json.RecdHasKey("lndex"))
                {
                    // "lndex" is the final index handed to LotteryPanelCtrl; each field in this
                    // branch is optional.
                    int final_index = json.GetRecd<int>("lndex");
                    LotteryPanelCtrl.SetFinalIndex(final_index);
                }

                if (json.RecdHasKey("md"))
                {
                    Hashtable md = json.GetRecd<Hashtable>("md");
                    if (md != null)
                    {
                        LotteryPanelCtrl.i.SetMoney(md);
                    }
                }
                if (json.RecdHasKey("bd"))
                {
                    Debug.Log("得到物品");
                    Hashtable bd = json.GetRecd<Hashtable>("bd");
                    string itemID = CommonUtils.GetVal<string>(bd, "i");
                    Debug.Log("itemID ==            " + itemID);
                    string idx = CommonUtils.GetVal<string>(bd, "idx");
                    Debug.Log("idx ==               " + idx);
                    // The won item is added through BagMgr without setting its count.
                    BagMgr.i.AddItem(itemID, idx);
                }
                if (json.RecdHasKey("upda"))
                {
                    Hashtable upda = json.GetRecd<Hashtable>("upda");
                    // "upda" is parsed into my user data's properties.
                    UserDataAction.ParseUserPropData(DataFactory.MyUserData, upda);
                }

                break;
            case "2":
                NActivityMgr.i.ParseInitMsg(json);
                break;
            case "3":
                NActivityMgr.i.ParseGetMsg(json);
                break;
        }


    }

    //I failed
    public override void DoFail(JSONObject json)
    {
        base.DoSuccess(json);
        if (json.RecdHasKey("rt"))
        { //fail code
        }
    }


}
