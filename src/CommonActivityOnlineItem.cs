/*
 * Shows one online-time reward cell. SetOnlineItem stores a TimelimitActivityData entry, and Init
 * fills the condition text from its val and the two reward counts from goldNum and actPoint.
 * SetReceiveBtnState picks one of three button states, and a click sends the claim through
 * TimelimitActivityMgr.
 */
using System;
using UnityEngine;

/// <summary>
/// 通用活动在线
/// </summary>
public class CommonActivityOnlineItem : MonoBehaviour
{
    public TextMesh textCondition;    //显示条件的字，只在活动期间

    public TextMesh textBoneNum;   //领取的物品1
    public TextMesh textSpecialNum;//领取的物品2

    public TextMesh textReceived;   //已经领取文字描述

    public TextMesh textReceive;    //领取的字样

    public TextMesh textOnlineTime;//今日总共在线时间

    public GameObject btnReceive; //领取按钮

    private TimelimitActivityData mData;

    public TimelimitActivityData GetData()
    {
        return mData;
    }

    //设置在线时间
    public void SetOnlineTime(int minutes)
    {
        // A negative minute count blanks the label; zero and above show the formatted total.
        if (minutes < 0)
        {
            textOnlineTime.text = string.Empty;
        }
        else
        {
            textOnlineTime.text = String.Format(LocalLang.TODAY_TOTAL_ONLINE_TIME, minutes);
        }
    }

    //初始化
    public void Init()
    {
        if (mData != null)
        {
            textCondition.text = string.Format(LocalLang.ONLINE_GET_AWARD, mData.val);

            textBoneNum.text = "X" + mData.goldNum;
            textSpecialNum.text = "X" + mData.actPoint;
        }
        textReceived.text = LocalLang.ACTIVITY.BTN_HAVE_RECEIVE;
        textReceive.text = LocalLang.ACTIVITY.BTN_RECEIVE;
        // Init hides the received label, so after Init the cell looks unclaimed until
        // SetReceiveBtnState sets a state.
        textReceived.gameObject.SetActive(false);
    }

    //设置数据
    public void SetOnlineItem(TimelimitActivityData data)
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
        // mData must already be set by SetOnlineItem. Disabling the collider blocks repeat clicks
        // after the claim is sent, and SetReceiveBtnState does not turn it back on.
        TimelimitActivityMgr.i.SendOnlineMsg(mData.id);
        //领取消息里会临时设置成已领取状态
        btnReceive.GetComponent<BoxCollider>().enabled = false;
    }

    //处于活动期间的单元格按键能否点击
    public void SetReceiveBtnState(CommonActivityUI.ReceiveBtnState state)
    {
        UIButton button = btnReceive.GetComponent<UIButton>();

        // CanReceive and CannotReceive both show the button with the receive label and differ only
        // in UIButton.isEnabled. HasReceived hides the button and shows the received label. A
        // missing UIButton skips the enable change.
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
