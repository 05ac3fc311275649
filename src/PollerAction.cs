/*
 * Handles poll replies. It forwards the online seconds to TimelimitActivityMgr and uses the
 * server's "cd" date to detect a day change.
 */
using System;
using UnityEngine;

public class PollerAction:AbstractBaseAction
{
    public PollerAction() {}

    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        //在线时长
        if (json.RecdHasKey("online_time"))
        {
            int onlineSec = json.GetRecd<int>("online_time");

            TimelimitActivityMgr.i.UpdateOnlineTime(onlineSec);

        }

        //cd 时间
        if(json.RecdHasKey("cd"))
        {
            string cd_time = json.GetRecd<string>("cd");
            DateTime serverDate = CommonUtils.DateParse(cd_time);
            // Only the day of the month is compared. When it differs, LoginTime is updated before
            // Global.i.ChgDay is called.
            if(serverDate.Day != DataFactory.MyUserData.LoginTime.Day)
            {
                DataFactory.MyUserData.LoginTime = serverDate;
                Global.i.ChgDay();
            }
        }
    }

}
