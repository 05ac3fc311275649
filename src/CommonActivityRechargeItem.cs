/*
 * Fills one recharge-reward row from a TimelimitActivityData record and shows whether it can be
 * claimed. CommonActivityUI creates each row and first calls SetRechargeItem, which stores the
 * record and fills the condition text and reward icons. It then calls InitTextures, which makes
 * every icon clickable and draggable, and finally SetReceiveBtnState. Clicking the claim button
 * sends the record id through TimelimitActivityMgr, disables the button's collider and raises the
 * shared static isSending flag. Clicking an icon looks the item up by the texture name and shows
 * its text in TipDlg.
 */
using UnityEngine;

public class CommonActivityRechargeItem : MonoBehaviour {
    public TextMesh textCondition;
    public TextMesh textSpecialNum;
    public TextMesh textReceived;
    public TextMesh textReceive;
    public GameObject btnReceive;

    /// <summary>
    /// Init indexes these slots with the same number as txtItemArr and tfItemArr, so the three
    /// arrays line up slot by slot.
    /// </summary>
    public UITexture[] utItemArr;

    public TextMesh[] txtItemArr;

    public Transform[] tfItemArr;
    /// <summary>
    /// Stays null until SetRechargeItem receives a non-null record.
    /// </summary>
    private TimelimitActivityData mData;

    /// <summary>
    /// Because it is static, one flag is shared by every recharge row; OnClickBtn sets it to true.
    /// </summary>
    public static bool isSending = false;



    public TimelimitActivityData GetData(){
        return mData;
    }






    /// <summary>
    /// Fills only the slots below itemIdList.Count and hides the rest. For example, three slots and
    /// two rewards hides slot 2.
    /// </summary>
    private void Init() {
        if (mData!=null) {
            textCondition.text = string.Format(LocalLang.TIMELIMIT_ACTIVITY_RECHARGE, mData.val);
            for (int i =0;i<tfItemArr.Length;i++) {
                if (i<mData.itemIdList.Count) {
                    // Rewards of type 2 take their texture from CommonActivityUI.texDic, keyed by
                    // item id, and the indexer throws for an id that Start did not register. Every
                    // other type uses Store.i.GetIconTt.
                    if (mData.itemTpyeList[i]!=2) {
                        utItemArr[i].mainTexture = Store.i.GetIconTt(mData.itemIdList[i]);
                    }else{
                        utItemArr[i].mainTexture=CommonActivityUI.i.texDic[mData.itemIdList[i]]; 
                    }
                    txtItemArr[i].text = "X"+mData.itemNumList[i];
                }else{
                    
                    tfItemArr[i].gameObject.SetActive(false);
                }
            }
        }
        // The labels are set even when mData is null; the received label stays hidden until
        // SetReceiveBtnState shows it.
        textReceived.text = LocalLang.ACTIVITY.BTN_HAVE_RECEIVE;
        textReceive.text = LocalLang.ACTIVITY.BTN_RECEIVE;
        textReceived.gameObject.SetActive(false);
    }
    /// <summary>
    /// A null record is ignored, so any earlier record and display are kept.
    /// </summary>
    public void SetRechargeItem(TimelimitActivityData data) {
        if (data == null) {
            return;
        }
        mData = data;
        Init();
    }

    public void OnClickBtn()
    {
        Debug.LogError("mData.id :"+mData.id);

        TimelimitActivityMgr.i.SendRewardMsg(mData.id);
        // Disabling the collider blocks further clicks; SetReceiveBtnState changes
        // UIButton.isEnabled and the button's active state, but not this collider.
        btnReceive.GetComponent<BoxCollider>().enabled = false;
        CommonActivityRechargeItem.isSending = true;
    }






    /// <summary>
    /// CanReceive and CannotReceive both show the button and the receive label and differ only in
    /// UIButton.isEnabled. HasReceived hides the button and shows the received label. None matches
    /// no case and changes nothing.
    /// </summary>
    public void SetReceiveBtnState(CommonActivityUI.ReceiveBtnState state) {
        UIButton uiBtn = btnReceive.GetComponent<UIButton>();
        switch (state) {
            case CommonActivityUI.ReceiveBtnState.CanReceive: {
                    textReceived.gameObject.SetActive(false);
                    textReceive.gameObject.SetActive(true);
                    btnReceive.SetActive(true);
                    if (uiBtn!=null) {
                        uiBtn.isEnabled = true;
                    }
                    break;
                }
            case CommonActivityUI.ReceiveBtnState.HasReceived: {
                    textReceived.gameObject.SetActive(true);
                    textReceive.gameObject.SetActive(false);
                    btnReceive.SetActive(false);
                    break;
                }
            case CommonActivityUI.ReceiveBtnState.CannotReceive: {
                    textReceived.gameObject.SetActive(false);
                    textReceive.gameObject.SetActive(true);
                    btnReceive.SetActive(true);
                    if (uiBtn!=null) {
                        uiBtn.isEnabled = false;
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Each icon gets a BoxCollider and a UIButtonMessage, so its clicks reach OnClickItemIcon on
    /// this row. It also gets a UIDragCamera so that dragging on it scrolls draggableCamera2.
    /// Existing components are reused, so calling this again adds no duplicates; CommonActivityUI
    /// must be open.
    /// </summary>
    public void InitTextures() {
        for (int i = 0; i < utItemArr.Length; i++)
        {
            BoxCollider boxCollider = utItemArr[i].gameObject.GetComponent<BoxCollider>();
            if (boxCollider == null)
            {
                utItemArr[i].gameObject.AddComponent<BoxCollider>();
            }

            UIButtonMessage uiButtonMessage = utItemArr[i].gameObject.GetComponent<UIButtonMessage>();
            if (uiButtonMessage == null)
            {
                uiButtonMessage = utItemArr[i].gameObject.AddComponent<UIButtonMessage>();
            }
            uiButtonMessage.target = this.gameObject;
            uiButtonMessage.functionName = "OnClickItemIcon";

            UIDragCamera uiDragCamera = utItemArr[i].gameObject.GetComponent<UIDragCamera>();
            if (uiDragCamera == null)
            {
                uiDragCamera = utItemArr[i].gameObject.AddComponent<UIDragCamera>();
            }
            uiDragCamera.draggableCamera = CommonActivityUI.i.draggableCamera2;
            
        }    
    }

    /// <summary>
    /// Looks the item up by the full texture name first, then by the part before the first
    /// underscore; for example, "abc_1" tries "abc_1" and then "abc". A direct match shows des, the
    /// fallback shows ext, and sId "60120001" shows no tip.
    /// </summary>
    public void OnClickItemIcon(GameObject obj) {
        UITexture uitext = obj.GetComponent<UITexture>();
        if (uitext != null)
        {
            StdItem item = ItemMgr.i[uitext.mainTexture.name];
            if (item != null)
            {
                if (item.sId == "60120001")
                {
                    return;
                }
                TipDlg.i.AlertMsg(item.name + ":" + item.des);
                // Replaces the dialog text with the same message passed through Tool.BreakLine
                // with 24.
                TipDlg.i.m_content.text = Tool.BreakLine(item.name + ":" + item.des, 24);
            }
            else
            {
                item = ItemMgr.i[uitext.mainTexture.name.Split('_')[0]];
                if (item != null)
                {
                    if (item.sId == "60120001")
                    {
                        return;
                    }
                    TipDlg.i.AlertMsg(item.name + ":" + item.ext);
                    TipDlg.i.m_content.text = Tool.BreakLine(item.name + ":" + item.ext, 24);
                }
            }
        }
    }
 
}
