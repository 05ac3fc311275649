/*
 * Keeps client-side sign-in activity state: the item IDs from a server JSON reply, collected into
 * registerList, plus a candy machine duration string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

    public class ChildrenActivityData : IDisposable
    {
        //注册信息
        public List<ItemInfo> registerList = new List<ItemInfo>();
        //要到实时拿，活动不会终止，玩家也不会下线
        //读这个表webConfig.xlsx
        #region  甜蜜机参数
        public string candyMachineMoistenTime;    //甜蜜机润滑剂持续时间，不需要实时的。
        #endregion
        public void Dispose()
        {
            // Clears only registerList; candyMachineMoistenTime keeps its value.
            registerList.Clear();
        }

        //解析注册信息
        public void SetRegisterList(JSONObject json)
        {
            // With no "list" field the method returns and registerList stays as it was.
            if (json.HasField("list"))//已经领取的签到道具ID
            {
                List<JSONObject> jsonList = json.GetField("list").list;
                for (int i = 0; i < jsonList.Count; i++)
                {
                    ItemInfo info = new ItemInfo();
                    info.id = jsonList[i].GetField("id").n;
                    // Entries are appended and the list is never cleared here, so parsing the same
                    // reply twice doubles every ID.
                    registerList.Add(info);
                }
            }
        }

        public void Test()
        {
            for (int i = 0; i < registerList.Count; i++)
            {
                Debug.Log("签到活动注册信息id="+registerList[i].id);
            }
        }
    }
