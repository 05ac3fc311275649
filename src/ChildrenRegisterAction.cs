/*
 * Routes sign-in activity replies by their "cmd" value: for the commands each switch lists,
 * success and failure both hand the JSON to ChildrenActivityMgr.i.ParseRegisterRefrashData, and
 * all other commands are ignored.
 */
using UnityEngine;

public class ChildrenRegisterAction : AbstractBaseAction
{
    public ChildrenRegisterAction()
    {
    }

    public override void DoSuccess(JSONObject json)
    {
        // The base handler runs before the command is parsed, on both success and failure.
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
       Debug.Log("[ChildrenRegisterAction]  没有收到六一签到活动消息");
       string text = json.GetSend<string>("cmd");
       // On failure only commands "1" and "6" are parsed; every other cmd is dropped.
       switch (text)
       {
           case "1":
               ChildrenActivityMgr.i.ParseRegisterRefrashData(json);
               break;            
           case "6":
               ChildrenActivityMgr.i.ParseRegisterRefrashData(json);
               break;           
           default:
               break;
       }
   }

  private void ParseSuccMsg(JSONObject json)
  {
      Debug.Log("[ChildrenRegisterAction]  成功收到六一签到活动消息");
      string text = json.GetSend<string>("cmd");
      // Commands "1" through "5" all take the same parse call; "6" and unknown commands do nothing
      // on success, though "6" is parsed on failure.
      switch (text)
      {
          //获取注册时间
          case "1":
              ChildrenActivityMgr.i.ParseRegisterRefrashData(json);
              break;
          //领取签到道具
          case "2":
              ChildrenActivityMgr.i.ParseRegisterRefrashData(json);
              break;

          //兑换气球
          case "3":
              ChildrenActivityMgr.i.ParseRegisterRefrashData(json);
              break;

          //兑换鲜花
          case "4":
              ChildrenActivityMgr.i.ParseRegisterRefrashData(json);
              break;

          //兑换幸运棒棒糖
          case "5":
              ChildrenActivityMgr.i.ParseRegisterRefrashData(json);
              break;
            
          //刷新注册时间
          case "6":            
              break;
        
          default:
              break;
      }
    }
}
