using System;
using UnityEngine;

/// <summary>
/// The event screens' scenes and prefabs, as their scene and prefab files hold them: the event
/// window's five tabs with their pages, rows and boats; the limited-time event's two lists and
/// their row prefabs; the prize wheel's nine slots; the egg; the task list with its detail panel
/// and row prefab. Buttons send their messages to the screen as the scene wires them.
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
        Application.RegisterScene("Ui", BuildActivityUi);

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
        ActObj<CommonActivityUI>(root.transform, "CommonActivityUI", ui =>
        {
            Transform t = ui.transform;
            ui.texArray = new Texture[] { Blank("4f00100b"), Blank("4f00100c"), Blank("4f00100d"), Blank("4f00100e") };
            ui.objBg2 = t.Find("bg2").GetComponent<UISprite>();
            string[] pageNames = { "InfoPage", "GiftPage", "RechargePage", "ExchangePage", "BoatPage" };
            Transform[] pages = new Transform[pageNames.Length];
            for (int n = 0; n < pages.Length; n++) pages[n] = t.Find(pageNames[n]);

            // info
            ui.textTopic = ActPart<TextMesh>(pages[0], "textTopic");
            ui.textTime = ActPart<TextMesh>(pages[0], "textTime");
            ui.textContent = ActPart<TextMesh>(pages[0], "textContent");
            ui.sprTextAnchor = ActPart<UISprite>(pages[0], "sprTextAnchor");
            ui.scrollBar = ActPart<UIScrollBar>(pages[0], "scrollBar");
            ui.draggableCamera = ActPart<UICamera>(pages[0], "draggableCamera");

            // the one-time gift pair and its buy button
            ui.textBuyTips = ActPart<TextMesh>(pages[1], "textBuyTips");
            ui.btnTimeLimitBuy = ActButton(pages[1], "btnTimeLimitBuy", ui.gameObject, "OnBtnClick");
            ui.textBtnBuy = ActPart<TextMesh>(ui.btnTimeLimitBuy.transform, "textBtnBuy");
            ui.timeLimitBuyItem01 = ActGift(pages[1], "timeLimitBuyItem01", ui.gameObject);
            ui.timeLimitBuyItem02 = ActGift(pages[1], "timeLimitBuyItem02", ui.gameObject);
            ui.textMoney1 = ActPart<TextMesh>(ui.timeLimitBuyItem01.transform, "textMoney1");
            ui.textMoney2 = ActPart<TextMesh>(ui.timeLimitBuyItem02.transform, "textMoney2");

            // recharge rows
            ui.textRechargedBone = ActPart<TextMesh>(pages[2], "textRechargedBone");
            ui.draggableCamera2 = ActPart<UIDraggableCamera>(pages[2], "draggableCamera2");
            ui.rechargeItemTf = pages[2].Find("rechargeItemTf");
            ui.rechargeItemPrefab = Resources.Load<GameObject>(ActRechargeRow);

            // exchange cards
            ui.textCurrentSpecial = ActPart<TextMesh>(pages[3], "textCurrentSpecial");
            ui.exchangeDraggableCam = ActPart<UIDraggableCamera>(pages[3], "exchangeDraggableCam");
            ui.tfExchage = pages[3].Find("tfExchage");
            ui.exchagePrefab = Resources.Load<GameObject>(ActExchangeCard);

            // the boat race: four boats, a tips button
            ui.textDragonBoatTopic = ActPart<TextMesh>(pages[4], "textDragonBoatTopic");
            ui.dragonBoatArray = new CommonActivityDragonBoatItem[4];
            for (int n = 0; n < 4; n++) ui.dragonBoatArray[n] = ActBoat(pages[4], "boat" + (n + 1));
            ActButton(pages[4], "btnTips", ui.gameObject, "ShowDragonBoatTips");

            // the tab headers open the pages
            ui.tabArray = new CommonActivityUITab[pages.Length];
            for (int n = 0; n < pages.Length; n++)
            {
                Transform page = pages[n];
                ui.tabArray[n] = ActObj<CommonActivityUITab>(t, "tab" + n, tab =>
                {
                    tab.text = ActPart<TextMesh>(tab.transform, "text");
                    tab.tabContent = page.gameObject;
                    ActWire(tab.gameObject, tab.gameObject, "OnTabClick");
                });
            }
            ui.textFirstTab = ui.tabArray[0].text;
            ui.textSecondTab = ui.tabArray[1].text;
            ui.textThirdTab = ui.tabArray[2].text;
            ui.textFourthTab = ui.tabArray[3].text;
            ui.textFifthTab = ui.tabArray[4].text;

            ActButton(t, "btnClose", ui.gameObject, "CloseUI");
        });
    }

    // a gift of the pair: its select mark, a click picks it
    private static CommonActivityTimeLimitBuyItem ActGift(Transform parent, string name, GameObject ui)
    {
        CommonActivityTimeLimitBuyItem gift = ActObj<CommonActivityTimeLimitBuyItem>(parent, name, null);
        ActWire(gift.gameObject, ui, "OnBtnClick");
        return gift;
    }

    // a boat: the boat (a click bets on it), its select mark, the award button and its place
    private static CommonActivityDragonBoatItem ActBoat(Transform parent, string name)
    {
        return ActObj<CommonActivityDragonBoatItem>(parent, name, boat =>
        {
            boat.objBoat = boat.transform.Find("objBoat").gameObject;
            ActWire(boat.objBoat, boat.gameObject, "OnClickBoat");
            boat.objBtnAward = ActButton(boat.transform, "objBtnAward", boat.gameObject, "OnClickBtnAward");
            boat.sprPosition = ActPart<UISprite>(boat.transform, "sprPosition");
        });
    }

    // A recharge row: its condition, three reward slots (icon and count), the received text and
    // the claim button.
    private static void BuildRechargeRow(GameObject go)
    {
        CommonActivityRechargeItem row = go.AddComponent<CommonActivityRechargeItem>();
        go.AddComponent<UIDragCamera>();
        Transform t = go.transform;
        row.textCondition = ActPart<TextMesh>(t, "textCondition");
        row.textSpecialNum = ActPart<TextMesh>(t, "textSpecialNum");
        row.textReceived = ActPart<TextMesh>(t, "textReceived");
        row.btnReceive = ActButton(t, "btnReceive", go, "OnClickBtn");
        row.btnReceive.AddComponent<UIButton>();
        row.textReceive = ActPart<TextMesh>(row.btnReceive.transform, "textReceive");
        row.tfItemArr = new Transform[3];
        row.utItemArr = new UITexture[3];
        row.txtItemArr = new TextMesh[3];
        for (int n = 0; n < 3; n++)
        {
            row.tfItemArr[n] = t.Find("item" + n);
            row.utItemArr[n] = ActPart<UITexture>(row.tfItemArr[n], "icon");
            row.txtItemArr[n] = ActPart<TextMesh>(row.tfItemArr[n], "num");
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
            card.itemIconArray[n] = ActPart<UITexture>(t, "item" + n + "/icon");
            card.itemNumArray[n] = ActPart<TextMesh>(t, "item" + n + "/num");
        }
        card.needItemIconArray = new UITexture[4];
        card.needItemNumArray = new TextMesh[4];
        card.needItemUnvalidNumArray = new TextMesh[4];
        for (int n = 0; n < 4; n++)
        {
            card.needItemIconArray[n] = ActPart<UITexture>(t, "need" + n + "/icon");
            card.needItemNumArray[n] = ActPart<TextMesh>(t, "need" + n + "/num");
            card.needItemUnvalidNumArray[n] = ActPart<TextMesh>(t, "need" + n + "/short");
        }
        card.textCanExchange = ActPart<TextMesh>(t, "textCanExchange");
        GameObject btn = ActButton(t, "btnExchange", go, "OnClickBtn");
        card.button = btn.AddComponent<UIButton>();
        card.textBtnExchange = ActPart<TextMesh>(btn.transform, "textBtnExchange");
    }

    // ---- the limited-time event ----

    // Three tabs (front page, sign-in, recharge) whose buttons send OnBtnClick; the sign-in and
    // recharge lists with their row prefabs; the bottom button (sign in / go recharge); the help
    // panel.
    private static void BuildActivity()
    {
        GameObject root = new GameObject("Activity");
        ActObj<ActivityUI>(root.transform, "ActivityUI", ui =>
        {
            Transform t = ui.transform;
            GameObject me = ui.gameObject;
            ui.m_btn_god = ActButton(t, "m_btn_god", me, "OnBtnClick");
            ui.m_tab_god = ActPart<UISprite>(ui.m_btn_god.transform, "tab");
            ui.m_lbl_god = ActPart<TextMesh>(ui.m_btn_god.transform, "text");
            ui.m_btn_reg = ActButton(t, "m_btn_reg", me, "OnBtnClick");
            ui.m_tab_register = ActPart<UISprite>(ui.m_btn_reg.transform, "tab");
            ui.m_tab_reg = ActPart<TextMesh>(ui.m_btn_reg.transform, "text");
            ui.m_btn_rch = ActButton(t, "m_btn_rch", me, "OnBtnClick");
            ui.m_tab_recharge = ActPart<UISprite>(ui.m_btn_rch.transform, "tab");
            ui.m_tab_rch = ActPart<TextMesh>(ui.m_btn_rch.transform, "text");
            ui.m_btn_close = ActButton(t, "m_btn_close", me, "OnBtnClick");
            ui.m_btn_register = ActButton(t, "m_btn_register", me, "OnBtnClick");
            ui.m_lbl_register = ActPart<TextMesh>(ui.m_btn_register.transform, "text");
            ui.m_btn_help = ActButton(t, "m_btn_help", me, "OnBtnClick");

            ui.m_panel_help = t.Find("m_panel_help").gameObject;
            Transform help = ui.m_panel_help.transform;
            ui.m_btn_closehelp = ActButton(help, "m_btn_closehelp", me, "OnBtnClick");
            ui.m_lbl_act_direction = ActPart<TextMesh>(help, "m_lbl_act_direction");
            ui.m_lbl_act_direction1 = ActPart<TextMesh>(help, "m_lbl_act_direction1");
            ui.m_lbl_act_direction2 = ActPart<TextMesh>(help, "m_lbl_act_direction2");
            ui.m_lbl_time = ActPart<TextMesh>(help, "m_lbl_time");
            ui.m_lbl_act_time = ActPart<TextMesh>(help, "m_lbl_act_time");
            ui.m_panel_help.SetActive(false);

            ui.objGod = t.Find("objGod").gameObject;
            ui.txt_god_tips = ActPart<TextMesh>(ui.objGod.transform, "txt_god_tips");
            ui.txt_god_time = ActPart<TextMesh>(ui.objGod.transform, "txt_god_time");
            ui.txt_god_content = ActPart<TextMesh>(ui.objGod.transform, "txt_god_content");
            ui.sprTextAnchor = ActPart<UISprite>(ui.objGod.transform, "sprTextAnchor");
            ui.objRegister = t.Find("objRegister").gameObject;
            ui.txtRegisterDays = ActPart<TextMesh>(ui.objRegister.transform, "txtRegisterDays");
            ui.objRecharge = t.Find("objRecharge").gameObject;
            ui.txtRechargeBones = ActPart<TextMesh>(ui.objRecharge.transform, "txtRechargeBones");
            ui.m_top_notice = new[] { ui.objRegister, ui.objRecharge };

            // the two lists (1 sign-in, 2 recharge) and their rows
            ui._draggableCam = ActPart<UIDraggableCamera>(t, "_draggableCam");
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
        row.m_direction = ActPart<TextMesh>(go.transform, "lbl_direction");
        row.m_btn_receive = BuildReceiveButton(go.transform);
        row.m_awardParent = go.transform.Find("awards");
        row.m_awardPrefab = Resources.Load<GameObject>(ActAwardIcon);
    }

    private static void BuildTopUpRow(GameObject go)
    {
        ActivityRechargeItemUI row = go.AddComponent<ActivityRechargeItemUI>();
        go.AddComponent<UIDragCamera>();
        row.m_direction = ActPart<TextMesh>(go.transform, "lbl_direction");
        row.m_btn_receive = BuildReceiveButton(go.transform);
        row.m_awardParent = go.transform.Find("awards");
        row.m_awardPrefab = Resources.Load<GameObject>(ActAwardIcon);
        row.m_awardSmallPrefab = Resources.Load<GameObject>(ActAwardSmallIcon);
    }

    private static GameObject BuildReceiveButton(Transform row)
    {
        GameObject btn = row.Find("Btn_receive").gameObject;
        btn.AddComponent<BoxCollider>();
        btn.AddComponent<UIButtonMessage>().functionName = "OnReceiveAward";
        btn.transform.Find("Background").GetComponent<UISprite>();
        TextMesh label = ActPart<TextMesh>(btn.transform, "lbl_receive");
        label.GetComponent<MeshRenderer>().materials = new[] { new Material(Shader.Find("Diffuse")), new Material(Shader.Find("Diffuse")) };
        return btn;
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
        ActObj<NActivity>(root.transform, "NActivity", ui =>
        {
            Transform t = ui.transform;
            ui.m_btn_start = ActButton(t, "m_btn_start", ui.gameObject, "OnBtnClick");
            ui.text_btn_start = ActPart<TextMesh>(ui.m_btn_start.transform, "text_btn_start");
            ui.m_btn_close = ActButton(t, "m_btn_close", ui.gameObject, "OnBtnClick");
            ui.m_btn_coin = ActButton(t, "m_btn_coin", ui.gameObject, "OnBtnClick");
            ui.text_btn_coin = ActPart<TextMesh>(ui.m_btn_coin.transform, "text_btn_coin");
            ui.cursorTf = t.Find("cursor");
            ui.itemArray = new NActivityItem[9];
            for (int n = 0; n < 9; n++)
                ui.itemArray[n] = ActObj<NActivityItem>(t, "item" + (n + 1), slot => slot.itemIcon = ActPart<UITexture>(slot.transform, "icon"));
        });
    }

    // ---- the egg ----

    // The egg (a click shakes it), its texts and the close button.
    private static void BuildNActEgg()
    {
        GameObject root = new GameObject("NActEgg");
        ActObj<NActEgg>(root.transform, "NActEgg", ui =>
        {
            ui.tfEgg = ui.transform.Find("tfEgg");
            ui.tfEgg.GetComponent<UISprite>();
            ActWire(ui.tfEgg.gameObject, ui.gameObject, "OnClickEgg");
            ActButton(ui.transform, "btnClose", ui.gameObject, "OnClickClose");
        });
    }

    // ---- tasks ----

    // The list (rows from the row prefab, dragged by the list's camera), the detail panel of a
    // task, the title and the exit button.
    private static void BuildTaskUI()
    {
        GameObject root = new GameObject("TaskUI");
        ActObj<TaskUI>(root.transform, "TaskUI", ui =>
        {
            Transform t = ui.transform;
            ui.m_listView = t.Find("m_listView").gameObject;
            ui.m_itemParent = ui.m_listView.transform.Find("m_itemParent");
            ui.m_camera = ActPart<UIDraggableCamera>(ui.m_listView.transform, "m_camera");
            ui.m_taskItemPrefab = Resources.Load<GameObject>(ActTaskRow);
            ui.m_taskInfoUI = ActObj<TaskInfo>(t, "TaskInfo", info =>
            {
                Transform panel = info.transform.Find("panel");
                info.m_spriteBg1 = ActPart<UISprite>(info.transform, "bg1");
                info.m_panel = panel.gameObject;
                info.m_txtName = ActPart<TextMesh>(panel, "lbl_name");
                info.m_txtDes = ActPart<TextMesh>(panel, "lbl_des");
                info.m_txtProgress = ActPart<TextMesh>(panel, "lbl_progress");
                info.m_txtAward = ActPart<TextMesh>(panel, "lbl_award");
                info.m_btnBack = panel.Find("btn_back").gameObject;
                info.m_btnCommit = panel.Find("btn_commit").gameObject;
            });
            ActButton(t, "btnExit", ui.gameObject, "OnClickExit");
        });
    }

    // ---- the award notice ----

    // The toolbars' scene as BuildUi builds it, and beside the toolbars the notice of an
    // achievement reached: title, text, the award's picture, the OK and close buttons.
    private static void BuildActivityUi()
    {
        BuildUi();
        GameObject[] roots = EngineLoop.Roots();
        Transform ui = null;
        foreach (GameObject r in roots) if (r.name == "Ui") ui = r.transform;
        ActObj<AwardTip>(ui, "AwardTip", tip =>
        {
            Transform t = tip.transform;
            tip.txt_title = ActPart<TextMesh>(t, "txt_title");
            tip.txt_content = ActPart<TextMesh>(t, "txt_content");
            tip.pic = ActPart<UITexture>(t, "pic");
            tip.pic.material = new Material(Shader.Find("Unlit/Transparent Colored"));
            GameObject mid = ActButton(t, "btnMid", tip.gameObject, "OnClickMid");
            tip.txt_btnMid = ActPart<TextMesh>(mid.transform, "txt_btnMid");
            ActButton(t, "btnClose", tip.gameObject, "OnClose");
        });
    }

    // ---- helpers ----

    // A child holding a script: the fields the scene wires are set first, the rest is blank scene
    // content, then it wakes.
    private static T ActObj<T>(Transform parent, string name, Action<T> wire) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(false);
        T c = go.AddComponent<T>();
        if (wire != null) wire(c);
        SceneContent.Fill(c);
        go.SetActive(true);
        return c;
    }

    // a component on the child at path (made when missing)
    private static T ActPart<T>(Transform parent, string path) where T : Component
    {
        return parent.Find(path).GetComponent<T>();
    }

    // a clickable child whose click sends function to target
    private static GameObject ActButton(Transform parent, string name, GameObject target, string function)
    {
        GameObject go = parent.Find(name).gameObject;
        ActWire(go, target, function);
        return go;
    }

    // a click on go sends function (with go) to target
    private static void ActWire(GameObject go, GameObject target, string function)
    {
        if (go.GetComponents<Collider>().Length == 0) go.AddComponent<BoxCollider>();
        UIButtonMessage msg = go.AddComponent<UIButtonMessage>();
        msg.target = target;
        msg.functionName = function;
    }
}
