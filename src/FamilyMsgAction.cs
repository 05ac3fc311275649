/*
 * Handles replies for the family log, kept per log type taken from the request's "type" parameter.
 * Older pages are appended to FMainPageMgr.dataDic[type] and newer entries are inserted at the
 * front. gmtCreateDic[type] keeps a newest-entry time, and oldGmtCreateDic[type] keeps the g_c
 * cursor returned with each older page. A successful post asks FMainPageUI to fetch the newest
 * entries.
 */
using System.Collections;
using UnityEngine;

public class FamilyMsgAction : AbstractBaseAction
{
    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        string cmd = json.GetSend<string>("cmd");
        int type = json.GetSend<int>("type");
        switch (cmd)
        {
            case "1"://获取日志
                ArrayList list = json.GetRecd<ArrayList>("familyMsgData");
                string gmt = json.GetRecd<string>("g_c");
                // The reply's g_c is stored as the paging cursor. gmtCreateDic[type] is set only
                // while it is empty, so it takes the time of the first entry parsed from the first
                // loaded page.
                FMainPageMgr.i.oldGmtCreateDic[type] = gmt;
                foreach (Hashtable table in list)
                {
                    FMsgInfo info = FamilyMsgAction.ParseTable(table);
                    FMainPageMgr.i.dataDic[type].Add(info);
                    if (string.IsNullOrEmpty(FMainPageMgr.i.gmtCreateDic[type]))
                        FMainPageMgr.i.gmtCreateDic[type] = info.time;
                }
                // Fewer than 20 entries in this page marks the log as fully loaded.
                if (list.Count < 20)
                    FMainPageMgr.i.endDic[type] = true;
                if (FMainPageUI.i.isAct && type == FMainPageMgr.i.type)
                    FMainPageUI.i.FreshPageUI(type);
                break;
            case "4"://获取最新日志
                ArrayList list1 = json.GetRecd<ArrayList>("familyMsgData");
                foreach (Hashtable table in list1)
                {
                    FMsgInfo info = FamilyMsgAction.ParseTable(table);
                    // Each entry is inserted at index 0 and overwrites the time marker. A reply
                    // [A, B] therefore makes the list start B, A, and leaves B's time as the
                    // marker.
                    FMainPageMgr.i.dataDic[type].Insert(0, info);
                    FMainPageMgr.i.gmtCreateDic[type] = info.time;
                }

                if (FMainPageUI.i.isAct && type == FMainPageMgr.i.type)
                    FMainPageUI.i.FreshPageUI(type);
                break;
            case "2"://发送日志
                if (FMainPageUI.i != null)
                {
                    // After a log is posted, the main page is asked to fetch new entries now,
                    // rather than the post being added locally.
                    FMainPageUI.i.GetNewMsgNow();
                }
                break;
        }
    }

    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);
    }

    /// <summary>
    /// Decodes the nickname and content from Base64 and derives headURL from the user id. Type 2
    /// content has the form "id|a&amp;b": the template for id from MsgManager.GetMsgContent is
    /// formatted with the &amp;-split values a and b.
    /// </summary>
    public static FMsgInfo ParseTable(Hashtable table)
    {
        FMsgInfo info = new FMsgInfo();

        info.userId = table.GetVal<string>("user_id");
        info.name = table.GetVal<string>("nick_name");
        info.name = CommonUtils.Base64Decode(info.name);

        info.time = table.GetVal<string>("g_c");

        info.content = table.GetVal<string>("content");
        info.content = CommonUtils.Base64Decode(info.content);

        info.headURL = "img/" + info.userId + ".jpg";

        // img_ver is optional; when absent, imgVer keeps its default.
        if (table.ContainsKey("img_ver"))
            info.imgVer = table.GetVal<int>("img_ver");

        info.type = table.GetVal<int>("type");
        if (info.type == 2)
        {
            string[] ss = info.content.Split('|');
            string msgId = ss[0];
            string[] ss1 = ss[1].Split('&');
            info.content = string.Format(MsgManager.GetMsgContent(msgId, new string[0]), ss1);

        }

        return info;
    }
}
