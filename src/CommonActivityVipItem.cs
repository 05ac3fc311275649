/*
 * Shows one item sold for its val price, taken from a TimelimitActivityData record, and handles
 * the purchase. SetVipItem stores the record and fills the icon, price and labels. A click
 * disables the button's collider and opens a confirm dialog. OK sends the record id through
 * TimelimitActivityMgr, and cancel re-enables the UIButton. SetReceiveBtnState shows the buy
 * button, a disabled button, or the sold-out label.
 */
using UnityEngine;

public class CommonActivityVipItem : MonoBehaviour {
    public UITexture icon;
    public TextMesh needBone;
    public TextMesh textBtn;
    public TextMesh textReceived;
    public TextMesh textItemNum;

    public UIButton btn;

    private TimelimitActivityData mData;
    /// <summary>
    /// Item icons use iconPos; actPoint rewards use specialIconPos, which is 14 higher, plus a
    /// count label.
    /// </summary>
    private Vector3 iconPos = new Vector3(-3, 0, -2);
    private Vector3 specialIconPos = new Vector3(-3, 14, -2);

    public TimelimitActivityData GetData(){
        return mData;
    }



    public void Init()
    {
        if (mData!=null)
        {
            // An item id takes priority over actPoint; with neither, the icon and count keep their
            // previous values.
            if (!CommonUtils.IsEmpty(mData.itemId))
            {
                
                icon.mainTexture = Store.i.GetIconTt(mData.itemId);
                icon.transform.localPosition = iconPos;
            }
            else if(mData.actPoint>0)
            {
                icon.mainTexture = Store.i.GetIconTt("20910003");
                icon.transform.localPosition = specialIconPos;
                textItemNum.text = "X"+mData.actPoint;
            }
            needBone.text = mData.val.ToString();
            textBtn.text = LocalLang.Market.BUY;
           
        }
        textReceived.text = LocalLang.SALE_OUT;
    }


    public void SetVipItem(TimelimitActivityData data)
    {
        if (data == null)
        {
            return;
        }
        mData = data;

        Init();
    }

    public void OnClickBtn()
    {
        if (mData == null)
        {
            return;
        }
        btn.GetComponent<BoxCollider>().enabled = false;

        // The dialog title is the item name, or the actPoint count placed before the name of item
        // "20910003".
        string tiltleName = string.Empty;
        if (!CommonUtils.IsEmpty(mData.itemId))
        {
            tiltleName = ItemMgr.i[mData.itemId].name;
        }else if (mData.actPoint>0)
        {
            tiltleName =mData.actPoint+ItemMgr.i["20910003"].name;
        }
        TipDlg.i.AlertMsgTypeNullParam(2, "10320", new BtnClickCall(OnOkCallBack), new BtnClickCall(OnCancelCallBack),
            new string[] { mData.val.ToString(), tiltleName});
    }

    public void OnOkCallBack(object obj) 
    {
        TimelimitActivityMgr.i.SendVipBuyMsg(mData.id);
    }

    public void OnCancelCallBack(object obj)
    {
        // Cancel restores UIButton.isEnabled.
        btn.isEnabled = true;
    }

    /// <summary>
    /// CannotReceive keeps the button visible but disabled; HasReceived hides it and shows the
    /// sold-out text.
    /// </summary>
    public void SetReceiveBtnState(CommonActivityUI.ReceiveBtnState state) {
        UIButton uiBtn = btn.GetComponent<UIButton>();
        switch (state) {
            case CommonActivityUI.ReceiveBtnState.CanReceive: {
                    textReceived.gameObject.SetActive(false);
                    btn.isEnabled = true;
                    btn.gameObject.SetActive(true);
                    break;
                }
            case CommonActivityUI.ReceiveBtnState.CannotReceive:
                {
                    textReceived.gameObject.SetActive(false);
                    btn.isEnabled = false;
                    btn.gameObject.SetActive(true);
                    break;
                }
            case CommonActivityUI.ReceiveBtnState.HasReceived: {
                    textReceived.gameObject.SetActive(true);
                    btn.isEnabled = false;
                    btn.gameObject.SetActive(false);
                    break;
                }            
        }
    }

}
