using System;
using UnityEngine;

/// <summary>
/// The club's two scenes as their scene files hold them: "CreateFamily" (the club list, the
/// create panel and the full-screen close button) and "Family" (the main page and, beside it, its
/// panels), with the buttons wired to the screens' methods by UIButtonMessage as NGUI scenes wire
/// them, and the row prefabs the lists clone.
/// </summary>
public static partial class GameStart
{
    private static void RegisterScenes_Family()
    {
        Application.RegisterScene("CreateFamily", BuildFamCreateFamily);
        Application.RegisterScene("Family", BuildFamFamily);
        Resources.RegisterPrefab(FamHFamilyItem, FamFillHFamilyItem);
        Resources.RegisterPrefab(FamFItemEvent, FamFillFItemEvent);
        Resources.RegisterPrefab(FamFDItemEvent, FamFillFDItemEvent);
        Resources.RegisterPrefab(FamFShopItem, FamFillFShopItem);
    }

    // prefabs the scenes' list fields point at
    private const string FamHFamilyItem = "Family/prefab/HFamilyItem";
    private const string FamFItemEvent = "Family/prefab/FItemEvent";
    private const string FamFDItemEvent = "Family/prefab/FDItemEvent";
    private const string FamFShopItem = "Family/prefab/FShopItem";

    // ---- CreateFamily: the club list ----
    private static void BuildFamCreateFamily()
    {
        GameObject root = new GameObject("CreateFamily");
        root.SetActive(false);
        SceneContent.Add(root, typeof(FamilyHomePageUI));
        Transform r = root.transform;

        BgClose bgClose = (BgClose)FamObj(r, "BgClose", typeof(BgClose), true, c =>
        {
            BgClose bg = (BgClose)c;
            bg.close = FamButton(c.transform, "close", c.gameObject, "Close");
        });

        // the list: its own root with the camera that drags it and the grid of rows
        Transform listRoot = FamChild(r, "listViewRoot");
        UIDraggableCamera cam = FamChild(listRoot, "moveCamera").gameObject.AddComponent<UIDraggableCamera>();
        Transform listView = FamChild(listRoot, "listView");
        UIGrid grid = listView.gameObject.AddComponent<UIGrid>();
        grid.arrangement = UIGrid.Arrangement.Vertical;
        grid.cellHeight = 105;

        CreateFamilyUI create = (CreateFamilyUI)FamObj(r, "CreateFamilyUI", typeof(CreateFamilyUI), false, c =>
        {
            CreateFamilyUI ui = (CreateFamilyUI)c;
            ui.yx_inputName = FamInput(c.transform, "yx_inputName");
            ui.t_createButton = FamButton(c.transform, "t_createButton", c.gameObject, "CreateFamily");
            ui.txt_cbutton = FamText(ui.t_createButton, "txt_cbutton");
            FamButton(c.transform, "btn_close", c.gameObject, "Close");
        });

        FamObj(r, "HomePageUI", typeof(HomePageUI), true, c =>
        {
            HomePageUI page = (HomePageUI)c;
            GameObject me = c.gameObject;
            page.t_CreateFamilyUI = create.transform;
            page.t_listViewRoot = listRoot;
            page.t_listView = listView;
            page.moveCamera = cam;
            page.bgClose = bgClose;
            page.prefab = Resources.Load<GameObject>(FamHFamilyItem);
            page.yx_search = FamInput(c.transform, "yx_search");
            page.t_search = FamButton(c.transform, "t_search", me, "ClickButtons");
            page.t_join = FamButton(c.transform, "t_join", me, "ClickButtons");
            page.txt_join = FamText(page.t_join, "txt_join");
            page.t_create = FamButton(c.transform, "t_create", me, "ClickButtons");
            page.txt_create = FamText(page.t_create, "txt_create");
            page.t_more = FamButton(c.transform, "t_more", me, "GetMore");
            page.txt_more = FamText(page.t_more, "txt_more");
            FamArrows(c.transform, me);
        });
        root.SetActive(true);
    }

