/*
 * Shows one exchange offer: award icons with counts, and four fixed cost slots that compare the
 * player's counts from FarmManager.i.GetFlowerNum with what the offer needs. SetExchangeItem
 * stores the offer and runs Init, which also builds the cost and award text that OnClickBtn shows
 * in its confirm dialog; OK sends the exchange through TimelimitActivityMgr. UpdateNeedItemNum
 * refreshes only the counts, CheckAndSetReceiveBtnState enables the button when stock covers every
 * type 2 cost, and InitTextures wires icon clicks to the tooltip handlers.
 */
using System;
using UnityEngine;

/// <summary>
/// 通用活动兑换单元格
/// </summary>
public class CommonActivityExchangeItem : MonoBehaviour
{
    private Color colorForbid = new Color(123f / 255f, 123f / 255f, 123f / 255f, 1f);
    private Color colorNormal = new Color(1f, 1f, 1f, 1f);

    /// <summary>
    /// itemIconArray and itemNumArray are parallel, one pair per award slot.
    /// </summary>
    public UITexture[] itemIconArray;
    public TextMesh[] itemNumArray;

    /// <summary>
    /// These three arrays are parallel, and they are indexed by position in the four-entry
    /// needItemArray, so none may hold more than four entries.
    /// </summary>
    public UITexture[] needItemIconArray;
    public TextMesh[] needItemNumArray;
    public TextMesh[] needItemUnvalidNumArray;

    //领取的物品（这里是元宝类型）
    public TextMesh textBtnExchange;

    //活动期间可领取
    public TextMesh textCanExchange;

    private TimelimitActivityData mData;

    public UIButton button;

    /// <summary>
    /// Init builds both as count plus item name joined by commas, so counts 2 and 1 give
    /// "2NameA,1NameB"; OnClickBtn passes both into its dialog.
    /// </summary>
    private string needItemDes = string.Empty;
    private string awardItemDes = string.Empty;

    public TimelimitActivityData GetData()
    {
        return mData;
    }

    //初始化
    public void Init()
    {
        if (mData != null)
        {
            for (int i = 0; i < itemIconArray.Length; i++)
            {
                // Slots past the offer's item count are hidden and blanked, so two awards in four
                // slots show only the first two. This relies on itemNumList being at least as long
                // as itemIdList.
                if (i >= mData.itemIdList.Count)
                {
                    itemIconArray[i].gameObject.SetActive(false);
                    itemNumArray[i].text = string.Empty;
                }
                else
                {
                    itemIconArray[i].gameObject.SetActive(true);
                    itemIconArray[i].mainTexture = Store.i.GetIconTt(mData.itemIdList[i]);
                    itemNumArray[i].text = "X" + mData.itemNumList[i];

                    if (i == 0)
                    {
                        // The first entry replaces the old text and later ones append, so
                        // rerunning Init rebuilds the text rather than growing it.
                        awardItemDes = mData.itemNumList[i] + ItemMgr.i[mData.itemIdList[i]].name;
                    }
                    else
                    {
                        awardItemDes = awardItemDes + "," + mData.itemNumList[i] + ItemMgr.i[mData.itemIdList[i]].name;
                    }
                }
            }

            // Fixed order of the four cost slots; slot i shows the item needItemArray[i].
            string[] needItemArray = { "4f00100b", "4f00100c", "4f00100d", "4f00100e" };

            for (int i = 0; i < needItemIconArray.Length; i++)
            {
                // Every slot first shows the player's count over 0, so slots the offer does not
                // use read "current/0". Textures come from CommonActivityUI.i.texDic, which must
                // hold all four keys.
                needItemNumArray[i].text = FarmManager.i.GetFlowerNum(needItemArray[i]) + "/" + 0;
                needItemUnvalidNumArray[i].text = string.Empty;
                needItemIconArray[i].mainTexture = CommonActivityUI.i.texDic[needItemArray[i]];
            }

            for (int i = 0; i < mData.needItemList.Count; i++)
            {
                string itemId = mData.needItemList[i];
                // A needed item missing from the flower list gives index -1 and gets no count text;
                // it still goes into the cost text.
                int index = Array.IndexOf(needItemArray, itemId);

                int needNum = mData.needItemNumList[i];
                int currNum = FarmManager.i.GetFlowerNum(itemId);

                // Short stock goes to the unvalid text mesh and blanks the normal one: need 5 with
                // 3 held shows "3/5" there. Enough stock shows the same text in the normal mesh
                // instead.
                if (index >= 0 && needNum > currNum)
                {
                    needItemUnvalidNumArray[index].text = currNum + "/" + needNum;
                    needItemNumArray[index].text = string.Empty;
                }
                else if (index >= 0)
                {
                    needItemUnvalidNumArray[index].text = string.Empty;
                    needItemNumArray[index].text = currNum + "/" + needNum;
                }

                if (i == 0)
                {
                    // Built the same way as awardItemDes; costs missing from needItemArray still
                    // appear here.
                    needItemDes = mData.needItemNumList[i] + ItemMgr.i[mData.needItemList[i]].name;
                }
                else
                {
                    needItemDes = needItemDes + "," + mData.needItemNumList[i] + ItemMgr.i[mData.needItemList[i]].name;
                }
            }
        }
    }

