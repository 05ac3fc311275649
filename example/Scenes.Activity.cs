using System;
using UnityEngine;

/// <summary>
/// The event screens' scenes and prefabs, as their scene and prefab files hold them: the event
/// window's five tabs with their pages, rows and boats; the limited-time event's two lists and
/// their row prefabs; the prize wheel's nine slots; the egg; the task list with its detail panel
/// and row prefab; beside the toolbars, the award notice (ActivityUiParts, which BuildUi calls).
/// Buttons send their messages to the screen as the scene wires them.
/// </summary>
public static partial class GameStart
{
    private const string ActRechargeRow = "ActivityRes/CommonActivityRechargeItem";
    private const string ActExchangeCard = "ActivityRes/CommonActivityExchangeItem";
    private const string ActRegisterRow = "ActivityRes/ActivityItem";
    private const string ActTopUpRow = "ActivityRes/ActivityRechargeItem";
    private const string ActAwardIcon = "ActivityRes/ActivityAward";
    private const string ActAwardSmallIcon = "ActivityRes/ActivityAwardSmall";
    private const string ActTaskRow = "TaskRes/TaskItem";

    private static void RegisterScenes_Activity()
    {
        Application.RegisterScene("CommonActivityUI", BuildCommonActivity);
        Application.RegisterScene("Activity", BuildActivity);
        Application.RegisterScene("NActivity", BuildNActivity);
        Application.RegisterScene("NActEgg", BuildNActEgg);
        Application.RegisterScene("TaskUI", BuildTaskUI);

        Resources.RegisterPrefab(ActRechargeRow, BuildRechargeRow);
        Resources.RegisterPrefab(ActExchangeCard, BuildExchangeCard);
        Resources.RegisterPrefab(ActRegisterRow, BuildRegisterRow);
        Resources.RegisterPrefab(ActTopUpRow, BuildTopUpRow);
        Resources.RegisterPrefab(ActAwardIcon, BuildAwardIcon);
        Resources.RegisterPrefab(ActAwardSmallIcon, BuildAwardIcon);
        Resources.RegisterPrefab(ActTaskRow, go =>
        {
            go.AddComponent<TaskItem>();
            go.AddComponent<UIDragCamera>();
        });
    }

    // ---- the event window ----