    // a row of the club list
    private static void FamFillHFamilyItem(GameObject go)
    {
        HFamilyItem item = go.AddComponent<HFamilyItem>();
        item.t_selectedbg = go.transform.Find("selectedbg");
        item.txt_lv = FamText(go.transform, "txt_lv");
        item.txt_name = FamText(go.transform, "txt_name");
        item.txt_leadername = FamText(go.transform, "txt_leadername");
        item.txt_dognum = FamText(go.transform, "txt_dognum");
        item.txt_money = FamText(go.transform, "txt_money");
        item.photo = go.transform.Find("photo").GetComponent<UITexture>();
        item.bg = go.transform.Find("bg").GetComponent<UISprite>();
        item.mat = FamMat("photo");
        go.GetComponent<BoxCollider>();
        go.GetComponent<UIDragCamera>();
        go.GetComponent<UIButtonMessage>().functionName = "ClickItem";
    }

    // ---- Family: the club's main page and its panels ----
    private static void BuildFamFamily()
    {
        GameObject root = new GameObject("Family");
        root.SetActive(false);
        SceneContent.Add(root, typeof(FamilyUI));
        Transform r = root.transform;

        // the message list: its own root with the camera that drags it and the grid of rows
        Transform listRoot = FamChild(r, "listViewRoot");
        UIDraggableCamera cam = FamChild(listRoot, "moveCamera").gameObject.AddComponent<UIDraggableCamera>();
        Transform listParent = FamChild(listRoot, "listViewParent");
        UIGrid grid = listParent.gameObject.AddComponent<UIGrid>();
        grid.arrangement = UIGrid.Arrangement.Vertical;
        grid.cellHeight = 80;
        // the scene holds the three rows the page always shows
        for (int n = 0; n < 3; n++)
            ((GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>(FamFItemEvent))).transform.SetParent(listParent, false);

        Transform juanxian = FamObj(r, "FJuanXianUI", typeof(FJuanXianUI), false, c =>
        {
            FJuanXianUI ui = (FJuanXianUI)c;
            ui.yx_input = FamInput(c.transform, "yx_input");
            ui.btn_ok = FamButton(c.transform, "btn_ok", c.gameObject, "Clickbuttons");
            ui.txt_ok = FamText(ui.btn_ok, "txt_ok");
            ui.btn_cancel = FamButton(c.transform, "btn_cancel", c.gameObject, "Clickbuttons");
            ui.txt_cancel = FamText(ui.btn_cancel, "txt_cancel");
            ui.btn_close = FamButton(c.transform, "btn_close", c.gameObject, "Clickbuttons");
        }).transform;

        Transform look = FamObj(r, "FMemberLookUI", typeof(FMemberLookUI), false, c =>
        {
            FMemberLookUI ui = (FMemberLookUI)c;
            ui.t_lastPage = FamButton(c.transform, "t_lastPage", c.gameObject, "ShowLastPage");
            ui.t_nextPage = FamButton(c.transform, "t_nextPage", c.gameObject, "ShowNextPage");
            FamButton(c.transform, "btn_close", c.gameObject, "Close");
            ui.t_itemParent = FamChild(c.transform, "t_itemParent");
            for (int n = 0; n < FMemberLookUI.OnePageSize; n++)
                FamMemberRow(ui.t_itemParent, "item" + n, c.gameObject);
        }).transform;

        Transform members = FamObj(r, "FMembermgrUI", typeof(FMembermgrUI), false, null).transform;
        Transform storage = FamObj(r, "FStorageUI", typeof(FStorageUI), false, null).transform;

        Transform devices = FamObj(r, "FDeviceMgrUI", typeof(FDeviceMgrUI), false, c =>
        {
            FDeviceMgrUI ui = (FDeviceMgrUI)c;
            GameObject me = c.gameObject;
            ui.t_tabStorage = FamButton(c.transform, "t_tabStorage", me, "ClickTabBtn");
            ui.txt_tabStroage = FamText(ui.t_tabStorage, "txt_tabStroage");
            FamChild(ui.t_tabStorage, "bg").gameObject.AddComponent<UISlicedSprite>();
            ui.t_tabShop = FamButton(c.transform, "t_tabShop", me, "ClickTabBtn");
            ui.txt_tabShop = FamText(ui.t_tabShop, "txt_tabShop");
            FamChild(ui.t_tabShop, "bg").gameObject.AddComponent<UISlicedSprite>();
            ui.t_modifyOk = FamButton(c.transform, "t_modifyOk", me, "ClickOk");
            ui.txt_modifyOk = FamText(ui.t_modifyOk, "txt_modifyOk");
            FamButton(c.transform, "btn_close", me, "Close");
            FamArrows(c.transform, me);
            Transform lr = FamChild(c.transform, "listViewRoot");
            ui.t_listViewRoot = lr;
            ui.moveCamera = FamChild(lr, "moveCamera").gameObject.AddComponent<UIDraggableCamera>();
            ui.t_listView = FamChild(lr, "listView");
            UIGrid g = ui.t_listView.gameObject.AddComponent<UIGrid>();
            g.arrangement = UIGrid.Arrangement.Vertical;
            g.cellHeight = 60;
            ui.prefab = Resources.Load<GameObject>(FamFDItemEvent);
            // the scene holds a row for each of the five levels
            for (int n = 1; n <= FDeviceMgrMsg.MAX_LV; n++)
            {
                GameObject row = (GameObject)UnityEngine.Object.Instantiate(ui.prefab);
                row.name = "lv" + n;
                row.transform.SetParent(ui.t_listView, false);
            }
        }).transform;

        // the management menu and, beside it, the panels it opens
        Transform posts = FamObj(r, "FPostMgrUI", typeof(FPostMgrUI), false, null).transform;
        Transform upgrade = FamObj(r, "FUpgradeUI", typeof(FUpgradeUI), false, null).transform;
        Transform assign = FamObj(r, "FamilyAssignUI", typeof(FamilyAssignUI), false, null).transform;
        Transform mgr = FamObj(r, "FamilyMgrUI", typeof(FamilyMgrUI), false, c =>
        {
            FamilyMgrUI ui = (FamilyMgrUI)c;
            ui.t_FPostMgrUI = posts;
            ui.t_FUpgradeUI = upgrade;
            ui.t_FamilyAssignUI = assign;
        }).transform;

        Transform delcare = FamObj(r, "FDelcareUI", typeof(FDelcareUI), false, c =>
        {
            FDelcareUI ui = (FDelcareUI)c;
            ui.btn_ok = FamButton(c.transform, "btn_ok", c.gameObject, "ClickBtn");
            ui.txt_btn = FamText(ui.btn_ok, "txt_btn");
            ui.yx_input = FamInput(c.transform, "yx_input");
            ui.yxInputName = FamInput(c.transform, "yxInputName");
            FamButton(c.transform, "btn_close", c.gameObject, "Close");
        }).transform;

        Transform info = FamObj(r, "FInfoMgrUI", typeof(FInfoMgrUI), false, c =>
        {
            FInfoMgrUI ui = (FInfoMgrUI)c;
            ui.tfDelcareUI = delcare;
            ui.uiPhoto = FamChild(c.transform, "uiPhoto").gameObject.AddComponent<UITexture>();
            ui.uiPhoto.material = FamMat("uiPhoto");
            FamButton(c.transform, "btn_modifyXY", c.gameObject, "OnModifyXY");
            FamButton(c.transform, "btn_modifyGG", c.gameObject, "OnModifyGG");
            FamButton(c.transform, "btn_modifyName", c.gameObject, "OnModifyFName");
            FamButton(c.transform, "btn_close", c.gameObject, "Close");
        }).transform;

        Transform tree = FamObj(r, "FamilyTreeUI", typeof(FamilyTreeUI), false, c => FamWireTree((FamilyTreeUI)c)).transform;

        FamObj(r, "FMainPageUI", typeof(FMainPageUI), true, c =>
        {
            FMainPageUI page = (FMainPageUI)c;
            GameObject me = c.gameObject;
            page.t_FStorageUI = storage;
            page.t_FMemberLookUI = look;
            page.t_FMemberMgrUI = members;
            page.tfFInfoMgrUI = info;
            page.t_FJuanXianUI = juanxian;
            page.t_FDeviceMgrUI = devices;
            page.t_FamilyMgrUI = mgr;
            page.t_FamilyTreeUI = tree;
            page.t_lsitViewRoot = listRoot;
            page.t_listViewParent = listParent;
            page.moveCamera = cam;
            page.prefab = Resources.Load<GameObject>(FamFItemEvent);
            page.goShopItem = Resources.Load<GameObject>(FamFShopItem);

            // the page's content, hidden while the tree shows
            Transform p = FamChild(c.transform, "parent");
            page.t_parent = p;
            page.photo = FamButton(p, "photo", me, "UploadFPhoto").gameObject.AddComponent<UITexture>();
            page.photo.material = FamMat("photo");
            page.btn_look = FamButton(p, "btn_look", me, "Clickbuttons");
            page.btn_fjuanxian = FamButton(p, "btn_fjuanxian", me, "Clickbuttons");
            page.txt_bjuanxian = FamText(page.btn_fjuanxian, "txt_bjuanxian");
            page.btn_fsheshimgr = FamButton(p, "btn_fsheshimgr", me, "Clickbuttons");
            page.txt_bsheshimgr = FamText(page.btn_fsheshimgr, "txt_bsheshimgr");
            page.btn_fmembermgr = FamButton(p, "btn_fmembermgr", me, "Clickbuttons");
            page.txt_bmembermgr = FamText(page.btn_fmembermgr, "txt_bmembermgr");
            page.btn_fchenghao = FamButton(p, "btn_fchenghao", me, "Clickbuttons");
            page.txt_bchenghao = FamText(page.btn_fchenghao, "txt_bchenghao");
            page.btn_fshop = FamButton(p, "btn_fshop", me, "Clickbuttons");
            page.txt_bshop = FamText(page.btn_fshop, "txt_bshop");
            page.btn_fstorage = FamButton(p, "btn_fstorage", me, "Clickbuttons");
            page.txt_bstorage = FamText(page.btn_fstorage, "txt_bstorage");
            page.btn_fmgr = FamButton(p, "btn_fmgr", me, "Clickbuttons");
            page.txt_bmgr = FamText(page.btn_fmgr, "txt_bmgr");
            page.btn_fexit = FamButton(p, "btn_fexit", me, "Clickbuttons");
            page.txt_bexit = FamText(page.btn_fexit, "txt_bexit");
            page.btn_lvmsg = FamButton(p, "btn_lvmsg", me, "LvMsgToFamily");
            page.txt_blvmsg = FamText(page.btn_lvmsg, "txt_blvmsg");
            page.btn_more = FamButton(p, "btn_more", me, "GetMore");
            page.txt_more = FamText(page.btn_more, "txt_more");
            // the tabs: messages, news, bulletin
            page.btn_flvmsgpage = FamButton(p, "btn_flvmsgpage", me, "Clickbuttons");
            page.btn_fneweventpage = FamButton(p, "btn_fneweventpage", me, "Clickbuttons");
            page.btn_fbroadcastpage = FamButton(p, "btn_fbroadcastpage", me, "Clickbuttons");
            page.t_gonggao = FamChild(p, "t_gonggao");
            page.txt_gonggao = FamText(page.t_gonggao, "txt_gonggao");
            page.btn_lastOne = FamButton(p, "btn_lastOne", me, "LastOne");
            page.btn_nextOne = FamButton(p, "btn_nextOne", me, "NextOne");
            page.btn_lastPage = FamButton(p, "btn_lastPage", me, "LastPage");
            page.btn_nextPage = FamButton(p, "btn_nextPage", me, "NextPage");
            page.tfMainRight = FamChild(p, "tfMainRight");
            foreach (string n in new[] { "txt_title", "txt_flv", "txt_fname", "txt_fleaderName", "txt_fmoney", "txt_ffix", "txt_fmembers", "txt_fpaihang", "txt_fgongxiang" })
                typeof(FMainPageUI).GetField(n).SetValue(page, FamText(p, n));

            // the club shop, in place of the right side while it shows
            page.tfShop = FamChild(c.transform, "tfShop");
            page.tfShopItemsParent = FamChild(page.tfShop, "tfShopItemsParent");
            page.txtShopDes = FamText(page.tfShop, "txtShopDes");
            page.txtShopTitle = FamText(page.tfShop, "txtShopTitle");
            page.txtRmbMoney = FamText(page.tfShop, "txtRmbMoney");
            page.txtBindMoney = FamText(page.tfShop, "txtBindMoney");
        });
        root.SetActive(true);
    }