    /// <summary>
    /// Repeats only Init's count pass. Icons, award slots and the dialog text stay as they are, and
    /// costs outside needItemArray are skipped.
    /// </summary>
    public void UpdateNeedItemNum()
    {
        if (mData == null)
        {
            return;
        }

        string[] needItemArray = { "4f00100b", "4f00100c", "4f00100d", "4f00100e" };

        for (int i = 0; i < needItemIconArray.Length; i++)
        {
            needItemNumArray[i].text = FarmManager.i.GetFlowerNum(needItemArray[i]) + "/" + 0;
            needItemUnvalidNumArray[i].text = string.Empty;
        }

        for (int i = 0; i < mData.needItemList.Count; i++)
        {
            string itemId = mData.needItemList[i];
            int index = Array.IndexOf(needItemArray, itemId);
            if (index < 0)
            {
                continue;
            }

            int needNum = mData.needItemNumList[i];
            int currNum = FarmManager.i.GetFlowerNum(itemId);

            if (needNum > currNum)
            {
                needItemUnvalidNumArray[index].text = currNum + "/" + needNum;
                needItemNumArray[index].text = string.Empty;
            }
            else
            {
                needItemUnvalidNumArray[index].text = string.Empty;
                needItemNumArray[index].text = currNum + "/" + needNum;
            }
        }
    }

    //设置数据
    public void SetExchangeItem(TimelimitActivityData data)
    {
        if (data == null)
        {
            return;
        }

        mData = data;
        // The button label is set before Init, which does not touch it.
        textBtnExchange.text = LocalLang.CHILDREN_ACTIVITY.TAB_DUIHUAN;
        Init();
    }

    //按兑换道具的按钮
    public void OnClickBtn()
    {
        if (mData == null)
        {
            return;
        }
        // The dialog uses needItemDes and awardItemDes from the last Init, so it lists the offer
        // stored by SetExchangeItem. CanReceive is not checked here.
        TipDlg.i.AlertMsgTypeNullParam(2, "10368",
            this.OnOkCallBack, this.OnCancelCallBack, needItemDes, awardItemDes);
    }


    /// <summary>
    /// Sends only the offer id; the counts on screen are not updated here.
    /// </summary>
    public void OnOkCallBack(object obj)
    {
        //兑换消息
        TimelimitActivityMgr.i.SendItemExchangeItemMsg(mData.id);
    }

    public void OnCancelCallBack(object obj)
    {
    }


    //处于活动期间物品兑换消息
    public void CheckAndSetReceiveBtnState()
    {
        bool canReceive = CanReceive();
        if (canReceive)
        {
            SetReceiveBtnState(CommonActivityUI.ReceiveBtnState.CanReceive);
        }
        else
        {
            SetReceiveBtnState(CommonActivityUI.ReceiveBtnState.CannotReceive);
        }
    }

    public bool CanReceive()
    {
        // Starts true, so an offer with no costs can be received. Only type 2 costs are compared
        // with FarmManager.i.GetFlowerNum, type 1 costs always pass, and the first shortfall stops
        // the loop. With no offer stored the result is false.
        bool canReceive = true;
        if (mData != null)
        {
            for (int i = 0; i < mData.needItemList.Count; i++)
            {
                int needNum = mData.needItemNumList[i];
                if (mData.needItemTpyeList[i] == 2)
                {
                    if (FarmManager.i.GetFlowerNum(mData.needItemList[i]) < needNum)
                    {
                        canReceive = false;
                        break;
                    }
                }
                else if (mData.needItemTpyeList[i] == 1)
                {
                    //遗传参数暂时不考虑
                }
            }
        }
        else
        {
            canReceive = false;
        }
        return canReceive;
    }

    private void SetReceiveBtnState(CommonActivityUI.ReceiveBtnState state)
    {
        // Only the two enable states are handled; HasReceived or any other value leaves the button
        // as it was.
        switch (state)
        {
            case CommonActivityUI.ReceiveBtnState.CanReceive:
                button.isEnabled = true;
                break;
            case CommonActivityUI.ReceiveBtnState.CannotReceive:
                button.isEnabled = false;
                break;
        }
    }

