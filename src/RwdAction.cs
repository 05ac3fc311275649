/*
 * Processes reward replies for cmd "1". It looks up the reward definition by the reply's "r_i" and
 * applies the result by reward type: money for types 1 and 2, experience and level for type 3, and
 * a bag item for type 4. It then refreshes the reward UI if it is open.
 */
using System.Collections;

public class RwdAction : AbstractBaseAction
{
    public RwdAction() {}

    public override void DoProcess(JSONObject jo)
    {
        base.DoProcess(jo);
        string cmd = jo.GetSend<string>("cmd");
        switch (cmd)
        {
            case "1":
                int r_i = CommonUtils.ParseInt(jo.GetRecd<string>("r_i"));
                RwdXMLData xml = RwdMng.GetData(r_i);
                // An unknown reward id skips the user-data update, but the open reward UI is still
                // refreshed.
                if (xml != null)
                {
                    switch (xml.type)
                    {
                        case 1:
                        case 2:
                        {
                            Hashtable mds = jo.GetRecd<Hashtable>("md");
                            // For types 1 and 2, both balances come from the reply's "md" table
                            // and are parsed from strings.
                            DataFactory.MyUserData.rmbMoney = CommonUtils.ParseInt((string)mds["rmb"]);
                            DataFactory.MyUserData.gameMoney = CommonUtils.ParseInt((string)mds["gm"]);
                            break;
                        }
                        case 3:
                        {
                            DataFactory.MyUserData.exp = CommonUtils.ParseInt(jo.GetRecd<string>("exp"));
                            int lv = CommonUtils.ParseInt(jo.GetRecd<string>("lvl"));
                            // LevelUp runs only when the received level differs from the stored
                            // one. The experience value is written either way.
                            if (lv != DataFactory.MyUserData.level)
                            {
                                ExpAction.LevelUp(lv, 0);
                            }
                            break;
                        }
                        case 4:
                        {
                            string item_id = jo.GetRecd<string>("i");
                            string idx = jo.GetRecd<string>("idx");
                            BagMgr.i.AddItem(item_id, idx);
                            break;
                        }
                    }
                }

                if (RwdUI.IsOpen)
                {
                    RwdUI.i.FreshItem(jo);
                }
                break;
        }
    }

}