    // a row of the member list
    private static void FamMemberRow(Transform parent, string name, GameObject list)
    {
        Transform row = FamButton(parent, name, list, "ClickItem");
        FMItemEvent ev = row.gameObject.AddComponent<FMItemEvent>();
        ev.txt_name = FamText(row, "txt_name");
        ev.txt_lv = FamText(row, "txt_lv");
        ev.txt_juanxian = FamText(row, "txt_juanxian");
        ev.txt_zhiwei = FamText(row, "txt_zhiwei");
        ev.bg = FamChild(row, "bg").gameObject.AddComponent<UISprite>();
        ev.t_visit = FamButton(row, "t_visit", row.gameObject, "Visit");
        ev.txt_visit = FamText(ev.t_visit, "txt_visit");
    }

    // a row of the message list
    private static void FamFillFItemEvent(GameObject go)
    {
        FItemEvent item = go.AddComponent<FItemEvent>();
        item.photo = go.transform.Find("photo").GetComponent<UITexture>();
        item.txt_content = FamText(go.transform, "txt_content");
        item.txt_time = FamText(go.transform, "txt_time");
        item.btn_visit = FamButton(go.transform, "btn_visit", go, "ClickButtons");
        item.txt_visit = FamText(item.btn_visit, "txt_visit");
        item.btn_see = FamButton(go.transform, "btn_see", go, "ClickButtons");
        item.txt_see = FamText(item.btn_see, "txt_see");
        item.mat = FamMat("photo");
        item.bg = go.transform.Find("bg").GetComponent<UISprite>();
        go.GetComponent<BoxCollider>();
        go.GetComponent<UIDragCamera>();
        go.GetComponent<UIButtonMessage>().functionName = "ClickItem";
    }

