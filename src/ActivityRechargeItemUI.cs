/*
 * A single reward row on the recharge tab. It shows a requirement line built from localized text
 * around the required value. It spawns one icon with an "X" count per reward item under
 * m_awardParent and sets the look of its receive button. One SetItemProp overload reads an
 * ActivityAward dictionary and records its id. The other reads a TimelimitActivityData, keeps it
 * for GetData and adds an extra item when its boneNum is positive. ActivityUI creates these rows,
 * fills them, and reads GetData back when a row's receive button is pressed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityRechargeItemUI : MonoBehaviour {

    public TextMesh m_direction;
    public GameObject m_btn_receive;
    public GameObject m_awardPrefab;
    public GameObject m_awardSmallPrefab;
    public Transform m_awardParent;

    /// <summary>
    /// Only the ActivityAward overload of SetItemProp writes this; the TimelimitActivityData
    /// overload leaves it unchanged.
    /// </summary>
    private int m_award_id;
    public int AwardID
    {
        get { return m_award_id; }
    }

    /// <summary>
    /// Only the TimelimitActivityData overload stores this, so GetData returns null until that
    /// overload has run with a non-null argument.
    /// </summary>
    private TimelimitActivityData mData;
    public TimelimitActivityData GetData()
    {
        return mData;
    }

    public void SetItemProp(ActivityAward award)
    {
        m_award_id = award.m_id;
        if (m_direction != null)
        {
            // Hex channel bytes are divided by 255f because Color takes floats in the 0..1 range.
            ActivityUI.SetTextColor(m_direction, new Color(0x57 / 255f, 0x2f / 255f, 0 / 255f));
            // The required value sits between the 【】 brackets, so a requireVal of 100 gives
            // direction 1 and 2, then "【100】", then direction 4.
            m_direction.text = LocalLang.ACTIVITY.RECHARGE_DIRECTION_1 + LocalLang.ACTIVITY.RECHARGE_DIRECTION_2 + "【" + award.m_requireVal+ "】" + LocalLang.ACTIVITY.RECHARGE_DIRECTION_4;
        }

        SetAwardItem(award.m_awardDic);
    }

    public void SetItemProp(TimelimitActivityData award)
    {
        // A null argument returns before anything changes, so earlier text, icons and stored data
        // stay as they were.
        if (award == null)
        {
            return;
        }

        mData = award;
        
        if (m_direction != null)
        {
            ActivityUI.SetTextColor(m_direction, new Color(0x57 / 255f, 0x2f / 255f, 0 / 255f));
            m_direction.text = LocalLang.ACTIVITY.RECHARGE_DIRECTION_1 + LocalLang.ACTIVITY.RECHARGE_DIRECTION_2 + "【" + award.val + "】" + LocalLang.ACTIVITY.RECHARGE_DIRECTION_4;
        }

        // New lists are filled so that the extra entry added below does not change the lists held
        // by the data object.
        List<string> allItemIds = new List<string>();
        List<int> allItemNums = new List<int>();
        allItemIds.AddRange(award.itemIdList);
        allItemNums.AddRange(award.itemNumList);

        // The extra item goes at the end of both lists together, so ids and counts stay paired by
        // index.
        if (mData.boneNum > 0)
        {
            allItemIds.Add("60100001");
            allItemNums.Add(mData.boneNum);
        }

        SetAwardItem(allItemIds, allItemNums);
    }

    /// <summary>
    /// Items are matched to counts by index. Up to 4 items use the large prefab at x = -170 + 88i,
    /// giving -170, -82, 6 and 94. Five or more use the small prefab at x = -190 + 70i, so five
    /// items sit at -190, -120, -50, 20 and 90.
    /// </summary>
    private void SetAwardItem(List<string> itemList, List<int> itemNumList)
    {
        // If the list lengths differ, it logs an error and creates no icons.
        if (itemList.Count != itemNumList.Count)
        {
            Debug.LogError("itemList.Count != itemNumList.Count");
            return;
        }

        int item_count = itemList.Count;
        if (item_count <= 4)
        {
            for (int i = 0; i < item_count; ++i)
            {
                if (m_awardPrefab != null)
                {
                    GameObject award_item = Tool.Inst(m_awardPrefab);
                    award_item.name = "award_" + i + "_" + itemList[i];
                    award_item.transform.parent = m_awardParent;
                    award_item.transform.localPosition = new Vector3(-170 + 88 * i, -20f, 0);
                    award_item.transform.localScale = Vector3.one;

                    TextMesh num = award_item.transform.FindChild("lbl_num").GetComponent<TextMesh>();
                    if (num != null)
                    {
                        ActivityUI.SetTextColor(num, Color.white);
                        num.text = "X" + itemNumList[i];
                    }

                    UITexture icon = award_item.transform.FindChild("icon").GetComponent<UITexture>();
                    if (icon != null)
                    {
                        icon.mainTexture = Store.i.GetIconTt(itemList[i]);
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < item_count; ++i)
            {
                if (m_awardSmallPrefab != null)
                {
                    GameObject award_item = Tool.Inst(m_awardSmallPrefab);
                    award_item.name = "award_" + i + "_" + itemList[i];
                    award_item.transform.parent = m_awardParent;
                    award_item.transform.localPosition = new Vector3(-190 + 70 * i, -20f, 0);
                    award_item.transform.localScale = Vector3.one;

                    TextMesh num = award_item.transform.FindChild("lbl_num").GetComponent<TextMesh>();
                    if (num != null)
                    {
                        ActivityUI.SetTextColor(num, Color.white);
                        num.text = "X" + itemNumList[i];
                    }

                    UITexture icon = award_item.transform.FindChild("icon").GetComponent<UITexture>();
                    if (icon != null)
                    {
                        icon.mainTexture = Store.i.GetIconTt(itemList[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Every entry uses the large prefab and the 88-unit spacing whatever the count, placed in the
    /// dictionary's enumeration order. index advances only when an icon is created.
    /// </summary>
    private void SetAwardItem(Dictionary<string, int> dic)
    {
        int item_count = dic.Count;
        int index = 0;
        foreach (string itemId in dic.Keys)
        {
            if (m_awardPrefab != null)
            {
                GameObject award_item = Tool.Inst(m_awardPrefab);
                award_item.name = "award_" + index + "_" + itemId;
                award_item.transform.parent = m_awardParent;
                award_item.transform.localPosition = new Vector3(-170 + 88 * index, -20f, 0);
                award_item.transform.localScale = Vector3.one;

                TextMesh num = award_item.transform.FindChild("lbl_num").GetComponent<TextMesh>();
                if (num != null)
                {
                    ActivityUI.SetTextColor(num, Color.white);
                    num.text = "X" + dic[itemId];
                }

                UITexture icon = award_item.transform.FindChild("icon").GetComponent<UITexture>();
                if (icon != null)
                {
                    icon.mainTexture = Store.i.GetIconTt(itemId);
                }

                ++index;
            }
        }
    }

    /// <summary>
    /// State 1 means received: the collider is off and the renderer's second material is used.
    /// State 2 means claimable: the collider is on and the first material is used. State 3 means
    /// not yet claimable: the collider is off and the first material is used. Any other value
    /// changes nothing. If a needed child or component is missing, it logs and returns before
    /// anything changes.
    /// </summary>
    public void SetReceiveBtnState(int state)
    {
        TextMesh text = m_btn_receive.transform.FindChild("lbl_receive").GetComponent<TextMesh>();
        if (text == null) { Debug.Log("[ActivityRechargeItemUI]  没有找到textmesh"); return; }
        UISprite bg = m_btn_receive.transform.FindChild("Background").GetComponent<UISprite>();
        if (bg == null) { Debug.Log("[ActivityRechargeItemUI]  没有找到uisprite"); return; }
        BoxCollider collider = m_btn_receive.GetComponent<BoxCollider>();
        if (collider == null) { Debug.Log("[ActivityRechargeItemUI]  没有找到boxcollider"); return; }
        switch (state)
        {
            case 1:   //已领取
                    text.text = LocalLang.ACTIVITY.BTN_HAVE_RECEIVE;
                    bg.spriteName = "button_have_receive";
                    collider.enabled = false;
                    // This needs the text's MeshRenderer to have at least two materials.
                    text.GetComponent<MeshRenderer>().material = text.GetComponent<MeshRenderer>().materials[1];
                    ActivityUI.SetTextColor(text, new Color(0x46 / 255f, 0x3 / 255f, 0x19 / 255f));
                    break;
            case 2:   //可领取
                    text.text = LocalLang.ACTIVITY.BTN_RECEIVE;
                    bg.spriteName = "button_can_receive";
                    collider.enabled = true;
                    text.GetComponent<MeshRenderer>().material = text.GetComponent<MeshRenderer>().materials[0];
                    ActivityUI.SetTextColor(text, Color.white);
                    break;
            case 3:   //不可领取
                    text.text = LocalLang.ACTIVITY.BTN_RECEIVE;
                    bg.spriteName = "button_cannot_receive";
                    collider.enabled = false;
                    text.GetComponent<MeshRenderer>().material = text.GetComponent<MeshRenderer>().materials[0];
                    ActivityUI.SetTextColor(text, Color.white);
                    break;
                
            default:break;
        }
    }
}