    // Five tabs (info, one-time gift, recharge, exchange, boat race), each a header that opens its
    // page; the pages hold the texts, the gift pair, the row and card lists and the four boats.
    private static void BuildCommonActivity()
    {
        GameObject root = new GameObject("CommonActivityUI");
        CommonActivityUI screen = Obj<CommonActivityUI>(root.transform, "CommonActivityUI", true, ui =>
        {
            Transform t = ui.transform;
            ui.texArray = new Texture[] { Blank("4f00100b"), Blank("4f00100c"), Blank("4f00100d"), Blank("4f00100e") };
            ui.objBg2 = t.Find("bg2").GetComponent<UISprite>();
            string[] pageNames = { "InfoPage", "GiftPage", "RechargePage", "ExchangePage", "BoatPage" };
            Transform[] pages = new Transform[pageNames.Length];
            for (int n = 0; n < pages.Length; n++) pages[n] = t.Find(pageNames[n]);

            // info
            ui.textTopic = Part<TextMesh>(pages[0], "textTopic");
            ui.textTime = Part<TextMesh>(pages[0], "textTime");
            ui.textContent = Part<TextMesh>(pages[0], "textContent");
            ui.sprTextAnchor = Part<UISprite>(pages[0], "sprTextAnchor");
            ui.scrollBar = Part<UIScrollBar>(pages[0], "scrollBar");
            ui.draggableCamera = Part<UICamera>(pages[0], "draggableCamera");

            // the one-time gift pair and its buy button
            ui.textBuyTips = Part<TextMesh>(pages[1], "textBuyTips");
            ui.btnTimeLimitBuy = Button(pages[1], "btnTimeLimitBuy", ui.gameObject, "OnBtnClick", "textBtnBuy", out ui.textBtnBuy).gameObject;
            ui.timeLimitBuyItem01 = ActGift(pages[1], "timeLimitBuyItem01", ui.gameObject);
            ui.timeLimitBuyItem02 = ActGift(pages[1], "timeLimitBuyItem02", ui.gameObject);
            ui.textMoney1 = Part<TextMesh>(ui.timeLimitBuyItem01.transform, "textMoney1");
            ui.textMoney2 = Part<TextMesh>(ui.timeLimitBuyItem02.transform, "textMoney2");

            // recharge rows
            ui.textRechargedBone = Part<TextMesh>(pages[2], "textRechargedBone");
            ui.draggableCamera2 = Part<UIDraggableCamera>(pages[2], "draggableCamera2");
            ui.rechargeItemTf = pages[2].Find("rechargeItemTf");
            ui.rechargeItemPrefab = Resources.Load<GameObject>(ActRechargeRow);

            // exchange cards
            ui.textCurrentSpecial = Part<TextMesh>(pages[3], "textCurrentSpecial");
            ui.exchangeDraggableCam = Part<UIDraggableCamera>(pages[3], "exchangeDraggableCam");
            ui.tfExchage = pages[3].Find("tfExchage");
            ui.exchagePrefab = Resources.Load<GameObject>(ActExchangeCard);

            // the boat race: four boats, a tips button
            ui.textDragonBoatTopic = Part<TextMesh>(pages[4], "textDragonBoatTopic");
            ui.dragonBoatArray = new CommonActivityDragonBoatItem[4];
            for (int n = 0; n < 4; n++) ui.dragonBoatArray[n] = ActBoat(pages[4], "boat" + (n + 1));
            Button(pages[4], "btnTips", ui.gameObject, "ShowDragonBoatTips");

            // the tab headers open the pages
            ui.tabArray = new CommonActivityUITab[pages.Length];
            for (int n = 0; n < pages.Length; n++)
            {
                Transform page = pages[n];
                ui.tabArray[n] = Obj<CommonActivityUITab>(t, "tab" + n, true, tab =>
                {
                    tab.text = Part<TextMesh>(tab.transform, "text");
                    tab.tabContent = page.gameObject;
                    SendsTo(tab.gameObject, tab.gameObject, "OnTabClick");
                });
            }
            ui.textFirstTab = ui.tabArray[0].text;
            ui.textSecondTab = ui.tabArray[1].text;
            ui.textThirdTab = ui.tabArray[2].text;
            ui.textFourthTab = ui.tabArray[3].text;
            ui.textFifthTab = ui.tabArray[4].text;

            Button(t, "btnClose", ui.gameObject, "CloseUI");
        });
        HomeCommonActivityParts(screen.textContent);
    }

    // a gift of the pair: its select mark, a click picks it
    private static CommonActivityTimeLimitBuyItem ActGift(Transform parent, string name, GameObject ui)
    {
        CommonActivityTimeLimitBuyItem gift = Obj<CommonActivityTimeLimitBuyItem>(parent, name, true, null);
        SendsTo(gift.gameObject, ui, "OnBtnClick");
        return gift;
    }

    // a boat: the boat (a click bets on it), its select mark, the award button and its place
    private static CommonActivityDragonBoatItem ActBoat(Transform parent, string name)
    {
        return Obj<CommonActivityDragonBoatItem>(parent, name, true, boat =>
        {
            boat.objBoat = boat.transform.Find("objBoat").gameObject;
            SendsTo(boat.objBoat, boat.gameObject, "OnClickBoat");
            boat.objBtnAward = Button(boat.transform, "objBtnAward", boat.gameObject, "OnClickBtnAward").gameObject;
            boat.sprPosition = Part<UISprite>(boat.transform, "sprPosition");
        });
    }

