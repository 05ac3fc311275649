/*
 * Handles replies keyed by the sent cmd. Cmd "2" passes the reply's purchase parameters to a JS
 * call, and the other cases only log or do nothing.
 */
using UnityEngine;

public class QQAction : AbstractBaseAction
{

    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        string cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case "1":
                break;
            case "2":
                Debug.Log("buygooods ok");
                // On success, the reply's "url_params" and "itemid" are passed as arguments to the
                // JS function "buyitem".
                Native.i.JSCall("buyitem", json.GetRecd<string>("url_params"), json.GetRecd<string>("itemid"));
                break;
        }
    }

    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);
        string cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case "1":
                break;
            case "2":
                Debug.Log("buygooods fail");
                break;
        }
    }
}
