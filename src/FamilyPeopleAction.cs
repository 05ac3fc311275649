/*
 * Handles replies about family members. The player's own record goes to FamilyMgr.selfInfo, the
 * member list is merged under key 105 and the application list under key 106 in
 * FamilyMembersMgr.fmembersDic, then the member screens refresh. A successful join application
 * updates the player's family fields locally.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FamilyPeopleAction : AbstractBaseAction
{
    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        string cmd = json.GetSend<string>("cmd");
        string t_userId = json.GetSend<string>("t_user_id");
        switch (cmd)
        {
            case "1"://自己的信息
                // Only a reply about the player's own user id is stored; requests about other
                // users change nothing here.
                if (!string.IsNullOrEmpty(t_userId) && t_userId == DataFactory.MyUserId)
                {
                    Hashtable table = json.GetRecd<Hashtable>("familyPeopleData");
                    FamilyMgr.i.selfInfo = FamilyPeopleAction.ParseTable(table);

                }
                break;
            case "4"://成员列表
                ArrayList list = json.GetRecd<ArrayList>("familyPeopleData");
                // A null or empty list returns before parsing, so the cached dictionaries and
                // screens keep their previous contents.
                if (list == null || list.Count == 0) return;

                FamilyPeopleAction.ParseList(105, list);

                break;
            case "7"://申请列表
                ArrayList list1 = json.GetRecd<ArrayList>("familyPeopleData");
                if (list1 == null || list1.Count == 0) return;
                FamilyPeopleAction.ParseList(106, list1);
                break;
            case "2"://申请加入
                int familyid = json.GetSend<int>("id");
                // On success the requested family id and post 106 are stored on the player right
                // away.
                DataFactory.MyUserData.family_id = familyid;
                DataFactory.MyUserData.family_post = 106;
                if (HomePageUI.i != null && HomePageUI.i.isAct)
                {
                    HomePageUI.i.ShowTiShi(LocalLang.FAMILY_APPLY_SUC);
                }
                break;
        }
    }

    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);
        string cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case "2"://申请加入
                if (HomePageUI.i != null && HomePageUI.i.isAct)
                {
                    HomePageUI.i.ShowTiShi(LocalLang.FAMILY_APPLY_FAILED);
                }
                break;
        }
    }

    /// <summary>
    /// Any type other than 106 is stored under 105. Records merge by t_userid, so a repeated id
    /// replaces the earlier entry and users missing from this reply stay cached. currentListDic is
    /// then cleared and rebuilt from the whole dictionary in its enumeration order.
    /// </summary>
    public static void ParseList(int type, ArrayList list)
    {
        foreach (Hashtable table in list)
        {
            FamilyPerson info = FamilyPeopleAction.ParseTable(table);
            if (type == 106)
            {
                FamilyMembersMgr.i.fmembersDic[106][info.t_userid] = info;
            }
            else
            {
                FamilyMembersMgr.i.fmembersDic[105][info.t_userid] = info;
            }
        }

        if (type == 106)
        {
            FamilyMembersMgr.i.currentListDic[106].Clear();
            foreach (KeyValuePair<string, FamilyPerson> item in FamilyMembersMgr.i.fmembersDic[106])
            {
                FamilyMembersMgr.i.currentListDic[106].Add(item.Value);
            }
        }
        else
        {
            FamilyMembersMgr.i.currentListDic[105].Clear();
            foreach (KeyValuePair<string, FamilyPerson> item in FamilyMembersMgr.i.fmembersDic[105])
            {
                FamilyMembersMgr.i.currentListDic[105].Add(item.Value);
            }
        }

        // Both member screens refresh whether the list was members or applications.
        if (FMembermgrUI.i != null && FMembermgrUI.i.isAct)
            FMembermgrUI.i.FreshUI();
        if (FMemberLookUI.i != null && FMemberLookUI.i.isAct)
            FMemberLookUI.i.FreshUI();
    }

    public static FamilyPerson ParseTable(Hashtable table)
    {
        FamilyPerson info = new FamilyPerson();
        info.f_id = table.GetVal<int>("id");
        info.f_name = table.GetVal<string>("name");
        info.f_name = CommonUtils.Base64Decode(info.f_name);
        info.t_juanxian = table.GetVal<int>("contribution");
        info.t_lv = table.GetVal<int>("level");
        info.t_lineState = table.GetVal<bool>("lineState");

        info.t_userid = table.GetVal<string>("user_id");
        info.t_post = table.GetVal<int>("post");
        // The nickname is read from the key "nikename" as spelled in the code, then Base64-decoded
        // like the family name.
        info.t_name = table.GetVal<string>("nikename");
        info.t_name = CommonUtils.Base64Decode(info.t_name);
        return info;
    }
}
