/*
 * The activity screen, with three tabs: daily sign-in rows (activity data type 5, row slot 0),
 * recharge reward rows (type 1, slot 1) and an information page. The isOnRegister, isOnRecharge
 * and isOnGod flags record the open tab. They decide what the shared m_btn_register does, which
 * row component a receive click uses and which Refrash* updates apply. Each tab's rows are made
 * once, when its parent is empty, and then refilled from TimelimitActivityMgr each time the tab
 * opens. A row is received if its id is in the award list, claimable if progress reaches its val,
 * and locked otherwise. Start sets up text, opens the information page and asks the manager for a
 * refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class ActivityUI : MonoBehaviour
{
    /// <summary>
    /// Awake sets this and CloseUI clears it.
    /// </summary>
    private static ActivityUI _i;
    public static ActivityUI i { get { return _i; } }

    public TextMesh m_acticity_tip;
    public TextMesh m_tab_reg;
    public TextMesh m_tab_rch;
    public TextMesh m_lbl_register;
    public GameObject[] m_top_notice;
    public GameObject m_panel_help;
    public TextMesh m_lbl_act_direction;        //活动说明
    public TextMesh m_lbl_act_direction1;        //活动说明内容1 显示前8个字
    public TextMesh m_lbl_act_direction2;        //活动说明内容2 显示剩余字
    public TextMesh m_lbl_time;                 //活动时间
    public TextMesh m_lbl_act_time;             //时间内容

    /// <summary>
    /// Both arrays are indexed by tab type minus one: 0 for sign-in rows, 1 for recharge rows.
    /// </summary>
    public GameObject[] m_activityItemPrefab;
    public Transform[] m_item_parent;

    public UIDraggableCamera _draggableCam;
    public GameObject m_btn_reg;
    public GameObject m_btn_rch;
    public GameObject m_btn_close;
    public GameObject m_btn_register;
    public GameObject m_btn_help;
    public GameObject m_btn_closehelp;
    public UISprite m_tab_register;
    public UISprite m_tab_recharge;
    public GameObject m_btn_god;
    public UISprite m_tab_god;
    public TextMesh m_lbl_god;
    public GameObject objGod;
    public TextMesh txt_god_tips;
    public TextMesh txt_god_time;
    public TextMesh txt_god_content;

    public GameObject objRegister;
    public GameObject objRecharge;

    public TextMesh txtRegisterDays;
    public TextMesh txtRechargeBones;

    public UISprite sprTextAnchor;

    private string tipsRechargeBones;

    private bool isOnRegister;
    private bool isOnRecharge;
    private bool isOnGod;
    private bool hasSendRegisterMsg;
    private bool hasSendRechargeMsg;

    void Awake()
    {
        _i = this;
    }

    void Start()
    {
        // With no Global instance, it runs PreParseXml instead of attaching this screen under
        // Global's transform.
        if (Global.i == null)
        {
            LoadMgr.i.PreParseXml();
        }
        else
        {
            transform.parent = Global.i.transform;
        } 

        // isOnGod is still false here, so RefreshGodPanel does not return early and the screen
        // opens on the information page.
        InitText();
        RefreshGodPanel();
        TimelimitActivityMgr.i.SendRefreshMsg();
    }

    private void InitText()
    {
        SetTextColor(m_tab_reg, new Color(0x49 / 255f, 0x24 / 255f, 0 / 255f));
        m_tab_reg.text = LocalLang.ACTIVITY.BTN_REGISTER;
        SetTextColor(m_tab_rch, new Color(0x49 / 255f, 0x24 / 255f, 0 / 255f));
        m_tab_rch.text = LocalLang.ACTIVITY.BTN_RECHARGE;
        SetTextColor(m_lbl_god, new Color(0x49 / 255f, 0x24 / 255f, 0 / 255f));
        m_lbl_god.text = LocalLang.FIRST_PAGE;

        if (txtRegisterDays != null)
        {
            SetTextColor(txtRegisterDays, new Color(1, 1, 1));
            txtRegisterDays.text = LocalLang.ACTIVITY.REGISTER_DIRECTION_1 + "【0】" + LocalLang.ACTIVITY.REGISTER_DIRECTION_2;
        }

        tipsRechargeBones = LocalLang.ACTIVITY.RECHARGE_DIRECTION_1 + LocalLang.ACTIVITY.RECHARGE_DIRECTION_2 + LocalLang.ACTIVITY.RECHARGE_DIRECTION_3;
        // The {0} placeholder is filled by string.Format, so a bone count of 250 produces
        // "…【250】…".
        tipsRechargeBones = LocalLang.ACTIVITY.RECHARGE_DIRECTION_1 + LocalLang.ACTIVITY.RECHARGE_DIRECTION_2 + "【{0}】" + LocalLang.ACTIVITY.RECHARGE_DIRECTION_3;
        if (txtRechargeBones != null)
        {
            SetTextColor(txtRechargeBones, new Color(1, 1, 1));
            txtRechargeBones.text = string.Format(tipsRechargeBones, 0);
        }

        SetTextColor(m_lbl_register, new Color(246 / 255f, 1, 0x91 / 255f));
        m_acticity_tip.text = LocalLang.ACTIVITY.ACTIVITY_ISNOT_OPEN;

        txt_god_tips.text = LocalLang.ACTIVITY_TOP_TIPS;
        txt_god_time.text = LocalLang.ACTIVITY.ACTIVITY_PERIOD + CommonUtils.DateParse(BaseData.actLimitStartTime).ToString("yyyy-MM-dd") + "~" + CommonUtils.DateParse(BaseData.actLimitEndTime).ToString("yyyy-MM-dd");
        txt_god_content.text = LocalLang.ACTIVITY_CONTENT;
        // Colliders added to the text objects give the block's three heights. Their sum is rounded
        // up and 50 is added to set the background sprite's y scale. For example, 40.2 + 20 + 60.5
        // = 120.7 rounds up to 121, giving a scale of 171.
        BoxCollider tips_collider = txt_god_tips.gameObject.AddComponent<BoxCollider>();
        BoxCollider time_collider = txt_god_time.gameObject.AddComponent<BoxCollider>();
        BoxCollider content_collider = txt_god_content.gameObject.AddComponent<BoxCollider>();
        int hg = Mathf.CeilToInt(tips_collider.size.y + time_collider.size.y + content_collider.size.y);
        Vector3 theScale = sprTextAnchor.gameObject.transform.localScale;
        theScale.y = hg + 50;
        sprTextAnchor.gameObject.transform.localScale = theScale;
    }

    /// <summary>
    /// Only the first material's colour changes. label must not be null, because its transform is
    /// read at once.
    /// </summary>
    public static void SetTextColor(TextMesh label,Color col) //文字颜色
    {
        MeshRenderer renderer = label.transform.GetComponent<MeshRenderer>();
        if(renderer != null)
        {
            renderer.materials[0].color = col; 
        }
        else
        {
            Debug.Log("没有找到textmesh 的material 。");
        }
    }

    public static void OpenUI()
    {
        Native.i.LoadLv("Activity");
    }

    public void CloseUI()
    {
        _i = null;
        Tool.Destroy(gameObject);
    }

    /// <summary>
    /// id is the tab type, 1 or 2, and selects the prefab and the parent at id - 1. Rows stack
    /// downward at y = 50 - 150i, giving 50, -100 and -250. Each row's Btn_receive UIButtonMessage
    /// is aimed at this GameObject, so row button messages come to this screen.
    /// </summary>
    public void CreatItem(int id, int itemNum)
    {
        if (m_activityItemPrefab[id - 1] != null)
        {
            for (int i = 0; i < itemNum; ++i)
            {
                GameObject item = Tool.Inst(m_activityItemPrefab[id - 1]);
                if (item != null)
                {
                    item.name = "item_" + i;
                    item.transform.parent = m_item_parent[id - 1];
                    item.transform.localPosition = new Vector3(0, 50 - i * 150f, 0);
                    item.transform.localScale = Vector3.one;

                    UIDragCamera dragCam = item.GetComponent<UIDragCamera>();
                    if (dragCam != null)
                    {
                        dragCam.draggableCamera = _draggableCam;
                    }

                    Transform btn_tra = item.transform.FindChild("Btn_receive");
                    UIButtonMessage btnMessage = btn_tra.GetComponent<UIButtonMessage>();
                    if (btnMessage != null)
                    {
                        btnMessage.target = gameObject;
                    }
                }
            }
        }
    }

    //type 1充值有礼； 5每日签到
    public void RefreshRegisterPanel()
    {
        Tool.SetObjActive(m_acticity_tip.gameObject, false);
        int type = 1 ;
        isOnRegister = true;
        isOnRecharge = false;
        isOnGod = false;
        // Sign-in rows read activity type 5 but live in slot type 1, following the type comment
        // above this method.
        List<TimelimitActivityData> tempList = TimelimitActivityMgr.i.GetActivityDataListByType(5);
        // Rows are created only while the parent is empty, so the row count is fixed on first
        // visit. Later lists fill only as many entries as there are rows.
        if (m_item_parent[type-1].transform.childCount == 0)
        {
            CreatItem(type, tempList.Count);
            SetRegisterProp(tempList);
        }
        else
        {
            SetRegisterProp(tempList );
        }

        m_tab_register.spriteName = "tab_on";
        m_tab_register.transform.localScale = new Vector3(146f, 64f, 1);
        m_tab_recharge.spriteName = "tab";
        m_tab_recharge.transform.localScale = new Vector3(129f, 46f, 1);
        m_tab_god.spriteName = "tab";
        m_tab_god.transform.localScale = new Vector3(129f, 46f, 1);
        _draggableCam.rootForBounds = m_item_parent[type-1];
        
        HideUnnecessaryObjects(type);

        Tool.SetObjActive(m_btn_register, true);
        Tool.SetObjActive(objGod, false);

        RefrashRegisterNum(TimelimitActivityMgr.i.registerDays);
        DateTime lastTime = TimelimitActivityMgr.i.lastRegisterTime;
        DateTime serverTime = BaseData.nowServerDateTime;
        bool canRegister = false;
        // Sign-in is allowed only on a later calendar day than the last sign-in, whatever the time
        // of day. A last sign-in late one evening allows another just after midnight, but a second
        // try on the same day does not.
        if (serverTime.Year > lastTime.Year || (serverTime.Year == lastTime.Year && serverTime.Month > lastTime.Month) || (serverTime.Year == lastTime.Year && serverTime.Month == lastTime.Month && serverTime.Day > lastTime.Day))
        {
            canRegister = true;
        }
        RefrashBtnRegister(canRegister);
    }

    public void RefreshRechargePanel()
    {
        Tool.SetObjActive(m_acticity_tip.gameObject, false);
        int type = 2;
        isOnRegister = false;
        isOnRecharge = true;
        isOnGod = false;
        List<TimelimitActivityData> tempList = TimelimitActivityMgr.i.GetActivityDataListByType(1);
        if (m_item_parent[type - 1].transform.childCount == 0)
        {
            CreatItem(type, tempList.Count);
            SetRechargeProp(tempList);

        }
        else
        {
            SetRechargeProp(tempList);
        }

        m_tab_register.spriteName = "tab";
        m_tab_register.transform.localScale = new Vector3(129f, 46f, 1);
        m_tab_recharge.spriteName = "tab_on";
        m_tab_recharge.transform.localScale = new Vector3(146f, 64f, 1);
        m_tab_god.spriteName = "tab";
        m_tab_god.transform.localScale = new Vector3(129f, 46f, 1);
        _draggableCam.rootForBounds = m_item_parent[type - 1];
        HideUnnecessaryObjects(type);

        // The recharge tab always enables the shared button, which then leads to the shop.
        RefrashBtnRegister(true);
        Tool.SetObjActive(m_btn_register, true);
        Tool.SetObjActive(objGod, false);

        RefrashBoneNum(TimelimitActivityMgr.i.rechargeBones);
    }

    public void RefreshGodPanel()
    {
        // While the information page is already open, repeated calls do nothing.
        if (isOnGod) return;
        Tool.SetObjActive(objGod, true);
        Tool.SetObjActive(m_acticity_tip.gameObject, false);
        isOnRegister = false;
        isOnRecharge = false;
        isOnGod= true;
        m_tab_register.spriteName = "tab";
        m_tab_register.transform.localScale = new Vector3(129f, 46f, 1);
        m_tab_recharge.spriteName = "tab";
        m_tab_recharge.transform.localScale = new Vector3(129f, 46f, 1);
        m_tab_god.spriteName = "tab_on";
        m_tab_god.transform.localScale = new Vector3(146f, 64f, 1);
        Tool.SetObjActive(m_btn_register, false);
        Tool.SetObjActive(objRegister, false);
        Tool.SetObjActive(objRecharge, false);
        // Both row parents are hidden here directly, and the m_top_notice objects are left as they
        // are.
        Tool.SetObjActive(m_item_parent[0].gameObject, false);
        Tool.SetObjActive(m_item_parent[1].gameObject, false);
    }

    private void SetRegisterProp(List<TimelimitActivityData> list)
    {
        int count = list.Count;
        for (int i = 0; i < count; ++i)
        {
            if (i < m_item_parent[0].childCount)
            {
                ActivityItemUI itemui = m_item_parent[0].GetChild(i).GetComponent<ActivityItemUI>();
                if (itemui != null)
                {
                    itemui.SetItemProp(list[i]);

                    // An id already in the award list shows as received, even if the day count
                    // would make it claimable. Otherwise registerDays is compared with the row's
                    // val.
                    if (TimelimitActivityMgr.i.GetAwardIdList().Contains(list[i].id.ToString()))
                    {
                        itemui.SetReceiveBtnState(1);
                    }
                    else if (TimelimitActivityMgr.i.registerDays >= list[i].val)
                    {
                        itemui.SetReceiveBtnState(2);
                    }
                    else
                    {
                        itemui.SetReceiveBtnState(3);
                    }
                }
            }
        }
    }

    private void SetRechargeProp(List<TimelimitActivityData> list)
    {
        int count = list.Count;
        for (int i = 0; i < count; ++i)
        {
            if (i < m_item_parent[1].childCount)
            {
                ActivityRechargeItemUI itemui = m_item_parent[1].GetChild(i).GetComponent<ActivityRechargeItemUI>();
                if (itemui != null)
                {
                    itemui.SetItemProp(list[i]);

                    if (TimelimitActivityMgr.i.GetAwardIdList().Contains(list[i].id.ToString()))
                    {
                        itemui.SetReceiveBtnState(1);
                    }
                    else if (TimelimitActivityMgr.i.rechargeBones >= list[i].val)
                    {
                        itemui.SetReceiveBtnState(2);
                    }
                    else
                    {
                        itemui.SetReceiveBtnState(3);
                    }
                }
            }
        }
    }

    public void OnBtnClick(GameObject obj)
    {
        if (obj == m_btn_reg)
        {
            RefreshRegisterPanel();
        }
        else if (obj == m_btn_rch)
        {
            RefreshRechargePanel();
        }
        else if (obj == m_btn_god)
        {
            RefreshGodPanel();
        }
        else if (obj == m_btn_close)
        {
            Tool.Destroy(gameObject);
        }
        else if (obj == m_btn_register)
        {
            // The shared button works only when server time is between the activity's start and
            // end, both ends included. On the sign-in tab the collider is switched off before the
            // message is sent, so a second press cannot send it again. On the recharge tab it
            // opens the shop page and closes this screen. Outside the window it shows the start
            // time instead.
            if (BaseData.nowServerDateTime >= CommonUtils.DateParse(BaseData.actLimitStartTime) && BaseData.nowServerDateTime <= CommonUtils.DateParse(BaseData.actLimitEndTime))
            {
                if (isOnRegister && !isOnRecharge)
                {
                    m_btn_register.GetComponent<BoxCollider>().enabled = false;
                    TimelimitActivityMgr.i.SendRegisterMsg();
                }
                else if (!isOnRegister && isOnRecharge)
                {
                    ShopUi.ActBonePage(null);
                    CloseUI();
                }
            }
            else
            {
                TipDlg.i.AlertMsg(string.Format(LocalLang.ACTIVITY_START_AT, BaseData.actLimitStartTime));
            }
        }
        else if (obj == m_btn_help)
        {
            Tool.SetObjActive(m_panel_help, true);
            InitHelpInfo();
        }
        else if (obj == m_btn_closehelp)
        {
            Tool.SetObjActive(m_panel_help, false);
        }
    }

    public void OnReceiveAward(GameObject obj)
    {
        // obj is the receive button, and its parent is the row that holds the item component. The
        // row is marked received locally before the award message goes out.
        Transform tra = obj.transform.parent;
        if (tra != null)
        {
            if (isOnRegister && !isOnRecharge)
            {
                ActivityItemUI itemui = tra.GetComponent<ActivityItemUI>();
                if (itemui != null)
                {
                    TimelimitActivityData data = itemui.GetData();
                    if (data != null)
                    {
                        itemui.SetReceiveBtnState(1);
                        Debug.Log(string.Format("发送签到领奖消息：领取{0}号奖励", data.id));
                        TimelimitActivityMgr.i.SendRegisterAwardMsg(data.id);
                    }
                }
            }
            else if (!isOnRegister && isOnRecharge)
            {
                ActivityRechargeItemUI itemui = tra.GetComponent<ActivityRechargeItemUI>();
                if (itemui != null)
                {
                    TimelimitActivityData data = itemui.GetData();
                    if (data != null)
                    {
                        itemui.SetReceiveBtnState(1);
                        Debug.Log(string.Format("发送充值领奖消息：领取{0}号奖励", data.id));
                        TimelimitActivityMgr.i.SendRewardMsg(data.id);
                    }
                }
            }    
        }
    }

    /// <summary>
    /// Only the sign-in and recharge tabs are rebuilt. On the information page nothing happens.
    /// </summary>
    public void RefreshCurrentPanel()
    {
        if (isOnRecharge && !isOnRegister)
        {
            RefreshRechargePanel();
        }
        if (!isOnRecharge && isOnRegister)
        {
            RefreshRegisterPanel();
        }
    }

    private void InitHelpInfo()
    {
        SetTextColor(m_lbl_act_direction, new Color(0xee / 255f, 0x79 / 255f, 0x7 / 255f));
        m_lbl_act_direction.text = LocalLang.ACTIVITY.ACTIVITY_INTRO;
        SetTextColor(m_lbl_time, new Color(0xd6 / 255f, 0, 0xf6 / 255f));
        m_lbl_time.text = LocalLang.ACTIVITY.ACTIVITY_PERIOD;
        // Only the sign-in tab supplies a time range and intro text. On other tabs the empty
        // string clears both description labels and leaves m_lbl_act_time as it was.
        string tmp = string.Empty;
        if (isOnRegister && !isOnRecharge)
        {
            ActivityItem data = ActivityMgr.i.GetActivityData(1);
            SetTextColor(m_lbl_act_time, Color.white);
            m_lbl_act_time.text = CommonUtils.DateParse(BaseData.actLimitStartTime).ToString("yyyy-MM-dd") + "~" + CommonUtils.DateParse(BaseData.actLimitEndTime).ToString("yyyy-MM-dd");
            tmp = data.m_introduction;
        }

        SetHelpInfo(tmp);
    }

    /// <summary>
    /// The first firstNum characters go on the first label. The rest go on the second label with a
    /// newline every linenum characters. The limits are 8 and 13, or 18 and 30 when the text
    /// contains "During". For 40 characters under the 8/13 limits, 32 characters remain and
    /// (40-8-1)/13 = 2 newlines go in at 13 and at 27. The +(i-1) makes room for the newlines
    /// already inserted, giving lines of 13, 13 and 6. The -1 stops a trailing newline when the
    /// remainder is an exact multiple: 34 characters give a single break between two 13-character
    /// lines.
    /// </summary>
    private void SetHelpInfo(string info)
    {
        SetTextColor(m_lbl_act_direction1, new Color(0x30 / 255f, 0x18 / 255f, 0));
        SetTextColor(m_lbl_act_direction2, new Color(0x30 / 255f, 0x18 / 255f, 0));
        int firstNum = 8;
        if (info.Contains("During") == true)
        {
            firstNum = 18;
        }

        if (info.Length <= firstNum)
        {
            m_lbl_act_direction1.text = info;
            m_lbl_act_direction2.text = string.Empty;
            return;
        }
        
        int linenum = 13;
        m_lbl_act_direction1.text = info.Remove(firstNum);
        string text = info.Remove(0, firstNum);
        if (firstNum == 18) 
        {
            linenum = 30;
        }
        
        int length = (info.Length - firstNum - 1) / linenum;
        for(int i =1;i<=length;i++)
        {
            text = text.Insert(linenum * i + (i - 1), "\n");
        }

        m_lbl_act_direction2.text = text;
    }

    /// <summary>
    /// act_id is the 1-based tab type. Only the notice and row parent at act_id - 1 stay active,
    /// and every other one is hidden.
    /// </summary>
    private void HideUnnecessaryObjects(int act_id)
    {
        int idx = act_id - 1;
        for(int i=0;i<m_top_notice.Length;i++)
        {
            if (i ==idx)
            {
                Tool.SetObjActive(m_top_notice[i], true);
            }
            else if(i !=idx)
            {
                Tool.SetObjActive(m_top_notice[i], false);
            }
        }

        for (int i = 0; i < m_item_parent.Length; i++)
        {
            if (i == idx)
            {
                Tool.SetObjActive(m_item_parent[i].gameObject, true);
            }
            else if (i != idx)
            {
                Tool.SetObjActive(m_item_parent[i].gameObject, false);
            }
        }
    }

    /// <summary>
    /// This only changes anything on the sign-in or recharge tab. On the information page neither
    /// the label nor the collider changes.
    /// </summary>
    public void RefrashBtnRegister(bool canRegister)
    {
        if (isOnRegister && !isOnRecharge)
        {
            if (canRegister)
            {
                m_lbl_register.text = LocalLang.ACTIVITY.BTN_REGISTER;
            }
            else
            {
                m_lbl_register.text = LocalLang.ACTIVITY.BTN_HAVE_REGISTER;
            }
            m_btn_register.GetComponent<BoxCollider>().enabled = canRegister;
        }
        else if (!isOnRegister && isOnRecharge)
        {
            m_lbl_register.text = LocalLang.ACTIVITY.BTN_RECHARGE;
            m_btn_register.GetComponent<BoxCollider>().enabled = canRegister;
        }
    }

    public void RefrashRegisterNum(int num)
    {
        // The update is skipped unless the sign-in tab is open, so a later RefreshRegisterPanel is
        // what shows newer counts.
        if (isOnRegister && !isOnRecharge && txtRegisterDays != null)
        {
            SetTextColor(txtRegisterDays, new Color(1, 1, 1));
            txtRegisterDays.text = LocalLang.ACTIVITY.REGISTER_DIRECTION_1 + "【" + num + "】" + LocalLang.ACTIVITY.REGISTER_DIRECTION_2;
        }
    }

    /// <summary>
    /// id is used as a 1-based child position under the sign-in parent, so row order must match the
    /// award ids.
    /// </summary>
    public void RefrashRegisterAwardState(int id, int state)
    {
        if (isOnRegister && !isOnRecharge)
        {
            ActivityItemUI itemui = m_item_parent[0].GetChild(id - 1).GetComponent<ActivityItemUI>();
            if (itemui != null)
            {
                itemui.SetReceiveBtnState(state);
            }
        }
    }

    public void RefrashBoneNum(int num)
    {
        // The update is skipped unless the recharge tab is open. It reuses the template built in
        // InitText.
        if (!isOnRegister && isOnRecharge && txtRechargeBones != null)
        {
            txtRechargeBones.text = string.Format(tipsRechargeBones, num);
        }
    }

    /// <summary>
    /// id is used as a 1-based child position under the recharge parent, so row order must match
    /// the award ids.
    /// </summary>
    public void RefrashRechargeAwardState(int id, int state)
    {
        if (!isOnRegister && isOnRecharge)
        {
            ActivityRechargeItemUI itemui = m_item_parent[1].GetChild(id - 1).GetComponent<ActivityRechargeItemUI>();
            if (itemui != null)
            {
                itemui.SetReceiveBtnState(state);
            }
        }
    }
}