    // A recharge row: its condition, three reward slots (icon and count), the received text and
    // the claim button.
    private static void BuildRechargeRow(GameObject go)
    {
        CommonActivityRechargeItem row = go.AddComponent<CommonActivityRechargeItem>();
        go.AddComponent<UIDragCamera>();
        Transform t = go.transform;
        row.textCondition = Part<TextMesh>(t, "textCondition");
        row.textSpecialNum = Part<TextMesh>(t, "textSpecialNum");
        row.textReceived = Part<TextMesh>(t, "textReceived");
        row.btnReceive = Button(t, "btnReceive", go, "OnClickBtn").gameObject;
        row.btnReceive.AddComponent<UIButton>();
        row.textReceive = Part<TextMesh>(row.btnReceive.transform, "textReceive");
        row.tfItemArr = new Transform[3];
        row.utItemArr = new UITexture[3];
        row.txtItemArr = new TextMesh[3];
        for (int n = 0; n < 3; n++)
        {
            row.tfItemArr[n] = t.Find("item" + n);
            row.utItemArr[n] = Part<UITexture>(row.tfItemArr[n], "icon");
            row.txtItemArr[n] = Part<TextMesh>(row.tfItemArr[n], "num");
        }
    }

    // An exchange card: two reward slots, the four flowers it may take (count, and count when
    // short), and the exchange button.
    private static void BuildExchangeCard(GameObject go)
    {
        CommonActivityExchangeItem card = go.AddComponent<CommonActivityExchangeItem>();
        go.AddComponent<UIDragCamera>();
        Transform t = go.transform;
        card.itemIconArray = new UITexture[2];
        card.itemNumArray = new TextMesh[2];
        for (int n = 0; n < 2; n++)
        {
            card.itemIconArray[n] = Part<UITexture>(t, "item" + n + "/icon");
            card.itemNumArray[n] = Part<TextMesh>(t, "item" + n + "/num");
        }
        card.needItemIconArray = new UITexture[4];
        card.needItemNumArray = new TextMesh[4];
        card.needItemUnvalidNumArray = new TextMesh[4];
        for (int n = 0; n < 4; n++)
        {
            card.needItemIconArray[n] = Part<UITexture>(t, "need" + n + "/icon");
            card.needItemNumArray[n] = Part<TextMesh>(t, "need" + n + "/num");
            card.needItemUnvalidNumArray[n] = Part<TextMesh>(t, "need" + n + "/short");
        }
        card.textCanExchange = Part<TextMesh>(t, "textCanExchange");
        GameObject btn = Button(t, "btnExchange", go, "OnClickBtn").gameObject;
        card.button = btn.AddComponent<UIButton>();
        card.textBtnExchange = Part<TextMesh>(btn.transform, "textBtnExchange");
    }

    // ---- the limited-time event ----

