/// <summary>
/// Handles replies that carry an "rm" result, and acts only when it is "0". It then branches on the
/// sent cmd: "2" initializes data through ShitManager.InitShitData, "4" updates it through UpdData,
/// and "5" hands the reply to AchieveManager.ParseSomeTypeAchieve. Cmds "1" and "3", other cmds and
/// non-zero results do nothing.
/// </summary>
public class ShitAction : AbstractBaseAction
{

    public ShitAction() {} 

    public override void DoProcess(JSONObject respData)
    {
        string rw = respData.GetRecd<string>("rm");
        switch (rw)
        {
            case "0":
                {
                    Success(respData);
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    private void Success(JSONObject respData)
    {
        string c = respData.GetSend<string>("cmd");
        switch (c)
        {
            case "1":
                {
                    break;
                }
            case "2":
                {
                    ShitManager.InitShitData( respData );
                    break;
                }
            case "3":
                {
                    break;
                }
            case "5":
                {
                    AchieveManager.ParseSomeTypeAchieve(respData);
                    break;
                }
            case "4":
                {
                    ShitManager.UpdData( respData );
                    break;
                }
        }
    }
	
}