    // a level row of the facility thresholds
    private static void FamFillFDItemEvent(GameObject go)
    {
        FDItemEvent item = go.AddComponent<FDItemEvent>();
        item.yx_input = FamInput(go.transform, "yx_input");
        item.txt_lv = FamText(go.transform, "txt_lv");
        item.txt_juanxian = FamText(go.transform, "txt_juanxian");
        item.bg = go.transform.Find("bg").GetComponent<UISprite>();
        go.GetComponent<UIDragCamera>();
    }

    // a slot of the club shop: a click on it buys the item
    private static void FamFillFShopItem(GameObject go)
    {
        FShopItem item = go.AddComponent<FShopItem>();
        item.ttIcon = go.transform.Find("ttIcon").GetComponent<UITexture>();
        item.txtMoney = FamText(go.transform, "txtMoney");
        item.spSaleOut = go.transform.Find("spSaleOut").GetComponent<UISprite>();
        item.spSaleOut.gameObject.SetActive(false);
        go.GetComponent<BoxCollider>();
        go.GetComponent<UIButtonMessage>().functionName = "OnClickItem";
    }

    // the tree: its five clouds, the water and harvest buttons each in their own area, the rules
    private static void FamWireTree(FamilyTreeUI ui)
    {
        GameObject me = ui.gameObject;
        Type t = typeof(FamilyTreeUI);
        System.Reflection.BindingFlags f = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
        Transform bottom = FamChild(ui.transform, "objBottom");
        t.GetField("objBottom", f).SetValue(ui, bottom.gameObject);
        t.GetField("btnWater", f).SetValue(ui, FamButton(FamChild(bottom, "waterArea"), "btnWater", me, "OnClickBtns").gameObject);
        t.GetField("btnGet", f).SetValue(ui, FamButton(FamChild(bottom, "getArea"), "btnGet", me, "OnClickBtns").gameObject);
        t.GetField("btnClose", f).SetValue(ui, FamButton(ui.transform, "btnClose", me, "OnClickBtns").gameObject);
        t.GetField("btnInfo", f).SetValue(ui, FamButton(ui.transform, "btnInfo", me, "OnClickBtns").gameObject);
        Transform rule = FamChild(ui.transform, "objRuleUI");
        t.GetField("objRuleUI", f).SetValue(ui, rule.gameObject);
        t.GetField("btnRuleConfirm", f).SetValue(ui, FamButton(rule, "btnRuleConfirm", me, "OnClickBtns").gameObject);
        TweenPosition[] clouds = new TweenPosition[5];
        Transform sky = FamChild(ui.transform, "clouds");
        for (int n = 0; n < clouds.Length; n++) clouds[n] = FamChild(sky, "cloud" + n).gameObject.AddComponent<TweenPosition>();
        t.GetField("cloudTps", f).SetValue(ui, clouds);
    }

