/*
 * Shows one cumulative sign-in reward cell. SetItem stores a TimelimitActivityData entry, and Init
 * fills the day condition and as many reward icons as tfItemArr holds. A click claims through
 * TimelimitActivityMgr once registerDays reaches the entry's val, guarded by the shared isSending
 * flag.
 */
using System;
using UnityEngine;

/// <summary>
/// 通用活动签到
/// </summary>
public class CommonActivityQiandaoItem : MonoBehaviour
{
    public TextMesh textCondition;    //显示条件的字，只在活动期间

    //已经领取文字描述
    public TextMesh textReceived;

    //领取的字样
    public TextMesh textReceive;    
    //一致保持可点状态
    public GameObject btnReceive;

    /// <summary>
    /// Parallel arrays: one icon, count text and container per reward slot.
    /// </summary>
    public UITexture[] ttItemArr;
    public TextMesh[] txtItemArr;
    public Transform[] tfItemArr;

    private TimelimitActivityData mData;

    /// <summary>
    /// Static, so one pending claim blocks clicks on every sign-in cell until the flag is set back
    /// to false.
    /// </summary>
    public static bool isSending = false;

    public TimelimitActivityData GetData()
    {
        return mData;
    }
    //初始化
    private void Init()
    {
        if (mData != null)
        {
            textCondition.text = string.Format(LocalLang.TOTAL_DAY_TXT, mData.val);

            for (int i = 0; i < tfItemArr.Length; i++)
            {
                // Slots past the reward count are hidden, so two rewards in three slots hide the
                // third.
                if (i < mData.itemIdList.Count)
                {
                    ttItemArr[i].mainTexture = Store.i.GetIconTt(mData.itemIdList[i]);
                    txtItemArr[i].text = "X" + mData.itemNumList[i];
                }
                else
                    tfItemArr[i].gameObject.SetActive(false);
            }

        }
        textReceived.text = LocalLang.ACTIVITY.BTN_HAVE_RECEIVE;
        textReceive.text =  LocalLang.ACTIVITY.BTN_RECEIVE;
        textReceived.gameObject.SetActive(false);
    }

    //设置数据
    public void SetItem(TimelimitActivityData data)
    {
        if (data == null)
        {
            return;
        }

        mData = data;
        Init();
    }

    //处理单元格按键事件
    public void OnClickBtn()
    {
        if(isSending)
            return;
        // Needs at least val sign-in days, so val 3 with 2 days does nothing and shows no tip. The
        // flag is set only after the send.
        if(TimelimitActivityMgr.i.registerDays<mData.val)
            return;
        TimelimitActivityMgr.i.SendRegisterAwardMsg(mData.id);
        isSending = true;
    }


    //处于活动期间的单元格按键能否点击
    public void SetReceiveBtnState(CommonActivityUI.ReceiveBtnState state)
    {
        UIButton button = btnReceive.GetComponent<UIButton>();

        // Same three states as the online cell: the two receivable states differ only in
        // UIButton.isEnabled, and HasReceived hides the button.
        switch (state)
        {
            case CommonActivityUI.ReceiveBtnState.CanReceive:
                textReceived.gameObject.SetActive(false);
                textReceive.gameObject.SetActive(true);
                btnReceive.SetActive(true);
                if (button != null)
                {
                    button.isEnabled = true;
                }
                break;
            case CommonActivityUI.ReceiveBtnState.HasReceived:
                textReceived.gameObject.SetActive(true);
                textReceive.gameObject.SetActive(false);
                btnReceive.SetActive(false);
                break;
            case CommonActivityUI.ReceiveBtnState.CannotReceive:
                textReceived.gameObject.SetActive(false);
                textReceive.gameObject.SetActive(true);
                btnReceive.SetActive(true);
                if (button != null)
                {
                    button.isEnabled = false;
                }
                break;
            default:
                break;
        }
    }    
}
