/*
 * Network action for the park: on success it hands the reply to BeautyParkMgr.i.DoProcess, and on
 * failure it logs an error and reads the "cmd" value from the sent data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BeautyParkAction : AbstractBaseAction
{
    static Dictionary<string, int> nh;

    public BeautyParkAction()
    {
    }

    public override void DoSuccess(JSONObject json)
    {
        // Base handling runs before the manager sees the reply.
        base.DoSuccess(json);
        ParseSuccMsg(json);
    }

    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);
        ParseFailMsg(json);
    }

    private void ParseFailMsg(JSONObject json)
    {
        Debug.LogError("BeautyParkAction DoFail!");
        //处理服务器返回值msg
        String cmd = json.GetSend<String>("cmd");
        switch (cmd)
        {
            case "4":
                break;
        }
    }

    private void ParseSuccMsg(JSONObject json)
    {
        BeautyParkMgr.i.DoProcess(json);
    }
}
