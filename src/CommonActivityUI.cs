/*
 * Runs a five-tab limited-time activity window as a single live instance: Awake stores it in _i,
 * OpenUI loads the level only when _i is null, and CloseUI clears _i before destroying the window.
 * Start registers four textures in texDic, sets the labels, opens the first tab and then asks
 * TimelimitActivityMgr to refresh. OnTabClick swaps the tab visuals and builds one page by index:
 * scrolling text, a two-option one-time purchase, recharge reward rows, exchange items or a dragon
 * boat race. RefreshCurrentPanel rebuilds the current page. Recharge and exchange rows are
 * instantiated on the first visit, and later visits only update their states.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CommonActivityUI : MonoBehaviour {
    /// <summary>
    /// None is handled by no case of the SetReceiveBtnState switches shown here.
    /// </summary>
    public enum ReceiveBtnState { 
        None = 0, 
        CanReceive=1,
        HasReceived = 2,
        CannotReceive = 3
    }

    /// <summary>
    /// Set in Awake and cleared in CloseUI; OpenUI checks it so a second copy is not loaded.
    /// </summary>
    private static CommonActivityUI _i;

    /// <summary>
    /// Start reads entries 0 to 3 and maps them in order to four texDic keys.
    /// </summary>
    public Texture[] texArray;


    public CommonActivityUITab[] tabArray;
    private CommonActivityUITab currentTab;

    public GameObject objBg;
    public GameObject objBg1;
    public UISprite objBg2;

    public TextMesh textFirstTab;
    public TextMesh textSecondTab;
    public TextMesh textThirdTab;
    public TextMesh textFourthTab;
    public TextMesh textFifthTab;

    /// <summary>
    /// Index of the page built last, from 0 to 4, which RefreshCurrentPanel rebuilds.
    /// </summary>
    private int currentPageIdx = 0;
    public TextMesh textTopic;
    public TextMesh textTime;
    public TextMesh textContent;
    public UISprite sprTextAnchor;
    public UIScrollBar scrollBar;
    public UICamera draggableCamera;
    /// <summary>
    /// Camera Y bounds used by UpdateScrollBar; only the minimum is assigned, in InitScrollBar, so
    /// the maximum is zero.
    /// </summary>
    private float maxDraggableCameraPosY;
    private float minDraggableCameraPosY;


    public TextMesh textBuyTips;
    public TextMesh textBtnBuy;
    public GameObject btnTimeLimitBuy;
    public CommonActivityTimeLimitBuyItem timeLimitBuyItem01;
    public CommonActivityTimeLimitBuyItem timeLimitBuyItem02;
    /// <summary>
    /// -1 means no option is selected, 0 the left item and 1 the right item; InitSecondPage resets
    /// it and OnBtnClick sets it.
    /// </summary>
    private int currentSelectTimeLimitBuyItemIdx = -1;

    public TextMesh textMoney1;
    public TextMesh textMoney2;
    public TextMesh textRechargedBone;
    public GameObject rechargeItemPrefab;
    public CommonActivityRechargeItem[] rechargeArray;
    public Transform rechargeItemTf;
    public UIDraggableCamera draggableCamera2;
    /// <summary>
    /// True once the recharge rows exist, so InitThirdPage only updates their states instead of
    /// creating new rows.
    /// </summary>
    private bool isHasLoadedRechargePrefab = false;

    public TextMesh textCurrentSpecial;
    public CommonActivityExchangeItem[] exchangeArray;
    public GameObject exchagePrefab;
    public UIDraggableCamera exchangeDraggableCam;
    public Transform tfExchage;
    private bool isHasLoadedExchangePrefab = false;



    public TextMesh textDragonBoatTopic;
    public CommonActivityDragonBoatItem[] dragonBoatArray;

    /// <summary>
    /// Filled in Start and read by CommonActivityRechargeItem for type 2 rewards.
    /// </summary>
    public Dictionary<string, Texture> texDic = new Dictionary<string, Texture>();


    /// <summary>
    /// Visible height of the text area; content taller than this activates the scrollbar and the
    /// camera range.
    /// </summary>
    private int minlength = 270;

    /// <summary>
    /// Returns _i, which is null when no window is open.
    /// </summary>
    public static CommonActivityUI i {
        get {
            if (_i != null)
                return _i;
            return null;
        }
    }


    /// <summary>
    /// Does nothing while a window exists; the loaded instance registers itself in Awake.
    /// </summary>
    public static void OpenUI() {
        if (_i != null)
            return;
        Native.i.LoadLv("CommonActivityUI");
    }

    public void CloseUI()
    {
        // Clearing _i first lets OpenUI load a fresh window later.
        _i = null;
        Tool.Destroy(this.gameObject);
    }

    void Awake() {
        _i = this;
    }

    // Use this for initialization
    void Start() {
        if (Global.i != null) {
            transform.parent = Global.i.transform;
        }

        // Fixed keys map to texArray slots 0 to 3.
        texDic["4f00100b"] = texArray[0];
        texDic["4f00100c"] = texArray[1];
        texDic["4f00100d"] = texArray[2];
        texDic["4f00100e"] = texArray[3];
        InitText();
        // InitText has already opened tab 0, so this call finds it as currentTab and returns
        // early.
        tabArray[0].OnTabClick();


        TimelimitActivityMgr.i.SendRefreshMsg();
    }


    public int GetCurrentPageIdx() {
        return currentPageIdx;
    }

    #region Common
    private void InitText() {
        // The period is the raw start and end strings joined by "~".
        textTime.text = LocalLang.TIMELIMIT_ACTIVITY_TIME+":"+BaseData.actLimitStartTime+"~"+BaseData.actLimitEndTime;
        textContent.text = Tool.BreakLine(LocalLang.LIU_YI_ACTIVITY_CONTENT,45);
        textFirstTab.text = LocalLang.CHILDREN_ACTIVITY.TAB_HUODONG;
        textSecondTab.text = LocalLang.BENEFIT_GIFT;
        textThirdTab.text = LocalLang.RECHARGE_BENEFIT;
        textFourthTab.text = LocalLang.CHILDREN_ACTIVITY.TAB_DUIHUAN;
        textFifthTab.text = LocalLang.DRAGON_BOAT;
        textBtnBuy.text = LocalLang.UITxtConst.BTNBUY;
        textTopic.text = LocalLang.MID_AUTUMN;
        textDragonBoatTopic.text = LocalLang.DRAGON_BOAT;
        textBuyTips.text = LocalLang.CAN_BUY_ONCE;
        OnTabClick(tabArray[0]);
    }

    /// <summary>
    /// Null tabs and the tab already open are ignored. Tabs after the first are refused with a
    /// notice while server time is outside the activity window, and the open page stays. A tab
    /// missing from tabArray gives index -1, skips that check, opens, and builds no page.
    /// </summary>
    public void OnTabClick(CommonActivityUITab tab) {
        if (tab == null) {
            return;
        }

        if (tab == currentTab) {
            return;
        }

        int tabIdx = System.Array.IndexOf<CommonActivityUITab>(tabArray, tab);
        if (tabIdx > 0) {
            // Both ends are inclusive: a server time equal to the start or end still passes.
            if (BaseData.nowServerDateTime < CommonUtils.DateParse(BaseData.actLimitStartTime) ||
             BaseData.nowServerDateTime > CommonUtils.DateParse(BaseData.actLimitEndTime)) {
                NoticeUi.iNote(string.Format(LocalLang.ACTIVITY_START_AT, BaseData.actLimitStartTime));
                return;
            } 
        }
        

        if (currentTab != null)
        {
            currentTab.OnClose();
        }

        currentTab = tab;
        currentTab.OnOpen();

        // Every page except the first uses this sprite; case 0 replaces it.
        objBg2.spriteName = "wupindi";
        switch (tabIdx) {
            case 0: {
                    currentPageIdx = 0;
                    InitFirstPage();
                    objBg2.spriteName = "xinxidi";
                    break;
                }
            case 1: {
                    currentPageIdx = 1;
                    InitSecondPage();
                    break;
                }
            case 2: {
                    objBg.SetActive(true);
                    currentPageIdx = 2;
                    InitThirdPage();
                    break;
                }
            case 3: {
                    objBg.SetActive(true);
                    currentPageIdx = 3;
                    InitFourthPage();
                    break;
                }
                // 新端午节活动
            case 4:
                {
                    currentPageIdx = 4;
                    InitFifthPage();
                    break;
                }
        }
    }

    /// <summary>
    /// Rebuilds the last page without changing tabs; page 0 has nothing to refresh.
    /// </summary>
    public void RefreshCurrentPanel() {
        switch (currentPageIdx) {
            case 0: {
                    break;
                }
            case 1: {
                    InitSecondPage();
                    break;
                }
            case 2: {
                    InitThirdPage();
                    break;
                }
            case 3: {
                    InitFourthPage();
                    break;
                }
            case 4:
                {
                    InitFifthPage();
                    break;
                }
        }
    }

    /// <summary>
    /// Measures the two text blocks with BoxColliders added to them, which Unity sizes to the
    /// renderer bounds. The anchor's Y scale becomes the rounded-up sum plus 30; for example, 200
    /// and 150.4 give 351, so the scale is 381.
    /// </summary>
    private void InitFirstPage() {
        BoxCollider tmt = textTime.gameObject.AddComponent<BoxCollider>();
        BoxCollider tmc = textContent.gameObject.AddComponent<BoxCollider>();
        int length = Mathf.CeilToInt(tmt.size.y + tmc.size.y);
        Vector3 scale = sprTextAnchor.gameObject.transform.localScale;
        scale.y = length + 30;
        sprTextAnchor.gameObject.transform.localScale = scale;
        InitScrollBar();
    }

    /// <summary>
    /// When the content is no taller than minlength, the bar fills the track and the text colliders
    /// are disabled so the text cannot be dragged. Otherwise barSize is minlength divided by the
    /// height, and the camera may move down by the excess; for example, 540 gives 0.5 and a minimum
    /// of -270.
    /// </summary>
    private void InitScrollBar() {
        if (scrollBar == null) {
            return;
        }

        float anchorLength = sprTextAnchor.transform.localScale.y;
        if (anchorLength <= minlength) {
            scrollBar.scrollValue = 1.0f;
            scrollBar.barSize = 1;
            textTime.gameObject.GetComponent<BoxCollider>().enabled = false;
            textContent.gameObject.GetComponent<BoxCollider>().enabled = false;
            return;
        }

        float scale = anchorLength / minlength;
        scrollBar.barSize = 1 / scale;
        minDraggableCameraPosY = -(anchorLength - minlength);
    }

    /// <summary>
    /// At or above the top bound the value is 0, at or below the bottom bound it is 1, and in
    /// between it is the fraction of the way down; for example, Y -135 with a bottom of -270 gives
    /// 0.5.
    /// </summary>
    public void UpdateScrollBar() {
        if (scrollBar == null || draggableCamera == null) {
            return;
        }
        float posY = draggableCamera.transform.localPosition.y;
        if (posY>=maxDraggableCameraPosY) {
            scrollBar.scrollValue = 0;
        } else if (posY<=minDraggableCameraPosY) {
            scrollBar.scrollValue = 1;
        }else {
            float absposY = Mathf.Abs(posY / minDraggableCameraPosY);
            scrollBar.scrollValue = absposY;
            
        }
    }


    /// <summary>
    /// 初始化时间限购界面
    /// </summary>   
    public void InitSecondPage() {
        // Each visit clears the selection, so a purchase needs a fresh pick.
        currentSelectTimeLimitBuyItemIdx = -1;
        timeLimitBuyItem01.SetSelectState(false);
        timeLimitBuyItem02.SetSelectState(false);
        // A value of 1 means the single allowed purchase is used, so the buy button is hidden.
        if (DataFactory.MyUserData.prop.buyActivityGift == 1) {
            btnTimeLimitBuy.SetActive(false);
            textBuyTips.text = LocalLang.BUY_COMPLETE;
        } else {
            btnTimeLimitBuy.SetActive(true);
            textBuyTips.text = LocalLang.CAN_BUY_ONCE;
        }
        string leftId = TimelimitActivityMgr.i.GetBuyItemLeftId();
        // The right id is the left id with its last character replaced by "2"; for example, "x1"
        // becomes "x2". ItemMgr must resolve both ids before their prices are read.
        string rightId = leftId.Remove(leftId.Length - 1) + "2";

        StdItem leftItem = ItemMgr.i[leftId];
        StdItem rightItem = ItemMgr.i[rightId];

        textMoney1.text = leftItem.prodPrice;
        textMoney2.text = rightItem.prodPrice;

    }


    /// <summary>
    /// A row is HasReceived if its id is in the award list. Otherwise it is CanReceive when
    /// rechargeBones reaches val, and CannotReceive below it; for example, 300 against 500 is
    /// CannotReceive.
    /// </summary>
    public void InitThirdPage() {
        textRechargedBone.text = string.Format(LocalLang.TIMELIMIT_ACTIVITY_NEW_RECHARGE_TIPS, TimelimitActivityMgr.i.rechargeBones);
        List<string> recvIdList = TimelimitActivityMgr.i.GetAwardIdList();
        // A null array forces the rows to be created again.
        if (rechargeArray == null) {
            isHasLoadedRechargePrefab = false;
        }
        if (!isHasLoadedRechargePrefab) {
            List<TimelimitActivityData> dataList = TimelimitActivityMgr.i.GetActivityDataListByType(1);
            int dataLen = dataList.Count;
            rechargeArray = new CommonActivityRechargeItem[dataLen];
            for (int i = 0; i < dataLen; i++) {
                TimelimitActivityData data = dataList[i];
                GameObject go = (GameObject)GameObject.Instantiate(rechargeItemPrefab);
                go.transform.parent = rechargeItemTf;
                // Only rotation and scale are reset after parenting; the position is not set here.
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.name = "rechargeitem"+data.subId;
                // Dragging on a row scrolls draggableCamera2.
                UIDragCamera uidc = go.GetComponent<UIDragCamera>();
                if (uidc != null) {
                    uidc.draggableCamera = draggableCamera2;
                }

                CommonActivityRechargeItem cai = go.GetComponent<CommonActivityRechargeItem>();
                rechargeArray[i] = cai;
                cai.SetRechargeItem(data);
                cai.InitTextures();
                // The award list holds strings, so the numeric id is converted before the lookup.
                if (recvIdList.Contains(data.id.ToString())) {
                    cai.SetReceiveBtnState(ReceiveBtnState.HasReceived);
                } else {
                    if (TimelimitActivityMgr.i.rechargeBones>=data.val) {
                        cai.SetReceiveBtnState(ReceiveBtnState.CanReceive);
                    }else{
                        cai.SetReceiveBtnState(ReceiveBtnState.CannotReceive);
                    }
                }
            }
            isHasLoadedRechargePrefab = true;
        } else {
            int rechargeLen = rechargeArray.Length;
            for (int i = 0; i < rechargeLen; i++) {
                CommonActivityRechargeItem cai = rechargeArray[i];
                TimelimitActivityData data = cai.GetData();
                if (data!=null) {
                    if (recvIdList.Contains(data.id.ToString())) {
                        cai.SetReceiveBtnState(ReceiveBtnState.HasReceived);
                    }else{
                        if (TimelimitActivityMgr.i.rechargeBones>=data.val) {
                            cai.SetReceiveBtnState(ReceiveBtnState.CanReceive);
                        }else{
                            cai.SetReceiveBtnState(ReceiveBtnState.CannotReceive);
                        }
                    }
                }
            }
        }
      
    }
    /// <summary>
    /// Builds the type 6 exchange items on the first visit; later calls refresh their needed counts
    /// and button states.
    /// </summary>
    public void InitFourthPage() {
        if (exchangeArray==null) {
            isHasLoadedExchangePrefab = false;
        }
        if (!isHasLoadedExchangePrefab) {
            List<TimelimitActivityData> dataList = TimelimitActivityMgr.i.GetActivityDataListByType(6);
            int dataLen = dataList.Count;
            exchangeArray = new CommonActivityExchangeItem[dataLen];
            for (int i=0;i<dataLen;i++) {
                TimelimitActivityData data = dataList[i];
                GameObject go = (GameObject)GameObject.Instantiate(exchagePrefab);
                go.transform.parent = tfExchage;
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.name = "exchange" + data.subId;
                // Two rows: even indices sit at Y -130 and odd ones at 50, and each pair moves 170
                // to the right; for example, i=3 lands at (250, 50).
                go.transform.localPosition = new Vector3(80 + 170 * (i / 2), -130 + 180 * (i % 2), 0);

                UIDragCamera uidc = go.GetComponent<UIDragCamera>();
                if (uidc!=null) {
                    uidc.draggableCamera = exchangeDraggableCam;
                }
                CommonActivityExchangeItem cai = go.GetComponent<CommonActivityExchangeItem>();
                exchangeArray[i] = cai;
                cai.SetExchangeItem(data);
                cai.CheckAndSetReceiveBtnState();
                cai.InitTextures();
            }
            isHasLoadedExchangePrefab = true;
            
        } else {
            int exchangeLen = exchangeArray.Length;
            for (int i=0;i<exchangeLen;i++) {
                CommonActivityExchangeItem cai = exchangeArray[i];
                cai.UpdateNeedItemNum();
                cai.CheckAndSetReceiveBtnState();
            }            
        }
    }

    /// <summary>
    /// Resets every boat and marks the player's pick for the current issue. It offers the award
    /// after that race. From 18:00 server time it places boats by minute, and from 19:00 it places
    /// all of them.
    /// </summary>
    public void InitFifthPage() {

        for (int i = 0; i < dragonBoatArray.Length; i++) {
            dragonBoatArray[i].Init();
        }

        // Pick ids 1 to 4 map to array slots 0 to 3.
        if (TimelimitActivityMgr.i.myLongZhouIssue == TimelimitActivityMgr.i.actLongZhouIssue &&
            TimelimitActivityMgr.i.myChooseLongZhouId >= 1 &&
            TimelimitActivityMgr.i.myChooseLongZhouId <= 4) {
            dragonBoatArray[TimelimitActivityMgr.i.myChooseLongZhouId - 1].SetSelectState(true);
        }

        int curHour = BaseData.nowServerDateTime.Hour;
        TimeSpan ts = BaseData.nowServerDateTime - CommonUtils.DateParse(BaseData.actLimitStartTime);
        // Activity day counted from 1; for example, 2 days and 5 hours after the start gives day
        // 3.
        int curDays = ts.Days + 1;

        bool isRaced = false;
        // A race counts as done when the player's issue is an earlier day, or the same day at
        // 19:00 or later.
        if (TimelimitActivityMgr.i.myLongZhouIssue < curDays) {
            isRaced = true;
        } else if (TimelimitActivityMgr.i.myLongZhouIssue == curDays && curHour >= 19) {
            isRaced = true;
        }

        // The award button appears only for a nonzero issue whose race is done, while
        // myLongZhouAward is 0 and the pick is from 1 to 4.
        if (TimelimitActivityMgr.i.myLongZhouIssue != 0 && isRaced && TimelimitActivityMgr.i.myLongZhouAward == 0 &&
            TimelimitActivityMgr.i.myChooseLongZhouId >= 1 &&
            TimelimitActivityMgr.i.myChooseLongZhouId <= 4) {
            dragonBoatArray[TimelimitActivityMgr.i.myChooseLongZhouId - 1].SetBtnAwardState(true);
        }
        // Before 18:00 the boats keep their Init state.
        if (curHour < 18) {
            return;
        } else if (curHour < 19) {
            // During the 18:00 hour the minute acts as the race clock, and a boat whose
            // boatTimeDic minute has passed moves to its final spot; for example, at 18:25 a boat
            // with 20 moves and one with 30 does not.
            int curMin = BaseData.nowServerDateTime.Minute;

            DragonBoatData data = TimelimitActivityMgr.i.GetDragonBoatData(TimelimitActivityMgr.i.actLongZhouIssue);
            if (data != null) {
                for (int i = 0; i < dragonBoatArray.Length; i++) {
                    // Both dictionaries use 1-based keys and need a key for every array slot.
                    dragonBoatArray[i].SetBoatFinishTime(curMin, data.boatTimeDic[i + 1]);
                    if (curMin >= data.boatTimeDic[i + 1]) {
                        dragonBoatArray[i].SetPosition(data.boatPositionDic[i + 1]);
                    }
                }
            }
            return;
        } else {
            int curMin = BaseData.nowServerDateTime.Minute;
            DragonBoatData data = TimelimitActivityMgr.i.GetDragonBoatData(TimelimitActivityMgr.i.actLongZhouIssue);
            if (data != null) {
                for (int i = 0; i < dragonBoatArray.Length; i++) {
                    // From 19:00 the minute passed is 60 and every boat is placed.
                    dragonBoatArray[i].SetBoatFinishTime(60, data.boatTimeDic[i + 1]);
                    dragonBoatArray[i].SetPosition(data.boatPositionDic[i + 1]);
                }
            }
        }
    }

    /// <summary>
    /// Picks are allowed once per 10 minutes, rounded; for example, 7.6 minutes rounds to 8 and the
    /// notice says 2. The timestamp is updated before the same-boat check, so clicking the current
    /// pick again restarts the wait. Otherwise all boats are unselected, the clicked one is
    /// selected, and its 1-based index is sent.
    /// </summary>
    public void OnClickBoat(CommonActivityDragonBoatItem boat) {
        if (boat==null) {
            return;
        }
        TimeSpan dt = BaseData.nowServerDateTime - TimelimitActivityMgr.i.lastChooseBoatDateTime;
        int beginMin = Mathf.RoundToInt((float)dt.TotalMinutes);
        if (beginMin < 10) {
            NoticeUi.iNote(string.Format(LocalLang.LATER_TO_CHOOSE_BOAT, 10 - beginMin));
            return;
        }
        TimelimitActivityMgr.i.lastChooseBoatDateTime = BaseData.nowServerDateTime;

        // IndexOf returns -1 for a boat outside the array, which makes the index 0.
        int boatIndex = System.Array.IndexOf<CommonActivityDragonBoatItem>(dragonBoatArray, boat) + 1;
        if (TimelimitActivityMgr.i.myLongZhouIssue == TimelimitActivityMgr.i.actLongZhouIssue &&
            boatIndex == TimelimitActivityMgr.i.myChooseLongZhouId) {
            return;
        }

        for (int i = 0; i < dragonBoatArray.Length; i++) {
            dragonBoatArray[i].SetSelectState(false);
        }
        boat.SetSelectState(true);

        TimelimitActivityMgr.i.SendDragonBoatChooseMsg(boatIndex);
    }

    /// <summary>
    /// Shows the period from the start string to six days later, as year-month-day without zero
    /// padding, followed by the line for issues 1 to 7; other issues add no line.
    /// </summary>
    public void ShowDragonBoatTips() {
        DateTime dtm = CommonUtils.DateParse(BaseData.actLimitStartTime).AddDays(6);
        string tipStr = string.Format(LocalLang.DRAGON_BOAT_COMMON_TIPS,
            BaseData.actLimitStartTime + "~" + dtm.Year+"-"+dtm.Month+"-"+dtm.Day);
        if (TimelimitActivityMgr.i.actLongZhouIssue == 1) {
            tipStr += "\n"+LocalLang.DRAGON_BOAT_TIPS_1;
        }else if (TimelimitActivityMgr.i.actLongZhouIssue == 2)
        {
            tipStr += "\n" + LocalLang.DRAGON_BOAT_TIPS_2;
        }
        else if (TimelimitActivityMgr.i.actLongZhouIssue == 3)
        {
            tipStr += "\n" + LocalLang.DRAGON_BOAT_TIPS_3;
        }
        else if (TimelimitActivityMgr.i.actLongZhouIssue == 4)
        {
            tipStr += "\n" + LocalLang.DRAGON_BOAT_TIPS_4;
        }else if (TimelimitActivityMgr.i.actLongZhouIssue == 5)
        {
            tipStr += "\n" + LocalLang.DRAGON_BOAT_TIPS_5;
        }
        else if (TimelimitActivityMgr.i.actLongZhouIssue == 6)
        {
            tipStr += "\n" + LocalLang.DRAGON_BOAT_TIPS_6;
        }
        else if (TimelimitActivityMgr.i.actLongZhouIssue == 7)
        {
            tipStr += "\n" + LocalLang.DRAGON_BOAT_TIPS_7;
        }


        NewTipUI.ShowContent(LocalLang.CommConst.STR_PROMPT, tipStr);
    }

    #endregion








    public bool isFree() {
        return false;
    }

    private void OnClickBuyOK10(object param) {
        GameUtils.SendMsg("timelimit_activity", "13");
    }

    /// <summary>
    /// Picking an option records its index, moves the marker and shows the item tip. Buying needs a
    /// selection and is refused once buyActivityGift is 1; otherwise it buys the chosen id and sets
    /// the flag to 1 at once.
    /// </summary>
    public void OnBtnClick(GameObject obj) {
        if (obj == btnTimeLimitBuy) {
            if (currentSelectTimeLimitBuyItemIdx == -1) {
                return;
            }
            if (DataFactory.MyUserData.prop.buyActivityGift == 1) {
                TipDlg.i.AlertMsg(LocalLang.CAN_BUY_ONCE);
                return;
            }

            string leftId = TimelimitActivityMgr.i.GetBuyItemLeftId();
            string rightId = leftId.Remove(leftId.Length - 1) + "2";


            // Index 1 buys the right id, and index 0 buys the left id.
            string targetId = leftId;
            if (currentSelectTimeLimitBuyItemIdx == 1) {
                targetId = rightId;
            }

            ShopMgr.i.BuyItem(targetId);
            DataFactory.MyUserData.prop.buyActivityGift = 1;
        } else if (obj == timeLimitBuyItem01.gameObject) {
            currentSelectTimeLimitBuyItemIdx = 0;
            timeLimitBuyItem01.SetSelectState(true);
            timeLimitBuyItem02.SetSelectState(false);
            StdItem leftItem = ItemMgr.i["20e10001"];
            if (leftItem != null) {
                TipDlg.i.AlertMsg(leftItem.name + ":" + leftItem.des);
                TipDlg.i.m_content.text = Tool.BreakLine(leftItem.name + ":" + leftItem.des, 24);
            }
        } else if (obj == timeLimitBuyItem02.gameObject) {
            currentSelectTimeLimitBuyItemIdx = 1;
            timeLimitBuyItem01.SetSelectState(false);
            timeLimitBuyItem02.SetSelectState(true);
            StdItem rightItem = ItemMgr.i["20e10002"];
            if (rightItem != null) {
                TipDlg.i.AlertMsg(rightItem.name + ":" + rightItem.des);
                TipDlg.i.m_content.text = Tool.BreakLine(rightItem.name + ":" + rightItem.des, 24);
            }

        }
    }
}
