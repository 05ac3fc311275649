/// <summary>
/// Processes task replies and ignores a null response. For rm "0" it branches on the sent cmd. Cmd
/// "1" passes task data to TaskManager, calls GiftManager.OnRoom and then sends message type 5 with
/// "1" for the player's own id. Cmd "3" commits the task, and other cmds do nothing. Any other rm
/// goes to TaskFail, whose body is empty.
/// </summary>
public class TaskAction : AbstractBaseAction
{
    public TaskAction() { }

    public override void DoProcess(JSONObject respData)
    {
        if (null == respData)
            return;
        string rw = respData.GetRecd<string>("rm");
        switch (rw)
        {
            case "0":
                { 
                    TaskSuccess(respData);
                    break;
                }
            default:
                {
                    TaskFail(respData);
                    break;
                }
        }
    }

    private void TaskFail(JSONObject respData)
    {
       
    }

    private void TaskSuccess(JSONObject respData)
    {
        string cmd = respData.GetSend<string>("cmd");
        switch (cmd)
        { 
            case "1": 
                {
                    TaskManager.TaskDataRec(respData);
                    GiftManager.i.OnRoom();
                    MsgManager.Instance.SendMsg(DataFactory.MyUserId, 5, "1");
                    break;
                }
            case "2":
                {
                   
                    break;
                }
            case "3":
                {
                    TaskManager.TaskCommit(respData);//提交任务
                    break;
                }
            default:
                break;
        }
    }
}
