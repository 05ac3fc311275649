/*
 * Shows one recharge-reward row. SetData fills the tip, item icon and counts, then leaves the
 * button disabled. Clicking disables it again and opens a confirm dialog. Confirming sends the
 * reward request for the data's id. Cancelling re-enables the button unless that id is already in
 * the manager's award id list.
 */
using UnityEngine;

public class TimelimitActivityItem : MonoBehaviour 
{
    //text
    public TextMesh tips1;
    public UITexture itemTex;
    public TextMesh itemNum;
    public TextMesh boneNum;
    
    public GameObject btnGet;
    public TextMesh textBtnGet;

    public UISprite sprBtnGet;

    private TimelimitActivityData mData;

    public void SetData(TimelimitActivityData data)
    {
        // A null argument returns early and keeps any earlier mData and the texts it set.
        if (data == null)
        {
            return;
        }
        mData = data;

        //left
        tips1.text = string.Format(LocalLang.TIMELIMIT_ACTIVITY_RECHARGE, mData.val);
        textBtnGet.text = LocalLang.ACTIVITY.BTN_RECEIVE;

        //right
        SetItem(mData.itemId, mData.itemNum);
        SetBone(mData.boneNum);

        // The row always starts disabled, so the button stays unclickable until another caller
        // passes true.
        SetBtnState(false);
    }

    private void SetItem(string itemId, int num)
    {
        if (itemTex != null)
        {
            itemTex.mainTexture = Store.i.GetIconTt(itemId);
        }
        if (itemNum != null)
        {
            itemNum.text = "X" + num;
        }
    }

    private void SetBone(int num)
    {
        if (boneNum != null)
        {
            boneNum.text = "X" + num;
        }
    }

    public void SetBtnState(bool isVisible)
    {
        // Turning off the collider stops clicks, while the sprite swap only changes how the button
        // looks.
        BoxCollider box = btnGet.GetComponent<BoxCollider>();
        if (box != null)
        {
            box.enabled = isVisible;
        }
        sprBtnGet.spriteName = isVisible ? "5" : "6";
        // The color is reset to white only when enabling; a disabled button keeps its current
        // color.
        if (isVisible)
        {
            sprBtnGet.color = Color.white;
        }
    }

    public void OnBtnClick()
    {
        SetBtnState(false);

        TipDlg.i.AlertMsgTypeNullParam(2, "10351", OnGetRewardCallBack, OnCancelCallBack, new string[0]);
    }

    private void OnGetRewardCallBack(System.Object param)
    {
        if(mData == null)
        {
            return;
        }
        TimelimitActivityMgr.i.SendRewardMsg(mData.id);
    }
    private void OnCancelCallBack(System.Object param)
    {
        if(mData == null)
        {
            return;
        }
        // The award list holds strings, so the numeric id is converted before the lookup.
        if (TimelimitActivityMgr.i.GetAwardIdList().Contains(mData.id.ToString()))
        {
            SetBtnState(false);
        }
        else
        {
            SetBtnState(true);
        }
    }
}