    // ---- helpers ----
    /// <summary>A child holding a script: wired first, the rest of its fields blank, then shown or hidden.</summary>
    private static Component FamObj(Transform parent, string name, Type script, bool active, Action<Component> wire)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(false);
        Component c = go.AddComponent(script);
        if (wire != null) wire(c);
        // a field hidden from the inspector is not filled by the scene file: it stays null
        System.Collections.Generic.List<System.Reflection.FieldInfo> hidden = new System.Collections.Generic.List<System.Reflection.FieldInfo>();
        foreach (System.Reflection.FieldInfo f in script.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            if (f.IsDefined(typeof(HideInInspector), false) && f.GetValue(c) == null) hidden.Add(f);
        SceneContent.Fill(c);
        foreach (System.Reflection.FieldInfo f in hidden)
        {
            object v = f.GetValue(c);
            f.SetValue(c, null);
            GameObject blank = v is GameObject ? (GameObject)v : v is Component ? ((Component)v).gameObject : null;
            if (blank != null && blank != go) UnityEngine.Object.DestroyImmediate(blank);
        }
        go.SetActive(active);
        return c;
    }

    private static Transform FamChild(Transform parent, string name)
    {
        return parent.Find(name);
    }

    private static TextMesh FamText(Transform parent, string name)
    {
        return parent.Find(name).GetComponent<TextMesh>();
    }