    // Three tabs (front page, sign-in, recharge) whose buttons send OnBtnClick; the sign-in and
    // recharge lists with their row prefabs; the bottom button (sign in / go recharge); the help
    // panel.
    private static void BuildActivity()
    {
        GameObject root = new GameObject("Activity");
        Obj<ActivityUI>(root.transform, "ActivityUI", true, ui =>
        {
            Transform t = ui.transform;
            GameObject me = ui.gameObject;
            ui.m_btn_god = Button(t, "m_btn_god", me, "OnBtnClick").gameObject;
            ui.m_tab_god = Part<UISprite>(ui.m_btn_god.transform, "tab");
            ui.m_lbl_god = Part<TextMesh>(ui.m_btn_god.transform, "text");
            ui.m_btn_reg = Button(t, "m_btn_reg", me, "OnBtnClick").gameObject;
            ui.m_tab_register = Part<UISprite>(ui.m_btn_reg.transform, "tab");
            ui.m_tab_reg = Part<TextMesh>(ui.m_btn_reg.transform, "text");
            ui.m_btn_rch = Button(t, "m_btn_rch", me, "OnBtnClick").gameObject;
            ui.m_tab_recharge = Part<UISprite>(ui.m_btn_rch.transform, "tab");
            ui.m_tab_rch = Part<TextMesh>(ui.m_btn_rch.transform, "text");
            ui.m_btn_close = Button(t, "m_btn_close", me, "OnBtnClick").gameObject;
            ui.m_btn_register = Button(t, "m_btn_register", me, "OnBtnClick", "text", out ui.m_lbl_register).gameObject;
            ui.m_btn_help = Button(t, "m_btn_help", me, "OnBtnClick").gameObject;

            ui.m_panel_help = t.Find("m_panel_help").gameObject;
            Transform help = ui.m_panel_help.transform;
            ui.m_btn_closehelp = Button(help, "m_btn_closehelp", me, "OnBtnClick").gameObject;
            ui.m_lbl_act_direction = Part<TextMesh>(help, "m_lbl_act_direction");
            ui.m_lbl_act_direction1 = Part<TextMesh>(help, "m_lbl_act_direction1");
            ui.m_lbl_act_direction2 = Part<TextMesh>(help, "m_lbl_act_direction2");
            ui.m_lbl_time = Part<TextMesh>(help, "m_lbl_time");
            ui.m_lbl_act_time = Part<TextMesh>(help, "m_lbl_act_time");
            ui.m_panel_help.SetActive(false);

            ui.objGod = t.Find("objGod").gameObject;
            ui.txt_god_tips = Part<TextMesh>(ui.objGod.transform, "txt_god_tips");
            ui.txt_god_time = Part<TextMesh>(ui.objGod.transform, "txt_god_time");
            ui.txt_god_content = Part<TextMesh>(ui.objGod.transform, "txt_god_content");
            ui.sprTextAnchor = Part<UISprite>(ui.objGod.transform, "sprTextAnchor");
            ui.objRegister = t.Find("objRegister").gameObject;
            ui.txtRegisterDays = Part<TextMesh>(ui.objRegister.transform, "txtRegisterDays");
            ui.objRecharge = t.Find("objRecharge").gameObject;
            ui.txtRechargeBones = Part<TextMesh>(ui.objRecharge.transform, "txtRechargeBones");
            ui.m_top_notice = new[] { ui.objRegister, ui.objRecharge };

            // the two lists (1 sign-in, 2 recharge) and their rows
            ui._draggableCam = Part<UIDraggableCamera>(t, "_draggableCam");
            ui.m_item_parent = new[] { t.Find("registerList"), t.Find("rechargeList") };
            ui.m_activityItemPrefab = new[] { Resources.Load<GameObject>(ActRegisterRow), Resources.Load<GameObject>(ActTopUpRow) };
        });
    }

    // A row of the limited-time event's lists: its text, the award icons' place, and the receive
    // button (the screen points its click at itself) with its label in two looks.
    private static void BuildRegisterRow(GameObject go)
    {
        ActivityItemUI row = go.AddComponent<ActivityItemUI>();
        go.AddComponent<UIDragCamera>();
        ActRowParts(go.transform, out row.m_direction, out row.m_btn_receive, out row.m_awardParent, out row.m_awardPrefab);
    }

    private static void BuildTopUpRow(GameObject go)
    {
        ActivityRechargeItemUI row = go.AddComponent<ActivityRechargeItemUI>();
        go.AddComponent<UIDragCamera>();
        ActRowParts(go.transform, out row.m_direction, out row.m_btn_receive, out row.m_awardParent, out row.m_awardPrefab);
        row.m_awardSmallPrefab = Resources.Load<GameObject>(ActAwardSmallIcon);
    }

    private static void ActRowParts(Transform row, out TextMesh direction, out GameObject receive, out Transform awards, out GameObject award)
    {
        direction = Part<TextMesh>(row, "lbl_direction");
        // the screen points the receive button's click at itself
        receive = Button(row, "Btn_receive", null, "OnReceiveAward").gameObject;
        receive.transform.Find("Background").GetComponent<UISprite>();
        TextMesh label = Part<TextMesh>(receive.transform, "lbl_receive");
        label.GetComponent<MeshRenderer>().materials = new[] { new Material(Shader.Find("Diffuse")), new Material(Shader.Find("Diffuse")) };
        awards = row.Find("awards");
        award = Resources.Load<GameObject>(ActAwardIcon);
    }

    // an award icon: the item's picture and its count
    private static void BuildAwardIcon(GameObject go)
    {
        go.transform.Find("icon").GetComponent<UITexture>();
        go.transform.Find("lbl_num").GetComponent<TextMesh>();
    }

    // ---- the prize wheel ----

