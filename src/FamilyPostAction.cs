/*
 * Handles the post-list reply. Each record becomes a FamilyPostAuthory stored in
 * FamilyPostMgr.postAuthoryDic by post id, isGetFromNet is set, and the post and member screens
 * refresh. An empty list returns early and sets nothing.
 */
using System.Collections;

public class FamilyPostAction : AbstractBaseAction
{
    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        string cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case "1"://职位列表
                ArrayList list = json.GetRecd<ArrayList>("familyPostData");
                if (list.Count == 0) return;
                FamilyPostAction.ParseList(list);

                if (FPostMgrUI.i != null && FPostMgrUI.i.isAct)
                    FPostMgrUI.i.FreshUI();
                if (FMembermgrUI.i != null && FMembermgrUI.i.isAct)
                    FMembermgrUI.i.FreshUI();
                if (FMemberLookUI.i != null && FMemberLookUI.i.isAct)
                    FMemberLookUI.i.FreshUI();

                break;
        }
    }

    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);
    }

    /// <summary>
    /// A later record with the same post id replaces an earlier one. isGetFromNet is set only after
    /// every record is parsed.
    /// </summary>
    public static void ParseList(ArrayList list)
    {
        foreach (Hashtable table in list)
        {
            FamilyPostAuthory info = FamilyPostAction.ParseTable(table);
            FamilyPostMgr.i.postAuthoryDic[info.postId] = info;
        }
        FamilyPostMgr.i.isGetFromNet = true;
    }

    public static FamilyPostAuthory ParseTable(Hashtable table)
    {
        FamilyPostAuthory info = new FamilyPostAuthory();
        info.postId = table.GetVal<int>("post");
        info.postName = table.GetVal<string>("post_name");
        info.postName = CommonUtils.Base64Decode(info.postName);
        // authory holds the raw post_limit integer without further interpretation.
        info.authory = table.GetVal<int>("post_limit");
        return info;
    }
}
