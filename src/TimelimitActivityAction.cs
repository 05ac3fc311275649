/// <summary>
/// Handles server replies for a time-limited activity. On success or failure it first runs the base
/// handler, then reads the "cmd" value of the request that was sent and acts on it. On success,
/// refresh commands go to ParseRefreshMsg, "6" goes to ParseRegisterMsg, and most other known
/// commands go to ParseRewardMsg. Both paths then clear the static isSending flags on
/// CommonActivityQiandaoItem and CommonActivityRechargeItem.
/// </summary>
public class TimelimitActivityAction : AbstractBaseAction
{
    public override void DoSuccess(JSONObject json)
    {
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
        UnityEngine.Debug.LogError("TimelimitActivityAction DoFail!");
        // The command comes from the sent request (GetSend), not from the reply body, so it says
        // what was asked for.
        string cmd = json.GetSend<string>("cmd");

        switch (cmd)
        {
            case "1":
                break;
            case "2":
                break;
        }
        // Reset on failure too, so the sign-in and recharge items can send again.
        CommonActivityQiandaoItem.isSending = false;
        CommonActivityRechargeItem.isSending = false;
    }

    private void ParseSuccMsg(JSONObject json)
    {
        string cmd = json.GetSend<string>("cmd");

        switch (cmd)
        {
            case "1":
            case "16":
                TimelimitActivityMgr.i.ParseRefreshMsg(json);
                break;

            // "2" has no body of its own and falls into the shared ParseRewardMsg branch below.
            case "2":

            case "4":
            case "3":
            case "5":
            case "7":
            case "15":
            case "17":
                TimelimitActivityMgr.i.ParseRewardMsg(json);
                break;

            case "6":
                TimelimitActivityMgr.i.ParseRegisterMsg(json);
                break;

            case "8":
                TimelimitActivityMgr.i.ParseRewardMsg(json);
                break;

            case "9":
                TimelimitActivityMgr.i.ParseRewardMsg(json);
                // Command "9" runs the reward parse first and then ParseCheckGetSweet with false
                // on the same reply.
                TimelimitActivityMgr.i.ParseCheckGetSweet(json, false);
                break;

            case "12":
            case "13":
            case "14":
                TimelimitActivityMgr.i.ParseRewardMsg(json);
                break;
        }

        // This runs after the switch for every command, including ones that match no case.
        CommonActivityQiandaoItem.isSending = false;
        CommonActivityRechargeItem.isSending = false;
    }

}
