/*
 * Handles tree replies keyed by the sent cmd. Cmds "1" and "3" parse the reply's "upda" table into
 * the player's own data or the other user's data and then refresh the owner's tree. Cmd "3" also
 * processes the fruit result, and cmd "2" hands the shake result to TreeMgr. DoFail reads a
 * per-cmd result code (rt, srt or frt) and shows a matching alert.
 */
using System.Collections;
using UnityEngine;

public class TreeAction : AbstractBaseAction
{

    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        Hashtable ht = null;
        string cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case "1":
                ht = json.GetRecd<Hashtable>("upda");

                string t_u = json.GetSend<string>("t_u");

                // The target id "t_u" from the request picks whose tree data receives the update.
                // Any id other than the player's own goes to OUserData.
                if (t_u == DataFactory.MyUserId)
                {
                    UserDataAction.ParseTreeData(DataFactory.MyUserData, ht);
                }
                else
                {
                    UserDataAction.ParseTreeData(DataFactory.OUserData, ht);
                }
                // The owner tree data is refreshed after parsing, so TreeMgr works with the values
                // just written.
                TreeMgr.i.SetOwnerTreeData();
                break;
            case "2":
                TreeMgr.i.DealShakeTreeRS(json);
                break;
            case "3":
                ht = json.GetRecd<Hashtable>("upda");

                // Cmd "3" names the target with "foid" instead of "t_u" and reuses the same local
                // variable.
                t_u = json.GetSend<string>("foid");
                if (t_u == DataFactory.MyUserId)
                {
                    UserDataAction.ParseTreeData(DataFactory.MyUserData, ht);
                }
                else
                {
                    UserDataAction.ParseTreeData(DataFactory.OUserData, ht);
                }

                TreeMgr.i.SetOwnerTreeData();
                // The fruit result is handled after the owner tree data has been set from this
                // reply.
                TreeMgr.i.DealFruitRS(json);
                break;

        }
    }

    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);

        // Each cmd reads its own result key: "rt" for "1", "srt" for "2" and "frt" for "3". If the
        // key is missing or the code is not listed, no alert is shown.
        string cmd = json.GetSend<string>("cmd");
        switch(cmd)
        {
            case "1"://浇水错误
                Debug.Log("浇水错误");
                if(json.RecdHasKey("rt"))
                {
                    string rt = json.GetRecd<string>("rt");
                    switch(rt)
                    {
                        case "3"://主人金钱不足
                            MsgConfirmUI.i.Alert("10240");
                            break;
                        case "4"://主人没有星币
                            MsgConfirmUI.i.Alert("10239");
                            break;
                        case "5"://已经被浇过水
                            MsgConfirmUI.i.Alert("10238");
                            break;
                        default:
                            break;
                    }
                }
                break;
            case "2"://摇树错误
                Debug.Log("摇树错误");
                if (json.RecdHasKey("srt"))
                {
                    string rt = json.GetRecd<string>("srt");
                    switch (rt)
                    {
                        case "9"://主人金钱不足
                            MsgConfirmUI.i.Alert("10244");
                            break;
                        case "10"://已经被摇果子
                            MsgConfirmUI.i.Alert("10241");
                            break;
                        case "11"://已经被摇过
                            MsgConfirmUI.i.Alert("10243");
                            break;
                        default:
                            break;
                    }
                }
                break;
            case "3":
                if (json.RecdHasKey("frt"))
                {
                    string rt = json.GetRecd<string>("frt");
                    switch (rt)
                    {
                        case "frp"://没有果子
                            MsgConfirmUI.i.Alert("10249");
                            break;
                        case "frot":
                            MsgConfirmUI.i.Alert("10250");
                            break;
                        default:
                            break;
                    }
                }
                break;
            default:
                break;
        }

    }

}
