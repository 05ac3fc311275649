/*
 * Handles the server's replies to family requests, choosing a branch by the "cmd" value that was
 * sent with the request. Most successful replies rebuild or patch FamilyMgr.i.self_familyInfo and
 * FamilyMgr.i.selfInfo. They also keep the family fields in DataFactory.MyUserData and the key-200
 * capacity in StorageMgr in step with the family's storage level, then refresh whichever family
 * screens are active. ParseFamilyTable turns one server record into a FamilyInfo, and
 * PareseFamilyData appends a page of records to FamilyMgr's list for the current search key
 * s_index and returns where the new page starts. DoFail maps failure codes to per-command tips,
 * then shows a general alert for a few more ret_type codes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FamilyListAction : AbstractBaseAction
{
    /// <summary>
    /// cmd and id are read with GetSend, from the parameters of the original request rather than
    /// from the reply, so the branch depends on what was asked for.
    /// </summary>
    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        string cmd = json.GetSend<string>("cmd");
        int id = json.GetSend<int>("id");
        switch (cmd)
        {
            // After parsing, the leader name is overwritten with the player's own nickname and the
            // member count is forced to 1, whatever the record held.
            case "2"://创建家族
                Hashtable table = json.GetRecd<Hashtable>("familyListData");
                FamilyMgr.i.self_familyInfo = ParseFamilyTable(table);
                FamilyMgr.i.self_familyInfo.f_leaderName = DataFactory.MyUserData.NickName;
                FamilyMgr.i.self_familyInfo.f_num = 1;

                // The player's family_id and family_post are set here so other code sees the new
                // membership at once; post 100 is also given to selfInfo below.
                DataFactory.MyUserData.family_id = FamilyMgr.i.self_familyInfo.f_id;
                DataFactory.MyUserData.family_post = 100;

                // Capacity for key 200 is looked up by the family's storage level in
                // fStorageMaxDogs. The same lookup appears in cases "1", "10" and "17"/"18", so a
                // change to how storage level maps to capacity must be made in each of them.
                StorageMgr.i.storageMaxDogs[200] = StorageMgr.i.fStorageMaxDogs[FamilyMgr.i.self_familyInfo.f_storage_lv];

                // selfInfo is built locally rather than fetched: contribution starts at 0, post at
                // 100, and level, nickname and user id come from the player's data.
                FamilyMgr.i.selfInfo = new FamilyPerson();
                FamilyMgr.i.selfInfo.f_id = FamilyMgr.i.self_familyInfo.f_id;
                FamilyMgr.i.selfInfo.f_name = FamilyMgr.i.self_familyInfo.f_name;
                FamilyMgr.i.selfInfo.t_lv = DataFactory.MyUserData.level;
                FamilyMgr.i.selfInfo.t_juanxian = 0;
                FamilyMgr.i.selfInfo.t_post = 100;
                FamilyMgr.i.selfInfo.t_name = DataFactory.MyUserData.NickName;
                FamilyMgr.i.selfInfo.t_userid = DataFactory.MyUserId;


                // The family home page is released before FamilyUI opens, so the player moves from
                // the family-search screen to the new family's screen.
                FamilyHomePageUI.i.GC();
                FamilyUI.OpenUI();

                break;
            case "1"://获取家族列表
                ArrayList list = json.GetRecd<ArrayList>("familyListData");
                // An empty page ends paging for the current search key. An empty list is also
                // created if none exists, so the home page finds an entry for s_index when it
                // refreshes.
                if (list.Count == 0)
                {
                    FamilyMgr.i.familiesEndDic[FamilyMgr.i.s_index] = true;
                    if (!FamilyMgr.i.familiesDic.ContainsKey(FamilyMgr.i.s_index))
                        FamilyMgr.i.familiesDic[FamilyMgr.i.s_index] = new List<FamilyInfo>();
                    if (HomePageUI.i != null && HomePageUI.i.isAct)
                        HomePageUI.i.FreshUI();
                }
                else
                {
                    // A nonzero id equal to the player's own family id means the request was a
                    // refresh of the player's family. list[0] then replaces self_familyInfo and
                    // the dependent screens refresh. Any other id treats the records as a list
                    // page.
                    if (id != 0 && id == DataFactory.MyUserData.family_id)
                    {
                        if (list != null && list.Count > 0)
                        {
                            FamilyMgr.i.self_familyInfo = FamilyListAction.ParseFamilyTable(list[0] as Hashtable);
                            // The capacity lookup only runs when parsing produced an object, so
                            // the key-200 capacity is left as it was otherwise.
                            if (FamilyMgr.i.self_familyInfo != null)
                                StorageMgr.i.storageMaxDogs[200] = StorageMgr.i.fStorageMaxDogs[FamilyMgr.i.self_familyInfo.f_storage_lv];
                        }

                        if (FMainPageUI.i != null && FMainPageUI.i.isAct)
                            FMainPageUI.i.FreshFamilyUI();
                        if (FJuanXianUI.i != null && FJuanXianUI.i.isAct)
                            FJuanXianUI.i.FreshUI();
                        // The device manager's message singleton is discarded and rebuilt with
                        // Init before the screen refreshes, so it reads the newly parsed family
                        // data instead of stale state.
                        if (FDeviceMgrUI.i != null && FDeviceMgrUI.i.isAct)
                        {
                            FDeviceMgrMsg.GC();
                            FDeviceMgrMsg.i.Init();
                            FDeviceMgrUI.i.FreshUI();
                        }
                    }
                    else if (list != null && list.Count > 0)
                    {
                        // start is the index of the first appended record, which lets the home
                        // page refresh from that row onward. For example, with 20 entries already
                        // loaded and 20 new ones, start is 20.
                        int start = FamilyListAction.PareseFamilyData(list);
                        if (HomePageUI.i != null && HomePageUI.i.isAct)
                            HomePageUI.i.FreshUI(start);
                    }

                }


                break;
            case "12"://获取家族名称模糊查询
                // Name-search results go into the same per-s_index list as ordinary pages. The
                // returned start index is ignored and the whole page is refreshed.
                ArrayList list2 = json.GetRecd<ArrayList>("familyListData");
                FamilyListAction.PareseFamilyData(list2);
                if (HomePageUI.i != null && HomePageUI.i.isAct)
                    HomePageUI.i.FreshUI();
                break;
            case "3"://解散家族
                // Leaving by dismissal only resets the player's family_id and family_post to 0 and
                // closes FamilyUI; FamilyMgr's family objects are not cleared here.
                DataFactory.MyUserData.family_id = 0;
                DataFactory.MyUserData.family_post = 0;
                FamilyUI.i.GC();
                NoticeUi.iNote(LocalLang.FAMILY_DISMISS_SUC);
                break;
            case "6"://修改家族宣言
                // Cases "6", "7" and "16" copy FDelcareUI.newContent, the text the user submitted,
                // into the local family. Nothing is read from the reply.
                if (FamilyMgr.i != null && FamilyMgr.i.self_familyInfo != null)
                    FamilyMgr.i.self_familyInfo.f_declare = FDelcareUI.newContent;
                FDelcareUI.ShowTiShi(LocalLang.FAMILY_DEL_MODIFY_SUC);
                break;
            case "7"://修改家族公告
                if (FamilyMgr.i != null && FamilyMgr.i.self_familyInfo != null)
                    FamilyMgr.i.self_familyInfo.f_bulletin = FDelcareUI.newContent;
                FDelcareUI.ShowTiShi(LocalLang.FAMILY_BUL_MODIFY_SUC);
                break;
            case "16"://修改家族名称
                if (FamilyMgr.i != null && FamilyMgr.i.self_familyInfo != null)
                    FamilyMgr.i.self_familyInfo.f_name = FDelcareUI.newContent;
                FDelcareUI.ShowTiShi(LocalLang.FAMILY_NAME_MODIFY_SUC);
                break;

            case "8"://捐献
                Hashtable table2 = json.GetRecd<Hashtable>("familyListData");
                // nm is the family's new total from the reply and lianm is the amount that was
                // sent. For example, sending 50 with a server total of 1250 raises t_juanxian by
                // 50, sets f_money to 1250 and lowers rmbMoney by 50.
                int nm = table2.GetVal<int>("money");
                int lianm = json.GetSend<int>("money");
                FamilyMgr.i.self_familyInfo.expire_time = table2.GetVal<string>("expire_time");
                FamilyMgr.i.selfInfo.t_juanxian += lianm;
                FamilyMgr.i.self_familyInfo.f_money = nm;
                DataFactory.MyUserData.rmbMoney -= lianm;

                if (FJuanXianUI.i.isAct)
                {
                    FJuanXianUI.i.ShowTipDlg(LocalLang.FAMILY_JUANXIAN_SUC + "," + LocalLang.FAMILY_SELF_JUANXIAN + FamilyMgr.i.selfInfo.t_juanxian);
                    FJuanXianUI.i.FreshUI();
                }
                if (FMainPageUI.i.isAct)
                    FMainPageUI.i.FreshFamilyUI();
                break;
            case "9"://升级家族
                // The level is raised locally by one, while money is taken from the reply. Cases
                // "10" and "11" follow the same pattern for the storage and shop levels.
                FamilyMgr.i.self_familyInfo.f_level++;

                Hashtable table3 = json.GetRecd<Hashtable>("familyListData");
                int nm2 = table3.GetVal<int>("money");

                FamilyMgr.i.self_familyInfo.f_money = nm2;

                if (FUpgradeUI.i.isAct)
                {
                    FUpgradeUI.i.ShowTipDlg(LocalLang.FAMILY_UPLVL_SUC);
                    FUpgradeUI.i.FreshUI();
                }
                break;
            case "10":
                // The storage level is raised before the capacity lookup, so the new level's
                // capacity is applied; swapping the two lines would apply the old one.
                FamilyMgr.i.self_familyInfo.f_storage_lv++;
                StorageMgr.i.storageMaxDogs[200] = StorageMgr.i.fStorageMaxDogs[FamilyMgr.i.self_familyInfo.f_storage_lv];

                Hashtable table4 = json.GetRecd<Hashtable>("familyListData");
                int nm3 = table4.GetVal<int>("money");

                FamilyMgr.i.self_familyInfo.f_money = nm3;

                if (FUpgradeUI.i.isAct)
                {
                    FUpgradeUI.i.ShowTipDlg(LocalLang.FAMILY_UPLVL_SUC);
                    FUpgradeUI.i.FreshUI();
                }
                break;
            case "11":
                FamilyMgr.i.self_familyInfo.f_shop_lv++;

                Hashtable table5 = json.GetRecd<Hashtable>("familyListData");
                int nm4 = table5.GetVal<int>("money");

                FamilyMgr.i.self_familyInfo.f_money = nm4;

                if (FUpgradeUI.i.isAct)
                {
                    FUpgradeUI.i.ShowTipDlg(LocalLang.FAMILY_UPLVL_SUC);
                    FUpgradeUI.i.FreshUI();
                }
                break;
            case "15"://转让族长
                // The new leader's id comes from the sent t_user_id and the name from the reply,
                // Base64-decoded. The player's own post becomes 105.
                string t_userId = json.GetSend<string>("t_user_id");
                string Name = json.GetRecd<string>("nick_name");
                FamilyMgr.i.self_familyInfo.f_leaderName = CommonUtils.Base64Decode(Name);
                FamilyMgr.i.self_familyInfo.f_leaderId = t_userId;
                FamilyMgr.i.selfInfo.t_post = 105;
                // The member roster under key 105 is only patched when it has entries: the new
                // leader's post becomes 100 and the player's becomes 105, so the two posts swap in
                // the cached list.
                if (FamilyMembersMgr.i.fmembersDic[105].Count != 0)
                {
                    if (FamilyMembersMgr.i.fmembersDic[105].ContainsKey(t_userId))
                        FamilyMembersMgr.i.fmembersDic[105][t_userId].t_post = 100;
                    if (FamilyMembersMgr.i.fmembersDic[105].ContainsKey(FamilyMgr.i.selfInfo.t_userid))
                        FamilyMembersMgr.i.fmembersDic[105][FamilyMgr.i.selfInfo.t_userid].t_post = 105;
                }


                FamilyAssignUI.i.ShowTipDlg(LocalLang.FAMILY_ZR_SUC);
                break;
            case "17"://自己家族信息
            case "18"://家族成员家族信息
                // Cases "17" and "18" reuse the table variable declared in case "2", since locals
                // in a C# switch share one scope.
                table = json.GetRecd<Hashtable>("familyListData");
                FamilyMgr.i.self_familyInfo = ParseFamilyTable(table);
                StorageMgr.i.storageMaxDogs[200] = StorageMgr.i.fStorageMaxDogs[FamilyMgr.i.self_familyInfo.f_storage_lv];

                // An optional call_back passed with the request is invoked with the whole reply
                // after self_familyInfo and capacity are updated, so the callback sees the new
                // data.
                if (json.GetSend<ParamMsgCallBack>("call_back") != null)
                {
                    json.GetSend<ParamMsgCallBack>("call_back").Invoke(json);
                }

                break;
            case "19":
                // The "bd" table is optional; when present, its "i" and "idx" values are passed to
                // BagMgr.AddItem.
                Hashtable table1 = json.GetRecd<Hashtable>("bd");
                if (table1 != null)
                {
                    string id1 = table1.GetVal<string>("i");
                    string index = table1.GetVal<string>("idx");
                    BagMgr.i.AddItem(id1, index);
                }
                break;
        }
    }


    /// <summary>
    /// Only cases "2" and "15" inspect ret_type as a string. After the switch, ret_type is read
    /// again as an int for every command, so one of the four alerts below can appear in addition to
    /// a command-specific tip.
    /// </summary>
    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);
        string cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case "2":
                // A failed creation clears self_familyInfo. ret_type "2" picks the name-exists
                // message, and any other code falls back to CONTROL_FAILED.
                FamilyMgr.i.self_familyInfo = null;
                string msg = string.Empty;

                string retType = json.GetRecd<string>("ret_type");
                switch (retType)
                {
                    case "2":
                        msg = LocalLang.FAMILY_NAME_EXITS;
                        break;
                }
                if (string.IsNullOrEmpty(msg))
                    msg = LocalLang.CONTROL_FAILED;

                CreateFamilyUI.i.ShowTipDlg(msg);
                break;
            case "6"://修改家族宣言
                FDelcareUI.ShowTiShi(LocalLang.FAMILY_DEL_MODIFY_FAILED);
                break;
            case "7"://修改家族公告
                FDelcareUI.ShowTiShi(LocalLang.FAMILY_BUL_MODIFY_FAILED);
                break;
            case "8"://捐献
                if (FJuanXianUI.i.isAct)
                    FJuanXianUI.i.ShowTipDlg(LocalLang.FAMILY_JUANXIAN_FAILED);
                break;
            case "9"://升级家族
            case "10":
            case "11":
                if (FUpgradeUI.i.isAct)
                {
                    FUpgradeUI.i.ShowTipDlg(LocalLang.FAMILY_UPLVL_FAILED);
                }
                break;
            case "15"://转让族长
                string msg3 = string.Empty;

                string retType3 = json.GetRecd<string>("ret_type");
                switch (retType3)
                {
                    // Code "4" leaves msg3 empty, so it gets the generic failure text, the same as
                    // any unlisted code.
                    case "7":
                        msg3 = LocalLang.FAMILY_NOT_HAVE_MEM;
                        break;
                    case "4":
                        break;
                }
                if (string.IsNullOrEmpty(msg3))
                    msg3 = LocalLang.CONTROL_FAILED;

                FamilyAssignUI.i.ShowTipDlg(msg3);
                break;
        }

        int rType = json.GetRecd<int>("ret_type");
        if (rType == 12)
        {
            TipDlg.i.AlertMsg(LocalLang.CANT_HARVEST_TREE_RESET);
        }
        else if (rType == 9)
        {
            TipDlg.i.AlertMsg(string.Format(LocalLang.WATER_COUNT_ONE_DAY, 3));
        }
        else if (rType == 11)
        {
            TipDlg.i.AlertMsg(LocalLang.WATER_CNT_ALL);
        }
        else if (rType == 13)
        {
            TipDlg.i.AlertMsg(LocalLang.HARVEST_ONLY_WATER_MEMBER);
        }
    }

    /// <summary>
    /// Builds a FamilyInfo field by field. The name, leader nickname, declaration and bulletin
    /// arrive Base64-encoded and are decoded. headURL is derived from the id, so id 42 gives
    /// "family_img/42.jpg".
    /// </summary>
    public static FamilyInfo ParseFamilyTable(Hashtable table)
    {
        FamilyInfo info = new FamilyInfo();
        info.f_id = table.GetVal<int>("id");

        info.headURL = "family_img/" + info.f_id + ".jpg";
        info.imgVer = table.GetVal<int>("img_ver");

        info.f_name = table.GetVal<string>("name");
        info.f_name = CommonUtils.Base64Decode(info.f_name);
        info.f_level = table.GetVal<int>("level");
        // f_fix is set only when familyFixDic has an entry for the parsed level; otherwise it
        // keeps its default.
        if (FamilyMgr.i.familyFixDic.ContainsKey(info.f_level))
            info.f_fix = FamilyMgr.i.familyFixDic[info.f_level];
        info.f_money = table.GetVal<int>("money");
        info.f_leaderId = table.GetVal<string>("user_id");
        info.f_leaderName = table.GetVal<string>("nick_name");
        info.f_leaderName = CommonUtils.Base64Decode(info.f_leaderName);
        info.f_declare = table.GetVal<string>("declaration");
        info.f_declare = CommonUtils.Base64Decode(info.f_declare);
        info.f_bulletin = table.GetVal<string>("bulletin");
        info.f_bulletin = CommonUtils.Base64Decode(info.f_bulletin);
        info.f_num = table.GetVal<int>("num");
        info.f_pangming = table.GetVal<int>("pming");
        info.f_shop_lv = table.GetVal<int>("shop_lvl");
        info.f_storage_lv = table.GetVal<int>("store_lvl");
        info.device_store = table.GetVal<string>("store_vals");
        info.device_shop = table.GetVal<string>("shop_vals");
        info.expire_time = table.GetVal<string>("expire_time");
        // people_cnt is written after num, so f_num ends up holding people_cnt.
        info.f_num = table.GetVal<int>("people_cnt");
        Hashtable jsonTable = table.GetVal<Hashtable>("family_list_data_json");
        info.shopData = jsonTable.GetVal<Hashtable>("shop_data");
        // A present "tree" key fills the watering data. A missing key, or a null tree value, gives
        // zero counts, no harvest and a ripe time of DateTime.MaxValue.
        if (jsonTable != null && jsonTable.ContainsKey("tree"))//有水
        {
            Hashtable table1 = jsonTable.GetVal<Hashtable>("tree");
            if (table1 == null)
            {
                info.waterAllCount = 0;
                info.waterCount = 0;
                info.harvest = false;
                info.treeRipeTime = System.DateTime.MaxValue;
            }
            else
            {
                info.waterAllCount = table1.GetVal<int>("all");

                string got = table1.GetVal<string>("all_time");
                info.treeRipeTime = CommonUtils.DateParse(got);
                info.waterCount = 0;
                info.todayWaterCount = 0;
                info.waterTime = System.DateTime.MinValue;
                info.harvest = false;

                // The tree table holds one sub-table per user, keyed by user ID; only the player's
                // own entry is read. Without it, the counts stay 0 and waterTime stays MinValue.
                if (table1.ContainsKey(DataFactory.MyUserData.ID))
                {
                    Hashtable table2 = table1.GetVal<Hashtable>(DataFactory.MyUserData.ID);
                    if (table2 != null)
                    {
                        info.waterCount = table2.GetVal<int>("water_cnt");
                        string str = table2.GetVal<string>("water_time");
                        info.waterTime = CommonUtils.DateParse(str);
                        // The daily count is kept only when the last watering fell on the same day
                        // as the server's current time. Otherwise it resets to 0, so a count from
                        // an earlier day does not carry over.
                        if (CommonUtils.IsSameDay(info.waterTime, BaseData.nowServerDateTime))
                        {
                            info.todayWaterCount = table2.GetVal<int>("water_today_cnt");
                        }
                        else
                        {
                            info.todayWaterCount = 0;
                        }

                        // harvest is true only when the value is exactly 1.
                        info.harvest = table2.GetVal<int>("harvest") == 1;
                    }
                }

            }

        }
        else //只是家族列表的数据
        {
            info.waterAllCount = 0;
            info.waterCount = 0;
            info.harvest = false;
            info.treeRipeTime = System.DateTime.MaxValue;
        }
        return info;
    }

    /// <summary>
    /// Parses every record, then appends them to the existing list for s_index or stores them as a
    /// new list. It returns the list's length before appending, which is 0 for the first page.
    /// </summary>
    public static int PareseFamilyData(ArrayList list)
    {
        int start = 0;
        List<FamilyInfo> inl = new List<FamilyInfo>();
        foreach (Hashtable table in list)
        {
            FamilyInfo info = FamilyListAction.ParseFamilyTable(table);

            inl.Add(info);
        }
        if (FamilyMgr.i.familiesDic.ContainsKey(FamilyMgr.i.s_index))
        {
            start = FamilyMgr.i.familiesDic[FamilyMgr.i.s_index].Count;
            FamilyMgr.i.familiesDic[FamilyMgr.i.s_index].AddRange(inl);
        }
        else
        {
            FamilyMgr.i.familiesDic[FamilyMgr.i.s_index] = inl;
        }

        // Only for the key " " does a short page end paging. For example, a page of 7 records
        // (fewer than 20) marks " " as ended; other keys end only on an empty page in case "1".
        if (FamilyMgr.i.s_index == " " && inl.Count < 20)
            FamilyMgr.i.familiesEndDic[" "] = true;

        return start;
    }
}
