/// <summary>
/// Routes mini-game replies by the sent "game_type". Type 3 goes to FresbeeMgr on both success and
/// failure, type 4 goes to BigStomachDog on success only, and any other type is ignored.
/// </summary>
public class LittleGameAction : AbstractBaseAction
{
    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        string game_type = json.GetSend<string>("game_type");
        switch (game_type)
        {
            case "3":
                FresbeeMgr.i.DealGameMsg(json);
                break;
            case "4":
                BigStomachDog.i.DealGameMsg(json);
                break;
            default:
                break;
        }
        return;
    }

    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);
        string game_type = json.GetSend<string>("game_type");
        switch (game_type)
        {
            case "3":
                FresbeeMgr.i.DealGameMsg(json);
                break;
            case "4":
                break;
            default:
                break;
        }
        return;
    }
}
