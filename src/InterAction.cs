/*
 * Dispatches replies for relationship interactions and baby features by the sent "cmd". Several
 * commands are handed whole to InterMng.MsgExecute. The rest look up the InterData for my user id
 * with the sent "tu", "di" and "tdi", copy reply fields such as "v", "oc", "bb" or "rate" into it,
 * and refresh news, the friend list or BabyUI. Command 104 rebuilds the baby list from "bbd" and
 * sets babyTime on the parents' game data. DoFail handles command 103 by its reply code and makes
 * BabyUI drop its action on 104.
 */
using UnityEngine;
using System.Collections;
public class InterAction : AbstractBaseAction
{
    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        string cmd = json.GetSend<string>("cmd");

        string targetId = null;
        InterData inter = null;
        // These defaults of 1 are overwritten in every branch that reads them.
        int index = 1;
        int tIndex = 1;

        switch (cmd)
        {
            case "1":　//幼年朋友领取推荐
            case "5":
            case "3":
            case "7":
            case "9":
                // These commands go straight to MsgExecute, which reads the message itself.
                InterMng.Instance.MsgExecute(json);
                break;

            case "2":
                targetId = json.GetSend<string>("tu");
                index = json.GetSend<int>("di");
                tIndex = json.GetSend<int>("tdi");
                inter = InterMng.Instance.GetInterData(DataFactory.MyUserId, index, targetId, tIndex);
                // isMy is set only when "im" is exactly "1"; any other value clears it.
                inter.isMy = (json.GetRecd<string>("im") == "1");
                inter.Val = CommonUtils.ParseInt(json.GetRecd<string>("v"));
                // The same reply is also passed to the timed-activity manager.
                TimelimitActivityMgr.i.ParseCheckGetSweet(json, true); //购买蜜骨在送第一份礼物后参加限时活动
                break;

            case "4":		//获取关系状态
                targetId = json.GetSend<string>("tu");
                index = json.GetSend<int>("di");
                tIndex = json.GetSend<int>("tdi");
                inter = InterMng.Instance.GetInterData(DataFactory.MyUserId, index, targetId, tIndex);
                inter.Val = CommonUtils.ParseInt(json.GetRecd<string>("v"));
                inter.opt = json.GetRecd<string>("oc");
                NewsUI.FreshNewUI(5);
                CatInfo.FreshFriendList();
                //通知ui更新
                break;

            case "100":
                MsgConfirmUI.i.Alert("10124");
                break;

            case "104":
                ArrayList bbds = json.GetRecd<ArrayList>("bbd");
                // An empty "bbd" list leaves babyList and the UI unchanged.
                if (bbds.Count > 0)
                {
                    DataFactory.MyUserData.babyList = UserDataAction.ParseBabyData(bbds);
                    // Only the first baby in the rebuilt list is shown and updated.
                    BabyData babyData = (BabyData)DataFactory.MyUserData.babyList[0];
                    BabyUI.OpenUI(new object[] { 5, babyData, true });
                    if (babyData.userId == DataFactory.MyUserId)
                    {
                        DataFactory.GetData<UserData>(babyData.userId).GetGameData(babyData.dogId).babyTime = 4321;
                        if (!Global.i.IsMyRoom)
                            DataFactory.GetData<UserData>(babyData.tUserId).GetGameData(babyData.tDogId).babyTime = 4321;
                    }
                    else
                    {
                        DataFactory.GetData<UserData>(babyData.tUserId).GetGameData(babyData.tDogId).babyTime = 4321;  
                        if (!Global.i.IsMyRoom)
                            DataFactory.GetData<UserData>(babyData.userId).GetGameData(babyData.dogId).babyTime = 4321;
                    }
                }
                break;

            case "103":

                targetId = json.GetSend<string>("tu");
                index = json.GetSend<int>("di");
                tIndex = json.GetSend<int>("tdi");
                inter = InterMng.Instance.GetInterData(DataFactory.MyUserId, index, targetId, tIndex);
                inter.baby = CommonUtils.ParseInt(json.GetRecd<string>("bb"));
                // BabyUI's action flag is cleared before the alert is shown.
                BabyUI.i.IsAct = false;
                GameData babydata = null;
                // IsBoy decides whether the name and babyTime come from the userKey or the
                // tUserKey game data.
                if (inter.IsBoy)
                    babydata = DataFactory.GetData<GameData>(inter.userKey);
                else
                    babydata = DataFactory.GetData<GameData>(inter.tUserKey);

                string babyname = babydata.Name;
                babydata.babyTime = 4320;

                //通知
                MsgConfirmUI.i.Alert("10127", new string[] { babyname });
                break;
            case "106":
                targetId = json.GetSend<string>("tu");
                index = json.GetSend<int>("di");
                tIndex = json.GetSend<int>("tdi");
                inter = InterMng.Instance.GetInterData(DataFactory.MyUserId, index, targetId, tIndex);
                inter.rate = CommonUtils.ParseInt(json.GetRecd<string>("rate"));
                BabyUI.FreshRate(inter.rate);
                // The reply's "rmb" value replaces the local rmbMoney.
                DataFactory.MyUserData.rmbMoney = CommonUtils.ParseInt(json.GetRecd<string>("rmb"));
                break;
        }
    }

    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);
        string cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case "103":

                string rt = json.GetRecd<string>("rt");
                string targetId = json.GetSend<string>("tu");
                int index = json.GetSend<int>("di");
                int tIndex = json.GetSend<int>("tdi");
                // inter is looked up before the switch so that codes 3 and 6 can read and write
                // xoCnt.
                InterData inter = InterMng.Instance.GetInterData(DataFactory.MyUserId, index, targetId, tIndex);

                switch (rt)
                {
                    case "2":
                        MsgConfirmUI.i.Alert("10133");
                        break;
                    case "3":
                        string xcnt = json.GetRecd<string>("xc");
                        inter.xoCnt = CommonUtils.ParseInt(xcnt);
                        // Code 3 stores xoCnt from "xc" and shows 5 minus it; for example, "xc" of
                        // "2" shows 3.
                        MsgConfirmUI.i.Alert("10126", new string[] {(5 - inter.xoCnt).ToString()});
                        BabyUI.i.IsAct = false;
                        break;
                    case "6":
                        // Code 6 shows the stored xoCnt without reading a new value from the
                        // reply.
                        MsgConfirmUI.i.Alert("10131", new string[] {inter.xoCnt.ToString()});
                        break;
                }
                break;
            case "104":
                // A failed 104 only resets BabyUI.
                BabyUI.Unact();
                break;
        }
    }
}