    //多次使用个只能设置一个物体，所以每次都设置一遍
    public void InitTextures()
    {
        // Components are added only when missing and then reconfigured, so repeated calls do not
        // stack duplicates. UIButtonMessage sends clicks to OnClickItemIcon on this object, and
        // UIDragCamera lets a drag that starts on an icon move
        // CommonActivityUI.i.exchangeDraggableCam.
        for (int i = 0; i < itemIconArray.Length; i++)
        {
            BoxCollider boxCollider = itemIconArray[i].gameObject.GetComponent<BoxCollider>();
            if (boxCollider == null)
            {
                itemIconArray[i].gameObject.AddComponent<BoxCollider>();
            }
            UIButtonMessage uiButtonMessage = itemIconArray[i].gameObject.GetComponent<UIButtonMessage>();
            if (uiButtonMessage == null)
            {
                uiButtonMessage = itemIconArray[i].gameObject.AddComponent<UIButtonMessage>();
            }
            uiButtonMessage.target = this.gameObject;
            uiButtonMessage.functionName = "OnClickItemIcon";
            UIDragCamera uiDragCamera = itemIconArray[i].gameObject.GetComponent<UIDragCamera>();
            if (uiDragCamera == null)
            {
                uiDragCamera = itemIconArray[i].gameObject.AddComponent<UIDragCamera>();
            }
            uiDragCamera.draggableCamera = CommonActivityUI.i.exchangeDraggableCam;
        }

        // Same wiring for the cost icons, routed to OnClickNeedItemIcon.
        for (int i = 0; i < needItemIconArray.Length; i++)
        {
            BoxCollider boxCollider = needItemIconArray[i].gameObject.GetComponent<BoxCollider>();
            if (boxCollider == null)
            {
                needItemIconArray[i].gameObject.AddComponent<BoxCollider>();
            }
            UIButtonMessage uiButtonMessage = needItemIconArray[i].gameObject.GetComponent<UIButtonMessage>();
            if (uiButtonMessage == null)
            {
                uiButtonMessage = needItemIconArray[i].gameObject.AddComponent<UIButtonMessage>();
            }
            uiButtonMessage.target = this.gameObject;
            uiButtonMessage.functionName = "OnClickNeedItemIcon";
            UIDragCamera uiDragCamera = needItemIconArray[i].gameObject.GetComponent<UIDragCamera>();
            if (uiDragCamera == null)
            {
                uiDragCamera = needItemIconArray[i].gameObject.AddComponent<UIDragCamera>();
            }
            uiDragCamera.draggableCamera = CommonActivityUI.i.exchangeDraggableCam;
        }
    }

    public void OnClickItemIcon(GameObject obj)
    {
        UITexture uiTexture = obj.GetComponent<UITexture>();
        if (uiTexture != null)
        {
            // The texture name is tried as an item ID first, and the tip then shows name and des.
            StdItem stdItem = ItemMgr.i[uiTexture.mainTexture.name];
            if (stdItem != null)
            {
                if (stdItem.sId == "60120001")
                {
                    return;
                }
                TipDlg.i.AlertMsg(stdItem.name + ":" + stdItem.des);
                // The dialog content is then overwritten with the same text passed through
                // Tool.BreakLine with 24.
                TipDlg.i.m_content.text = Tool.BreakLine(stdItem.name + ":" + stdItem.des, 24);
            }
            else
            {
                // Otherwise only the part before the first '_' is used, so a texture named
                // "abc_big" looks up "abc", and the tip shows ext instead of des. Item "60120001"
                // gets no tip either way.
                stdItem = ItemMgr.i[uiTexture.mainTexture.name.Split('_')[0]];
                if (stdItem != null)
                {
                    if (stdItem.sId == "60120001")
                    {
                        return;
                    }
                    TipDlg.i.AlertMsg(stdItem.name + ":" + stdItem.ext);
                    TipDlg.i.m_content.text = Tool.BreakLine(stdItem.name + ":" + stdItem.ext, 24);
                }
            }
        }
    }

    public void OnClickNeedItemIcon(GameObject obj)
    {
        // Same lookup as OnClickItemIcon, for the cost icons.
        UITexture uiTexture = obj.GetComponent<UITexture>();
        if (uiTexture != null)
        {
            StdItem stdItem = ItemMgr.i[uiTexture.mainTexture.name];
            if (stdItem != null)
            {
                if (stdItem.sId == "60120001")
                {
                    return;
                }
                TipDlg.i.AlertMsg(stdItem.name + ":" + stdItem.des);
                TipDlg.i.m_content.text = Tool.BreakLine(stdItem.name + ":" + stdItem.des, 24);
            }
            else
            {
                stdItem = ItemMgr.i[uiTexture.mainTexture.name.Split('_')[0]];
                if (stdItem != null)
                {
                    if (stdItem.sId == "60120001")
                    {
                        return;
                    }
                    TipDlg.i.AlertMsg(stdItem.name + ":" + stdItem.ext);
                    TipDlg.i.m_content.text = Tool.BreakLine(stdItem.name + ":" + stdItem.ext, 24);
                }
            }
        }
    }
}
