/*
 * Handles the server's replies to payment requests. DoSuccess clears the DarkUi busy flag and
 * branches on the "cmd" that was sent, not on a field of the reply. Some branches hand
 * server-issued order data to native payment calls through Native.i. Others drop a stored pending
 * receipt through PayFileOpt and save the file, or update VIP values. Every branch except the
 * early exits then runs a shared tail that refreshes money, VIP state and "upda" user data. DoFail
 * shows an alert for known "rs" codes, and the static Is* helpers sort bone items into pay items
 * and money conversions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PayAction : AbstractBaseAction
{

    /// <summary>
    /// These static fields keep the last order id and time, written in the cmd "4" branch of
    /// DoSuccess and shared by all instances.
    /// </summary>
    public static string nowOrderId = null;
    public static string nowOrderTime;

    /// <summary>
    /// Sends a message with m "am" and cmd "1" through GameUtils.SendMsg. The param argument is
    /// never read, and DoSuccess calls this with null for cmd "14".
    /// </summary>
    public static void PayOK(object param)
    {
        JSONObject json = new JSONObject();
        json.Add("m", "am");
        json.Add("cmd", "1");
        GameUtils.SendMsg(json);
    }

    public override void DoSuccess(JSONObject json)
    {
        // The flag is cleared before anything else, so the early returns below still leave it
        // reset.
        DarkUi.i.isAct = false;
        base.DoSuccess(json);
        string cmd = null;
        // cmd comes from the request that was sent, while r comes from the reply's "rs". If "rs"
        // is absent, r stays null and the nested switch in case "1" matches nothing.
        if (json.SendHasKey("cmd"))
        {
            cmd = json.GetSend<string>("cmd");
        }
        if (CommonUtils.IsEmpty(cmd))
        {
            // An empty or missing cmd ends handling here, which skips the money and user-data tail
            // at the end of the method.
            return;
        }
        string r = null;
        string b = null;
        if (json.RecdHasKey("rs"))
        {
            r = json.GetRecd<string>("rs");
        }
        switch (cmd)
        {
            case "4"://获取当前支付账号密钥成功
                string data = json.GetRecd<string>("ylprd");
                // The key data arrives URL-encoded and is decoded before it is logged and passed
                // to the native "pay" call.
                data = CommonUtils.URLDecode(data);
                string orderId = json.GetRecd<string>("ymoi");
                string orderTime = json.GetRecd<string>("ymot");
                nowOrderId = orderId;
                nowOrderTime = orderTime;
                Debug.Log("data = " + data);
                Debug.Log("orderId = " + orderId);
                Debug.Log("orderTime = " + orderTime);
                Native.i.CallNative("pay", data, orderId, orderTime);
                // This return skips the shared money, VIP and "upda" tail below, so cmd "4"
                // replies change no user data.
                return;
            case "yl":
                if (json.RecdHasKey("upda"))
                {
                    Hashtable updas = json.GetRecd<Hashtable>("upda");
                    DataFactory.MyUserData.vipVal = CommonUtils.GetVal<int>(updas, "vipv");
                    DataFactory.MyUserData.maxPower = CommonUtils.GetVal<int>(updas, "mp");
                }
                break;
            case "5":
                {
                    ShopItem item = json.GetSend<ShopItem>("ShopItem");

                    string orderID = json.GetRecd<string>("order_id");

                    // The server callback URL is built by appending a fixed path to UrlMgr.server.
                    // It is passed to the native purchase together with the item's amount,
                    // description and name.
                    string serverUrl = UrlMgr.server + "oppo/oppopay.php";

                    string prduce = item.std.des;
                    string name = item.std.name;
                    string amount = item.std.amount;

                    Debug.Log("orderID &&&&&&&& " + orderID);
                    Debug.Log("url &&&&&&&& " + serverUrl);
                    Debug.Log("prduce &&&&&&&& " + prduce);
                    Debug.Log("name &&&&&&&& " + name);
                    Debug.Log("amount &&&&&&&& " + amount);
                    Native.i.DoOppoBuy(amount, serverUrl, orderID, prduce, name, "1", "1");

                }
                break;
            case "1":
                // Only rs "2" does work here. It shows the purchased item's name in alert "10028"
                // and re-checks VIP. If the request carried "pay_plat", it removes the stored
                // "iPhone" record matching the sent "json_str" and saves the file.
                // UpdatePerMin(true) runs for every rs value.
                switch (r)
                {
                    case "2":
                        string itemId = json.GetRecd<string>("i");
                        StdItem stdItem = ItemMgr.i[itemId];
                        MsgConfirmUI.i.Alert("10028", stdItem.name);
                        MoneyAction.ChkVIP(json);
                        if (json.SendHasKey("pay_plat"))
                        {
                            b = json.GetSend<string>("json_str");
                            PayFileOpt.i.Remove("iPhone", b);
                            PayFileOpt.i.SaveFileOpt();
                        }
                        break;
                }
                GiftManager.i.UpdatePerMin(true);
                break;
            case "gg":
                Debug.Log("gg pay add bone success : " + json.ToString());
                // The record to drop is named by the sent "json_str". It is removed under the
                // "android" key and saved before native is told the payment succeeded with the
                // sent "pm".
                b = json.GetSend<string>("json_str");
                PayFileOpt.i.Remove("android", b);
                PayFileOpt.i.SaveGGOpt();
                Native.i.CallNative("PaySuccess", json.GetSend<string>("pm"));
                break;
            case "kr":
                // This removes the stored record under the "kr" key using the sent "json_str" and
                // then saves that store. It sends no native notification.
                b = json.GetSend<string>("json_str");
                PayFileOpt.i.Remove("kr", b);
                PayFileOpt.i.SaveKROpt();
                break;
            case "qq":
                string type = json.GetSend<string>("req_type");
                switch (type)
                {
                    case "1":
                        break;
                }
                break;
            case "11": //微信
                Debug.Log("weixin zhifu");
                // This gives the whole seconds from 1970-1-1 to the server's current time, with
                // the fraction dropped by the int cast. For example, a server time of 1970-1-2
                // 00:00:30 gives "86430".
                string t = ((int)(BaseData.nowServerDateTime - DateTime.Parse("1970-1-1")).TotalSeconds).ToString();
                Hashtable wxdata = json.GetRecd<Hashtable>("pay_data");
                if (wxdata != null)
                {
                    string prepay_id = CommonUtils.GetVal<string>(wxdata, "prepay_id");
                    string nonce_str = CommonUtils.GetVal<string>(wxdata, "nonce_str");
                    string key = CommonUtils.GetVal<string>(wxdata, "key");
                    // The key arrives Base64-encoded and is decoded before it is packed into the
                    // JSON for the native side.
                    key = CommonUtils.Base64Decode(key);
                    string sign = CommonUtils.GetVal<string>(wxdata, "sign");
                    ShopItem item = json.GetSend<ShopItem>("ShopItem");
                    JSONObject jsJson = new JSONObject();
                    jsJson.Add("nonce_str", nonce_str);
                    jsJson.Add("prepay_id", prepay_id);
                    jsJson.Add("timestamp", t);
                    jsJson.Add("key", key);
                    jsJson.Add("sign", sign);
                    jsJson.Add("user_id", DataFactory.MyUserId);
                    jsJson.Add("pay_type", 1);
                    // The assembled JSON string is stored on the ShopItem, and the whole item is
                    // then handed to Native.i.CallNative. The same pattern repeats in cases "12"
                    // and "15".
                    item.payJson = jsJson.ToString();
                    Native.i.CallNative(item);
                }

                break;
            case "12":
                Hashtable vivoData = json.GetRecd<Hashtable>("pay_data");
                // If the reply has no "pay_data" table, nothing is sent to native. The shared tail
                // still runs.
                if (vivoData != null)
                {
                    string vOrder = CommonUtils.GetVal<string>(vivoData, "vivoOrder");
                    string vSignature = CommonUtils.GetVal<string>(vivoData, "vivoSignature");
                    ShopItem item = json.GetSend<ShopItem>("ShopItem");
                    JSONObject jsJson = new JSONObject();
                    jsJson.Add("vivoOrder", vOrder);
                    jsJson.Add("vivoSignature", vSignature);
                    jsJson.Add("item_id", item.std.sId);
                    jsJson.Add("item_name", item.std.name);
                    jsJson.Add("item_des", item.std.des);
                    jsJson.Add("user_id", DataFactory.MyUserId);
                    jsJson.Add("price", item.std.prodId);
                    item.payJson = jsJson.ToString();
                    Native.i.CallNative(item);
                }
                break;
            case "13":
                Hashtable myCardData = json.GetRecd<Hashtable>("pay_data");
                if (myCardData != null)
                {
                    string sauCode = CommonUtils.GetVal<string>(myCardData, "AuthCode");
                    string sfatradeCode = CommonUtils.GetVal<string>(myCardData, "FacTradeSeq");
                    // The auth code and trade sequence from "pay_data" go straight to the Android
                    // platform's StartPay.
                    AndroidMyCardPlatform.GetInstance().StartPay(sauCode, sfatradeCode, "false");
                }
                break;
            case "15":
                Hashtable gameBBData = json.GetRecd<Hashtable>("pay_data");
                if (gameBBData != null)
                {
                    string strToken = CommonUtils.GetVal<string>(gameBBData, "token_id");
                    ShopItem item = json.GetSend<ShopItem>("ShopItem");
                    JSONObject jsJson = new JSONObject();
                    jsJson.Add("token", strToken);
                    jsJson.Add("item_id", item.std.sId);
                    jsJson.Add("item_name", item.std.name);
                    jsJson.Add("item_des", item.std.des);
                    jsJson.Add("user_id", DataFactory.MyUserId);
                    jsJson.Add("price", item.std.prodId);
                    jsJson.Add("pay_type", 6);
                    item.payJson = jsJson.ToString();
                    Native.i.CallNative(item);
                }
                break;
            case "14":
                PayOK(null);
                break;
        }
        // From here on the code runs for every non-empty cmd except "4". "rmb" is read from the
        // "md" table, while "gm" is read from the top level of the reply and parsed as an int.
        if (json.RecdHasKey("md"))
        {
            Hashtable mds = json.GetRecd<Hashtable>("md");
            DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(mds, "rmb");
            DataFactory.MyUserData.gameMoney = CommonUtils.ParseInt(json.GetRecd<string>("gm"));
        }
        MoneyAction.ChkVIP(json);
        if (json.RecdHasKey("upda"))
        {
            Hashtable updas = json.GetRecd<Hashtable>("upda");

            UserDataAction.ParseUserPropData(DataFactory.MyUserData, updas);

            // IsMonthVIP is checked after ParseUserPropData, so it reflects the values just
            // received.
            if (DataFactory.MyUserData.IsMonthVIP)
            {
                User tu = ParkMgr.i.GetNbById(DataFactory.MyUserId);
                // GetNbById can return null, and then only the copy of the expire time is skipped.
                // The "up" message and the gift refresh still run.
                if (tu != null)
                {
                    tu.monthVipExpireTime = DataFactory.MyUserData.monthVipExpireTime;
                }
                GameUtils.SendMsg("up", "1");
                GiftManager.i.UpdatePerMin(false);
            }
        }
    }

    /// <summary>
    /// This repeats the receipt removal from the rs "2" success branch. It deletes the stored
    /// "iPhone" record for the sent "json_str" only when "pay_plat" was sent.
    /// </summary>
    private void RemovePayRecode(JSONObject json)
    {
        if (json.SendHasKey("pay_plat"))
        {
            string left = json.GetSend<string>("json_str");
            PayFileOpt.i.Remove("iPhone", left);
            PayFileOpt.i.SaveFileOpt();
        }
    }

    public override void DoFail(JSONObject json)
    {
        DarkUi.i.isAct = false;
        base.DoFail(json);
        string rs = json.GetRecd<string>("rs");
        // Only rs "3" also drops the stored receipt. Codes "4", "5" and "6" show the same alert
        // and keep the record, and any other code shows nothing.
        switch (rs)
        {
            case "3":
                MsgConfirmUI.i.Alert("10029");
                RemovePayRecode(json);
                break;
            case "5":
                MsgConfirmUI.i.Alert("10029");
                break;
            case "6":
                MsgConfirmUI.i.Alert("10029");
                break;
            case "4":
                MsgConfirmUI.i.Alert("10029");
                break;
        }
    }

    public static bool IsPayItem(BaseItem item)
    {
        // This is true for bones whose masked nId differs from the constant. IsBoneToMoney tests
        // the same mask for equality, so every bone falls into exactly one of the two.
        return IsBone(item) && ((item.nId & 2147479552L) != 1612705792L);
    }

    public static bool IsBoneToMoney(BaseItem item)
    {
        return IsBone(item) && ((item.nId & 2147479552L) == 1612705792L);
    }

    public static bool IsBone(BaseItem item)
    {
        // An item counts as a bone only if its type is BONE and its sub is neither of the two
        // excluded values.
        return item.type == ItemType.BONE && item.sub != 1612709888 && item.sub != 1613758464;
    }
}