    // Nine slots around the wheel, the cursor that turns, the start (60 bones) and close buttons,
    // the texts of the normal and the Christmas wheel, and the bones held.
    private static void BuildNActivity()
    {
        GameObject root = new GameObject("NActivity");
        Obj<NActivity>(root.transform, "NActivity", true, ui =>
        {
            Transform t = ui.transform;
            ui.m_btn_start = Button(t, "m_btn_start", ui.gameObject, "OnBtnClick", "text_btn_start", out ui.text_btn_start).gameObject;
            ui.m_btn_close = Button(t, "m_btn_close", ui.gameObject, "OnBtnClick").gameObject;
            ui.m_btn_coin = Button(t, "m_btn_coin", ui.gameObject, "OnBtnClick", "text_btn_coin", out ui.text_btn_coin).gameObject;
            ui.cursorTf = t.Find("cursor");
            ui.itemArray = new NActivityItem[9];
            for (int n = 0; n < 9; n++)
                ui.itemArray[n] = Obj<NActivityItem>(t, "item" + (n + 1), true, slot => slot.itemIcon = Part<UITexture>(slot.transform, "icon"));
        });
    }

    // ---- the egg ----

    // The egg (a click shakes it), its texts and the close button.
    private static void BuildNActEgg()
    {
        GameObject root = new GameObject("NActEgg");
        Obj<NActEgg>(root.transform, "NActEgg", true, ui =>
        {
            ui.tfEgg = ui.transform.Find("tfEgg");
            ui.tfEgg.GetComponent<UISprite>();
            SendsTo(ui.tfEgg.gameObject, ui.gameObject, "OnClickEgg");
            Button(ui.transform, "btnClose", ui.gameObject, "OnClickClose");
        });
    }

    // ---- tasks ----

    // The list (rows from the row prefab, dragged by the list's camera), the detail panel of a
    // task, the title and the exit button.
    private static void BuildTaskUI()
    {
        GameObject root = new GameObject("TaskUI");
        Obj<TaskUI>(root.transform, "TaskUI", true, ui =>
        {
            Transform t = ui.transform;
            ui.m_listView = t.Find("m_listView").gameObject;
            ui.m_itemParent = ui.m_listView.transform.Find("m_itemParent");
            ui.m_camera = Part<UIDraggableCamera>(ui.m_listView.transform, "m_camera");
            ui.m_taskItemPrefab = Resources.Load<GameObject>(ActTaskRow);
            ui.m_taskInfoUI = Obj<TaskInfo>(t, "TaskInfo", true, info =>
            {
                Transform panel = info.transform.Find("panel");
                info.m_spriteBg1 = Part<UISprite>(info.transform, "bg1");
                info.m_panel = panel.gameObject;
                info.m_txtName = Part<TextMesh>(panel, "lbl_name");
                info.m_txtDes = Part<TextMesh>(panel, "lbl_des");
                info.m_txtProgress = Part<TextMesh>(panel, "lbl_progress");
                info.m_txtAward = Part<TextMesh>(panel, "lbl_award");
                info.m_btnBack = panel.Find("btn_back").gameObject;
                info.m_btnCommit = panel.Find("btn_commit").gameObject;
            });
            Button(t, "btnExit", ui.gameObject, "OnClickExit");
        });
    }

    // ---- the award notice ----

    // Beside the toolbars (BuildUi calls this), the notice of an achievement reached: title, text,
    // the award's picture, the OK and close buttons.
    private static void ActivityUiParts(Transform ui)
    {
        Obj<AwardTip>(ui, "AwardTip", true, tip =>
        {
            Transform t = tip.transform;
            tip.txt_title = Part<TextMesh>(t, "txt_title");
            tip.txt_content = Part<TextMesh>(t, "txt_content");
            tip.pic = Part<UITexture>(t, "pic");
            tip.pic.material = new Material(Shader.Find("Unlit/Transparent Colored"));
            Button(t, "btnMid", tip.gameObject, "OnClickMid", "txt_btnMid", out tip.txt_btnMid);
            Button(t, "btnClose", tip.gameObject, "OnClose");
        });
    }
}
