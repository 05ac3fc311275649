/// <summary>
/// Routes settlement replies to MoneyManager: rm "0" goes to RetSuccess, and any other value, null
/// included, goes to RetFail.
/// </summary>
public class SettleAction : AbstractBaseAction
{
    public SettleAction () {}

    public override void DoProcess(JSONObject respData)
    {
        string rm = respData.GetRecd<string>("rm");
        switch (rm)
        {
            case "0":
                MoneyManager.Instance.RetSuccess(respData);
                break;
            default:
                MoneyManager.Instance.RetFail(respData);
                break;
        }
    }
}