    /// <summary>A button: a collider whose click NGUI's UIButtonMessage sends to target's method.</summary>
    private static Transform FamButton(Transform parent, string name, GameObject target, string method)
    {
        Transform t = parent.Find(name);
        t.GetComponent<BoxCollider>();
        UIButtonMessage msg = t.GetComponent<UIButtonMessage>();
        msg.target = target;
        msg.functionName = method;
        return t;
    }

    /// <summary>An input field: its label and the collider that brings up the keyboard.</summary>
    private static YxInput FamInput(Transform parent, string name)
    {
        Transform t = parent.Find(name);
        YxInput input = t.GetComponent<YxInput>() ?? t.gameObject.AddComponent<YxInput>();
        input.label = FamText(t, "label");
        t.GetComponent<BoxCollider>();
        return input;
    }

    // the arrows that scroll a list by one row or one page
    private static void FamArrows(Transform parent, GameObject target)
    {
        FamButton(parent, "btn_lastOne", target, "LastOne");
        FamButton(parent, "btn_nextOne", target, "NextOne");
        FamButton(parent, "btn_lastPage", target, "LastPage");
        FamButton(parent, "btn_nextPage", target, "NextPage");
    }

    private static Material FamMat(string name)
    {
        Material m = new Material(Shader.Find("Unlit/Transparent Colored"));
        m.name = name;
        return m;
    }
}
