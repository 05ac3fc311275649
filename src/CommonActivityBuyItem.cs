/*
 * Shows one purchasable reward cell for a TimelimitActivityData entry. SetItem stores the entry,
 * and Init fills the price, icon and count and picks the button state from TimelimitActivityMgr's
 * sold-out flag and recharge total. A click checks payPoint and the player's money, then a confirm
 * dialog calls BuyItem, which sends the purchase and marks the entry sold out locally.
 */
using System;
using UnityEngine;

/// <summary>
/// 通用活动兑换单元格
/// </summary>
public class CommonActivityBuyItem : MonoBehaviour
{
    //价格
    public TextMesh textMoney;

    public TextMesh textBtnBuy;

    public TextMesh textItemNum; //物品个数

    public GameObject btnBuy;

    public GameObject btnBuyGray;

    public UISprite spSeleout;

    public UITexture ttIcon;

    private TimelimitActivityData mData;

    public TimelimitActivityData GetData()
    {
        return mData;
    }

    //初始化
    public void Init()
    {
        if (mData != null)
        {
            textMoney.text = mData.val.ToString();
            ttIcon.mainTexture = Store.i.GetIconTt(mData.itemId);
            textItemNum.text = mData.itemNum.ToString();
        }
        textBtnBuy.text = LocalLang.UITxtConst.BTNBUY;

        bool isSaleOut = TimelimitActivityMgr.i.IsSaleOut(mData.id);

        GameUtils.SetActive(!isSaleOut, new GameObject[] { btnBuy, textBtnBuy.gameObject });
        GameUtils.SetActive(isSaleOut, new GameObject[] { spSeleout.gameObject });

        // Sold out takes precedence. Otherwise a recharge total below payPoint greys the button:
        // payPoint 100 with rechargeBones 80 shows btnBuyGray.
        if (!isSaleOut)
        {
            if (TimelimitActivityMgr.i.rechargeBones < mData.payPoint)
            {
                SetReceiveBtnState(CommonActivityUI.ReceiveBtnState.CannotReceive);
            }
            else
            {
                SetReceiveBtnState(CommonActivityUI.ReceiveBtnState.CanReceive);
            }
        }
        else
        {
            SetReceiveBtnState(CommonActivityUI.ReceiveBtnState.HasReceived);
        }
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
        // Two checks run in order, first the recharge total against payPoint, then totalRMBMoney
        // against the price val. Each failure shows its own tip and stops.
        if (TimelimitActivityMgr.i.rechargeBones < mData.payPoint)
        {
            string strContent = String.Format(LocalLang.NEED_PAY_POINT, mData.payPoint);
            TipDlg.i.AlertMsg(strContent);
            return;
        }
        if (DataFactory.MyUserData.totalRMBMoney < mData.val)
        {
            string str = MsgManager.GetMsgContent("10042");
            TipDlg.i.AlertMsg(str);
            return;
        }

        StdItem tempItem = ItemMgr.i[mData.itemId];
        // Dialog text "10279" gets the item name, and OK calls BuyItem.
        TipDlg.i.AlertMsg("10279", this.BuyItem, null, new string[] { tempItem.name });
    }



    public void BuyItem(object param)
    {
        //发送兑换消息
        TimelimitActivityMgr.i.SendBuyMsg(mData.id);
        //设置已兑换状态
        TimelimitActivityMgr.i.SetSaleOut(mData.id);
        //刷新界面
        bool isSaleOut = TimelimitActivityMgr.i.IsSaleOut(mData.id);
        // The sold-out flag is set locally right after sending, without waiting for a reply, so
        // the cell shows the sold-out sprite at once.
        GameUtils.SetActive(!isSaleOut, new GameObject[] { btnBuy, textBtnBuy.gameObject });
        GameUtils.SetActive(isSaleOut, new GameObject[] { spSeleout.gameObject });
    }


    //处于活动期间的单元格按键能否点击会受元宝数影响
    public void SetReceiveBtnState(CommonActivityUI.ReceiveBtnState state)
    {
        UIButton button =btnBuy.GetComponent<UIButton>();

        // CanReceive shows the live button, CannotReceive swaps in the grey one, and HasReceived
        // hides both, leaving the sold-out sprite from Init as the only marker.
        switch (state)
        {
            case CommonActivityUI.ReceiveBtnState.CanReceive:
               btnBuy.SetActive(true);
                btnBuyGray.SetActive(false);
                break;
            case CommonActivityUI.ReceiveBtnState.HasReceived:
                btnBuy.SetActive(false);
                btnBuyGray.SetActive(false);
                break;
            case CommonActivityUI.ReceiveBtnState.CannotReceive:
                btnBuy.SetActive(false);
                btnBuyGray.SetActive(true);
                break;
            default:
                break;
        }
    }
}
