/*
 * Keeps one user's achievement progress values keyed by a type string, and turns incoming award
 * messages into award tips. Values are written by UpdateValWhenReceiveData. AddValAndSendMsg reads
 * the local user's current value and sends the new total to the server through AchieveManager,
 * without writing it locally. AlertMsgAward appends each award to ListMsgAchieve, and the OkFunc
 * callbacks it attaches (PublishFeeds_back, UnlockAchieve_back) each consume the entry at index 0,
 * so queued awards are handled in arrival order.
 */
using System.Collections.Generic;
using UnityEngine;


public class AchieveData : BaseData
{

    private bool inited = false;

    private string userId;

    private Dictionary<string, int> achieveDict = new Dictionary<string, int>();

	private List<MsgAchieveParam> ListMsgAchieve = new List<MsgAchieveParam>();
    /// <summary>
    /// A type that was never received reads as 0, so adding steps starts from zero.
    /// </summary>
    public int GetTargetVal(string type)
    {
        if (achieveDict.ContainsKey(type))
        {
            return achieveDict[type];
        }
        return 0;
    }

    /// <summary>
    /// Overwrites any existing value, so a repeated type replaces the old value rather than adding
    /// to it.
    /// </summary>
    public void UpdateValWhenReceiveData(string type, int val)
    {
        achieveDict[type] = val;
    }

    /// <summary>
    /// 添加成就值并向服务器发送更新消息
    /// </summary>
    public static void AddValAndSendMsg(string type, int addStep)
    {
        // Always works on DataFactory.MyUserId's data. For example, a stored 3 plus addStep 2
        // sends 5; the dictionary is not changed here.
        AchieveData achieveData = DataFactory.GetData<AchieveData>(DataFactory.MyUserId);
        int preVal = achieveData.GetTargetVal(type);

        AchieveManager.SendUpdMsg(type, preVal + addStep);
    }

    /// <summary>
    /// Sends the new value only when ChkAchieveLvlUp reports a level-up; otherwise the value is
    /// stored locally and nothing is sent.
    /// </summary>
    private void CheckLvUpAndSendUpMsg(string id, int preVal, int val)
    {
        if (AchieveManager.ChkAchieveLvlUp(id, preVal, val))
        {
            AchieveManager.SendUpdMsg(id, val);
        }
        else
        {
            achieveDict[id] = val;
        }
    }

    public bool Inited
    {
        get { return inited; }
        set { inited = value; }
    }

    public string UserId
    {
        get { return userId; }
        set { userId = value; }
    }


    public void AlertMsgAward(MsgAward msgAward)
    {
        // Awards are ignored before initialization, for another user's data, and for null or empty
        // messages.
        if (!Inited || this.UserId != DataFactory.MyUserId || msgAward == null || msgAward.IsEmpty())
        {
            return;
        }
        var aItem = msgAward.achieveItem;
        string propid = aItem.propId;
        int level = aItem.lvl;
		MsgAchieveParam achieveParam = new MsgAchieveParam ();
		achieveParam.ai = aItem;
   		// The id joins propId and level with an underscore, e.g. propId "12" at level 3 gives
   		// "12_3".
   		achieveParam.id = propid + "_" + level;

		// The award is queued before the tip is shown, so the OK callback finds it at index 0.
		ListMsgAchieve.Add (achieveParam);

        if (SwithPlat.IsShare())
        {
            if (Native.i.myPlat == MyPlat.WEB_SINA)
            {
                ((SinaPlatform)IPlatform.IPlat).SetAchievements(int.Parse(propid), level);
            }
			msgAward.OkFunc = PublishFeeds_back;
            AwardTip.i.AlertShare(true, msgAward);
        }
        else if (SwithPlat.IsOPPO())
        {
			msgAward.OkFunc = UnlockAchieve_back;
			AwardTip.i.AlertShare(true, msgAward);
        }
        else
        {
            // Other platforms show the tip with the share flag off and attach no OkFunc.
            AwardTip.i.AlertShare(false, msgAward);
        }
    }
	//oppo平台特殊处理
	private void UnlockAchieve_back(object param){
		// Reports the oldest queued award to the OPPO platform and dequeues it. With an empty
		// queue it does nothing, and int.Parse throws if propId is not numeric.
		if (ListMsgAchieve.Count != 0) {
			MsgAchieveParam achieveParam = ListMsgAchieve [0];
			((AndroidOppoPlatform)IPlatform.IPlat).SetAchievements (int.Parse(achieveParam.ai.propId), achieveParam.ai.lvl);
			ListMsgAchieve.Remove (achieveParam);
		}
	}
	private void PublishFeeds_back(object param){
		// Publishes a "get_achievement" feed with the award's name and its "propId_level" id, then
		// dequeues it. With an empty queue it does nothing.
		if (ListMsgAchieve.Count != 0) {
			MsgAchieveParam achieveParam = ListMsgAchieve [0];
			string[] messages;
			messages = new string[2];
			messages [0] = achieveParam.ai.Name;
			messages [1] = achieveParam.id;
			//get_achievement 获取新成就

			IPlatform.IPlat.PublishFeed ("get_achievement", messages);
			ListMsgAchieve.Remove (achieveParam);
		}
	}

}

/// <summary>
/// Pairs an award item with the "propId_level" id built in AlertMsgAward.
/// </summary>
class MsgAchieveParam
{
	public AchieveItem ai;
	public string id;
}
