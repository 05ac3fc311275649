/*
 * Handles server replies to gift requests and branches on the "cmd" value that was sent with the
 * request. A successful send refreshes the player's money and the gift UI. Receipts and accepts
 * merge money, bag items and the leaf count from the reply into the local user data. Replies that
 * touch a relationship look up its InterData by my user id and the sent "di", "u" and "tdi", then
 * change its opt. DoFail reads the reply's "rt" code and alerts the player; on code 2 it also
 * marks the relationship as accepted and stores the returned name.
 */
using UnityEngine;
using System.Collections;

public class GiftAction : AbstractBaseAction
{
    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        // The command is taken from the request that was sent, not from the reply.
        string cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case "1":	//获取礼物信息
                GiftManager.i.ParseGiftDatas(json);
                break;
            case "4":	//信件
                SendMsgSuccess();
                break;
            // Commands 2, 10 and 11 share the same send-success handling.
            case "2":		//发
            case "10":
            case "11":
                GiftSend(json);
                break;
            case "3":	//领
                GiftRec(json);
                break;
            case "6":
                Accept(json);
                break;

            case "9":
                string userId = json.GetSend<string>("u");
                int index = json.GetSend<int>("di");
                int tIndex = json.GetSend<int>("tdi");
                InterData inter = InterMng.Instance.GetInterData(DataFactory.MyUserId, index, userId, tIndex);
                // Command 9 maps opt "2" or "3" to "1", and "5" or "6" to "4"; for example "6"
                // becomes "4". Any other opt is left unchanged.
                switch (inter.opt)
                {
                    case "2":
                    case "3":
                        inter.opt = "1";
                        break;

                    case "5":
                    case "6":
                        inter.opt = "4";
                        break;
                }
				
				MsgConfirmUI.i.Alert("10115");
				
                // The news list and friend list are refreshed so they show the changed opt.
                NewsUI.FreshNewUI(5);
                CatInfo.FreshFriendList();
                break;

        }
    }

    private void SendMsgSuccess()
    {
        //发信成功
        GiftUI.i.ShowSendMsgSuccessUI();
    }

    /// <summary>
    /// 礼物-发
    /// </summary>
    private void GiftSend(JSONObject json)
    {
        AchieveManager.ParseSomeTypeAchieve(json);
        GiftUI.i.ShowSendSuccessUI();
        // Money from the reply's "gm" and "rmb" strings overwrites the local values rather than
        // being added to them.
        DataFactory.MyUserData.gameMoney = CommonUtils.ParseInt(json.GetRecd<string>("gm"));
        DataFactory.MyUserData.rmbMoney = CommonUtils.ParseInt(json.GetRecd<string>("rmb"));

        // FreshMoney runs only while a GiftUI instance exists.
        if (GiftUI.i != null)
        {
            GiftUI.i.FreshMoney();
        }
    }

    private void Accept(JSONObject json)
    {
        // Accept first applies the same money and item updates as a plain receipt, then replaces
        // the relationship's opt with the server's "oc" value.
        GiftRec(json);
        string userId = json.GetSend<string>("u");
        int index = json.GetSend<int>("di");
        int tIndex = json.GetSend<int>("tdi");
        string opt = json.GetRecd<string>("oc");
        InterData inter = InterMng.Instance.GetInterData(DataFactory.MyUserId, index, userId, tIndex);
        inter.opt = opt;
        CatInfo.FreshFriendList();
        NewsUI.FreshNewUI(5);
    }

    private void GiftRec(JSONObject json)
    {
		
		// "md", "bd", "upda" and "i" are each optional; a key missing from the reply leaves that
		// part of the user data untouched.
		if (json.RecdHasKey ("md")) {
			Hashtable md = json.GetRecd<Hashtable>("md") as Hashtable;
			DataFactory.MyUserData.rmbMoney = CommonUtils.ParseInt(md["rmb"] as string);
			DataFactory.MyUserData.gameMoney = CommonUtils.ParseInt(md["gm"] as string);
		}
		
        //背包数据更改
        if (json.RecdHasKey("bd"))
        {
            ArrayList bdArr = json.GetRecd<ArrayList>("bd") as ArrayList;
            // Each entry in "bd" carries an item id "i", an index "idx" and a count "n".
            foreach (Hashtable bd in bdArr)
            {
                string itemID = CommonUtils.GetVal<string>(bd, "i");
				AddGiftItem(itemID, CommonUtils.GetVal<string>(bd, "idx"), CommonUtils.GetVal<int>(bd, "n"));
            }
        }
		
		if (json.RecdHasKey("upda")) {
			Hashtable upda = json.GetRecd<Hashtable>("upda") as Hashtable;
			DataFactory.MyUserData.prop.m_nLeaf = CommonUtils.GetVal<int>(upda, "cl");
		}
		
		// A single item may also arrive at the top level of the reply as "i", "idx" and "n".
		if (json.RecdHasKey("i")) {
			string itemID = json.GetRecd<string>("i");
			string idx = json.GetRecd<string>("idx");
			int num = json.GetRecd<int>("n");
			AddGiftItem(itemID, idx, num);
		}
    }
	
	/// <summary>
	/// Gets the bag item from BagMgr.AddItem and returns quietly if that yields null. The count is
	/// set only when num is non-zero, so 0 keeps whatever count BagMgr gave. Meat and sweet bone
	/// items are also placed into the scene.
	/// </summary>
	void AddGiftItem(string itemId, string idx, int num) {
		BagItem item = BagMgr.i.AddItem(itemId, idx);
		if (item == null) return;
		if (num != 0)
				item.num = num;
		BagMgr.i.UpdItem(item);
		
		if (item.sub == ItemSubType.MEAT || item.sub == ItemSubType.SWEET_BONE) {
			GameUtils.AddItemToScene(item);
		}
	}
	

    public override void DoFail(JSONObject json)
    {
        // When the reply has no "rt", nothing is shown.
        if (json.RecdHasKey("rt"))
        {
            string rt = json.GetRecd<string>("rt");
            int index = 0;
            string userId = null;
            int tIndex = 0;
            switch (rt)
            {
                case "1":
                    MsgConfirmUI.i.Alert("10095");
                    break;

                case "2":
                    index = json.GetSend<int>("di");
                    userId = json.GetSend<string>("u");
                    tIndex = json.GetSend<int>("tdi");
                    // Code 2 marks the relationship as accepted and stores the other player's
                    // Base64-decoded name before alerting with it.
                    InterMng.Instance.SetAccept(index, userId, tIndex, true);
                    string yourName = CommonUtils.Base64Decode(json.GetRecd<string>("n"));
                    InterMng.Instance.SetAcceptName(index, userId, tIndex, yourName);
                    MsgConfirmUI.i.Alert("10106", new string[] {yourName});
                    CatInfo.FreshFriendList();
                    NewsUI.FreshNewUI(5);
                    break;

                case "3":
                    userId = json.GetSend<string>("u");
                    index = json.GetSend<int>("di");
                    tIndex = json.GetSend<int>("tdi");
                    InterData inter = InterMng.Instance.GetInterData(DataFactory.MyUserId, index, userId, tIndex);
                    // Code 3 ends silently when no relationship is found.
                    if (inter == null)
                        return;
                    yourName = CommonUtils.Base64Decode(json.GetRecd<string>("n"));
                    MsgConfirmUI.i.Alert("10120", new string[] { inter.tUserName, yourName} );
                    break;
            }
        }
    }
}
