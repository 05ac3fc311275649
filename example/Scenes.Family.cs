/*
 * Builds the club's two screens, CreateFamily and Family, in code. Each builder makes an inactive
 * root, attaches the screen script, finds the named children and wires them into the scripts'
 * fields, and activates the root only at the end. Panels are built before the page or menu that
 * holds their transforms, so each page lambda gets references that already exist. Every list has
 * the same FamList shape: a listViewRoot, a draggable camera and a vertical UIGrid. Each row
 * prefab path is registered with the method that fills its row.
 */
using System;
using UnityEngine;

/// <summary>
/// The club's two scenes as their scene files hold them: "CreateFamily" (the club list, the
/// create panel and the full-screen close button) and "Family" (the main page and, beside it, its
/// panels and its own full-screen close button), with the buttons wired to the screens' methods by
/// UIButtonMessage as NGUI scenes wire them, and the row prefabs the lists clone.
/// </summary>
public static partial class GameStart
{
    /// <summary>
    /// Registers the two scene builders under the names the screens are opened by. It also pairs
    /// each row-prefab path with its fill method, using the same constants that the Resources.Load
    /// calls further down use, so registration and loading cannot drift apart.
    /// </summary>
    private static void RegisterScenes_Family()
    {
        Application.RegisterScene("CreateFamily", BuildCreateFamily);
        Application.RegisterScene("Family", BuildFamily);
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
    private static void BuildCreateFamily()
    {
        GameObject root = new GameObject("CreateFamily");
        // The root stays inactive while it is wired. Unity defers Awake and OnEnable of components
        // under an inactive object, so the scripts only start once every field below is set.
        root.SetActive(false);
        SceneContent.Add(root, typeof(FamilyHomePageUI));
        Transform r = root.transform;

        // The close button is built first so that its BgClose can be handed to the page below.
        BgClose bgClose = FamBgClose(r);

        // the list
        Transform listRoot;
        UIDraggableCamera cam;
        // Finds listViewRoot among root's direct children and lays the listView grid out in rows
        // 105 high. listRoot and cam come back through the out parameters for the page.
        Transform listView = FamList(r, "listView", 105, out listRoot, out cam);

        // The create panel is built before HomePageUI because the page's lambda reads
        // create.transform. Like the other panels it gets false as Obj's flag, while the page
        // itself gets true.
        CreateFamilyUI create = (CreateFamilyUI)Obj(r, "CreateFamilyUI", typeof(CreateFamilyUI), false, c =>
        {
            CreateFamilyUI ui = (CreateFamilyUI)c;
            ui.yx_inputName = FamInput(c.transform, "yx_inputName");
            // The create button sends CreateFamily to the panel's own object and hands back its
            // label through txt_cbutton.
            ui.t_createButton = Button(c.transform, "t_createButton", c.gameObject, "CreateFamily", "txt_cbutton", out ui.txt_cbutton);
            Button(c.transform, "btn_close", c.gameObject, "Close");
        });

        Obj(r, "HomePageUI", typeof(HomePageUI), true, c =>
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
            // Search, join and create all send ClickButtons to the page, so the page tells them
            // apart by the button. More sends GetMore instead.
            page.t_search = Button(c.transform, "t_search", me, "ClickButtons");
            page.t_join = Button(c.transform, "t_join", me, "ClickButtons", "txt_join", out page.txt_join);
            page.t_create = Button(c.transform, "t_create", me, "ClickButtons", "txt_create", out page.txt_create);
            page.t_more = Button(c.transform, "t_more", me, "GetMore", "txt_more", out page.txt_more);
            FamArrows(c.transform, me);
        });
        // Activating the root last starts the scripts with everything wired (see the
        // SetActive(false) above).
        root.SetActive(true);
    }

    // a row of the club list
    private static void FamFillHFamilyItem(GameObject go)
    {
        // Fills a club-list row. The named children (selectedbg, the five texts, photo, bg) and
        // the UIButtonMessage must already be on the prefab; this only reads them.
        HFamilyItem item = go.AddComponent<HFamilyItem>();
        item.t_selectedbg = go.transform.Find("selectedbg");
        item.txt_lv = Part<TextMesh>(go.transform, "txt_lv");
        item.txt_name = Part<TextMesh>(go.transform, "txt_name");
        item.txt_leadername = Part<TextMesh>(go.transform, "txt_leadername");
        item.txt_dognum = Part<TextMesh>(go.transform, "txt_dognum");
        item.txt_money = Part<TextMesh>(go.transform, "txt_money");
        item.photo = go.transform.Find("photo").GetComponent<UITexture>();
        item.bg = go.transform.Find("bg").GetComponent<UISprite>();
        // FamMat returns a new Material on each call, so every row instance gets its own photo
        // material rather than a shared one.
        item.mat = FamMat("photo");
        go.GetComponent<BoxCollider>();
        go.GetComponent<UIDragCamera>();
        // Only the message name is set here. The component's target stays as the prefab has it.
        go.GetComponent<UIButtonMessage>().functionName = "ClickItem";
    }

    // ---- Family: the club's main page and its panels ----
    private static void BuildFamily()
    {
        GameObject root = new GameObject("Family");
        root.SetActive(false);
        SceneContent.Add(root, typeof(FamilyUI));
        Transform r = root.transform;
        // Family builds the same full-screen close button as CreateFamily.
        FamBgClose(r);

        // the message list
        Transform listRoot;
        UIDraggableCamera cam;
        // The message list uses rows 80 high. Its grid child is listViewParent, not listView.
        Transform listParent = FamList(r, "listViewParent", 80, out listRoot, out cam);
        // the scene holds the three rows the page always shows
        for (int n = 0; n < 3; n++)
            ((GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>(FamFItemEvent))).transform.SetParent(listParent, false);

        Transform juanxian = Obj(r, "FJuanXianUI", typeof(FJuanXianUI), false, c =>
        {
            FJuanXianUI ui = (FJuanXianUI)c;
            ui.yx_input = FamInput(c.transform, "yx_input");
            // All three panel buttons send Clickbuttons (lower-case b) to the panel, which tells
            // them apart itself.
            ui.btn_ok = Button(c.transform, "btn_ok", c.gameObject, "Clickbuttons", "txt_ok", out ui.txt_ok);
            ui.btn_cancel = Button(c.transform, "btn_cancel", c.gameObject, "Clickbuttons", "txt_cancel", out ui.txt_cancel);
            ui.btn_close = Button(c.transform, "btn_close", c.gameObject, "Clickbuttons");
        }).transform;

        Transform look = Obj(r, "FMemberLookUI", typeof(FMemberLookUI), false, c =>
        {
            FMemberLookUI ui = (FMemberLookUI)c;
            ui.t_lastPage = Button(c.transform, "t_lastPage", c.gameObject, "ShowLastPage");
            ui.t_nextPage = Button(c.transform, "t_nextPage", c.gameObject, "ShowNextPage");
            Button(c.transform, "btn_close", c.gameObject, "Close");
            ui.t_itemParent = c.transform.Find("t_itemParent");
            // Makes OnePageSize rows named item0, item1 and so on under t_itemParent. Each row
            // sends ClickItem to the panel, so the row count matches the panel's page size.
            for (int n = 0; n < FMemberLookUI.OnePageSize; n++)
                FamMemberRow(ui.t_itemParent, "item" + n, c.gameObject);
        }).transform;

        Transform members = Obj(r, "FMembermgrUI", typeof(FMembermgrUI), false, null).transform;
        Transform storage = Obj(r, "FStorageUI", typeof(FStorageUI), false, null).transform;

        Transform devices = Obj(r, "FDeviceMgrUI", typeof(FDeviceMgrUI), false, c =>
        {
            FDeviceMgrUI ui = (FDeviceMgrUI)c;
            GameObject me = c.gameObject;
            ui.t_tabStorage = Button(c.transform, "t_tabStorage", me, "ClickTabBtn", "txt_tabStroage", out ui.txt_tabStroage);
            // The tab's bg child gets a UISlicedSprite added here. A second add would stack
            // another component.
            ui.t_tabStorage.Find("bg").gameObject.AddComponent<UISlicedSprite>();
            ui.t_tabShop = Button(c.transform, "t_tabShop", me, "ClickTabBtn", "txt_tabShop", out ui.txt_tabShop);
            ui.t_tabShop.Find("bg").gameObject.AddComponent<UISlicedSprite>();
            ui.t_modifyOk = Button(c.transform, "t_modifyOk", me, "ClickOk", "txt_modifyOk", out ui.txt_modifyOk);
            Button(c.transform, "btn_close", me, "Close");
            FamArrows(c.transform, me);
            // The facility panel has its own listViewRoot under its own transform, so this lookup
            // does not collide with the page's list under r. Its rows are 60 high.
            ui.t_listView = FamList(c.transform, "listView", 60, out ui.t_listViewRoot, out ui.moveCamera);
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
        Transform posts = Obj(r, "FPostMgrUI", typeof(FPostMgrUI), false, null).transform;
        // The three panels the management menu opens are built first, so the menu's lambda can
        // take their transforms.
        Transform upgrade = Obj(r, "FUpgradeUI", typeof(FUpgradeUI), false, null).transform;
        Transform assign = Obj(r, "FamilyAssignUI", typeof(FamilyAssignUI), false, null).transform;
        Transform mgr = Obj(r, "FamilyMgrUI", typeof(FamilyMgrUI), false, c =>
        {
            FamilyMgrUI ui = (FamilyMgrUI)c;
            ui.t_FPostMgrUI = posts;
            ui.t_FUpgradeUI = upgrade;
            ui.t_FamilyAssignUI = assign;
        }).transform;

        // The declare panel must exist before FInfoMgrUI, whose tfDelcareUI points at it.
        Transform delcare = Obj(r, "FDelcareUI", typeof(FDelcareUI), false, c =>
        {
            FDelcareUI ui = (FDelcareUI)c;
            ui.btn_ok = Button(c.transform, "btn_ok", c.gameObject, "ClickBtn", "txt_btn", out ui.txt_btn);
            ui.yx_input = FamInput(c.transform, "yx_input");
            ui.yxInputName = FamInput(c.transform, "yxInputName");
            Button(c.transform, "btn_close", c.gameObject, "Close");
        }).transform;

        Transform info = Obj(r, "FInfoMgrUI", typeof(FInfoMgrUI), false, c =>
        {
            FInfoMgrUI ui = (FInfoMgrUI)c;
            ui.tfDelcareUI = delcare;
            // uiPhoto receives a newly added UITexture with its own material from FamMat.
            ui.uiPhoto = c.transform.Find("uiPhoto").gameObject.AddComponent<UITexture>();
            ui.uiPhoto.material = FamMat("uiPhoto");
            Button(c.transform, "btn_modifyXY", c.gameObject, "OnModifyXY");
            Button(c.transform, "btn_modifyGG", c.gameObject, "OnModifyGG");
            Button(c.transform, "btn_modifyName", c.gameObject, "OnModifyFName");
            Button(c.transform, "btn_close", c.gameObject, "Close");
        }).transform;

        Transform tree = Obj(r, "FamilyTreeUI", typeof(FamilyTreeUI), false, c => FamWireTree((FamilyTreeUI)c)).transform;

        // The main page is built last because it holds the transforms of every panel above. It is
        // the one part here given true as Obj's flag.
        Obj(r, "FMainPageUI", typeof(FMainPageUI), true, c =>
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
            Transform p = c.transform.Find("parent");
            page.t_parent = p;
            // The photo is a button sending UploadFPhoto. The UITexture is added to that same
            // object, so the picture and the click share it.
            page.photo = Button(p, "photo", me, "UploadFPhoto").gameObject.AddComponent<UITexture>();
            page.photo.material = FamMat("photo");
            page.btn_look = Button(p, "btn_look", me, "Clickbuttons");
            page.btn_fjuanxian = Button(p, "btn_fjuanxian", me, "Clickbuttons", "txt_bjuanxian", out page.txt_bjuanxian);
            page.btn_fsheshimgr = Button(p, "btn_fsheshimgr", me, "Clickbuttons", "txt_bsheshimgr", out page.txt_bsheshimgr);
            page.btn_fmembermgr = Button(p, "btn_fmembermgr", me, "Clickbuttons", "txt_bmembermgr", out page.txt_bmembermgr);
            page.btn_fchenghao = Button(p, "btn_fchenghao", me, "Clickbuttons", "txt_bchenghao", out page.txt_bchenghao);
            page.btn_fshop = Button(p, "btn_fshop", me, "Clickbuttons", "txt_bshop", out page.txt_bshop);
            page.btn_fstorage = Button(p, "btn_fstorage", me, "Clickbuttons", "txt_bstorage", out page.txt_bstorage);
            page.btn_fmgr = Button(p, "btn_fmgr", me, "Clickbuttons", "txt_bmgr", out page.txt_bmgr);
            page.btn_fexit = Button(p, "btn_fexit", me, "Clickbuttons", "txt_bexit", out page.txt_bexit);
            page.btn_lvmsg = Button(p, "btn_lvmsg", me, "LvMsgToFamily", "txt_blvmsg", out page.txt_blvmsg);
            page.btn_more = Button(p, "btn_more", me, "GetMore", "txt_more", out page.txt_more);
            // the tabs: messages, news, bulletin
            page.btn_flvmsgpage = Button(p, "btn_flvmsgpage", me, "Clickbuttons");
            page.btn_fneweventpage = Button(p, "btn_fneweventpage", me, "Clickbuttons");
            page.btn_fbroadcastpage = Button(p, "btn_fbroadcastpage", me, "Clickbuttons");
            page.t_gonggao = p.Find("t_gonggao");
            page.txt_gonggao = Part<TextMesh>(page.t_gonggao, "txt_gonggao");
            page.btn_lastOne = Button(p, "btn_lastOne", me, "LastOne");
            page.btn_nextOne = Button(p, "btn_nextOne", me, "NextOne");
            page.btn_lastPage = Button(p, "btn_lastPage", me, "LastPage");
            page.btn_nextPage = Button(p, "btn_nextPage", me, "NextPage");
            page.tfMainRight = p.Find("tfMainRight");
            // Uses reflection with GetField's default binding, which finds public instance fields
            // only. Each name must match a public TextMesh field of FMainPageUI exactly, otherwise
            // GetField yields null and SetValue throws. Each name must also be a child label under
            // parent.
            foreach (string n in new[] { "txt_title", "txt_flv", "txt_fname", "txt_fleaderName", "txt_fmoney", "txt_ffix", "txt_fmembers", "txt_fpaihang", "txt_fgongxiang" })
                typeof(FMainPageUI).GetField(n).SetValue(page, Part<TextMesh>(p, n));

            // the club shop, in place of the right side while it shows
            page.tfShop = c.transform.Find("tfShop");
            page.tfShopItemsParent = page.tfShop.Find("tfShopItemsParent");
            page.txtShopDes = Part<TextMesh>(page.tfShop, "txtShopDes");
            page.txtShopTitle = Part<TextMesh>(page.tfShop, "txtShopTitle");
            page.txtRmbMoney = Part<TextMesh>(page.tfShop, "txtRmbMoney");
            page.txtBindMoney = Part<TextMesh>(page.tfShop, "txtBindMoney");
        });
        root.SetActive(true);
    }

    // a row of the member list
    private static void FamMemberRow(Transform parent, string name, GameObject list)
    {
        // The row itself is a button that sends ClickItem to the panel passed as list. Its visit
        // button instead sends Visit to the row, where FMItemEvent is added on the next line.
        Transform row = Button(parent, name, list, "ClickItem");
        FMItemEvent ev = row.gameObject.AddComponent<FMItemEvent>();
        ev.txt_name = Part<TextMesh>(row, "txt_name");
        ev.txt_lv = Part<TextMesh>(row, "txt_lv");
        ev.txt_juanxian = Part<TextMesh>(row, "txt_juanxian");
        ev.txt_zhiwei = Part<TextMesh>(row, "txt_zhiwei");
        ev.bg = row.Find("bg").gameObject.AddComponent<UISprite>();
        ev.t_visit = Button(row, "t_visit", row.gameObject, "Visit", "txt_visit", out ev.txt_visit);
    }

    // a row of the message list
    private static void FamFillFItemEvent(GameObject go)
    {
        // Fills a message-list row. photo, bg and UIButtonMessage are read from the prefab, and
        // the visit and see buttons both send ClickButtons to the row itself.
        FItemEvent item = go.AddComponent<FItemEvent>();
        item.photo = go.transform.Find("photo").GetComponent<UITexture>();
        item.txt_content = Part<TextMesh>(go.transform, "txt_content");
        item.txt_time = Part<TextMesh>(go.transform, "txt_time");
        item.btn_visit = Button(go.transform, "btn_visit", go, "ClickButtons", "txt_visit", out item.txt_visit);
        item.btn_see = Button(go.transform, "btn_see", go, "ClickButtons", "txt_see", out item.txt_see);
        item.mat = FamMat("photo");
        item.bg = go.transform.Find("bg").GetComponent<UISprite>();
        go.GetComponent<BoxCollider>();
        go.GetComponent<UIDragCamera>();
        go.GetComponent<UIButtonMessage>().functionName = "ClickItem";
    }

    // a level row of the facility thresholds
    private static void FamFillFDItemEvent(GameObject go)
    {
        // Fills a level row of the facility list, with an input field for the threshold value and
        // its level and contribution texts.
        FDItemEvent item = go.AddComponent<FDItemEvent>();
        item.yx_input = FamInput(go.transform, "yx_input");
        item.txt_lv = Part<TextMesh>(go.transform, "txt_lv");
        item.txt_juanxian = Part<TextMesh>(go.transform, "txt_juanxian");
        item.bg = go.transform.Find("bg").GetComponent<UISprite>();
        go.GetComponent<UIDragCamera>();
    }

    // a slot of the club shop: a click on it buys the item
    private static void FamFillFShopItem(GameObject go)
    {
        FShopItem item = go.AddComponent<FShopItem>();
        item.ttIcon = go.transform.Find("ttIcon").GetComponent<UITexture>();
        item.txtMoney = Part<TextMesh>(go.transform, "txtMoney");
        item.spSaleOut = go.transform.Find("spSaleOut").GetComponent<UISprite>();
        // The sold-out mark starts hidden on every new slot.
        item.spSaleOut.gameObject.SetActive(false);
        go.GetComponent<BoxCollider>();
        go.GetComponent<UIButtonMessage>().functionName = "OnClickItem";
    }

    // the tree: its five clouds, the water and harvest buttons each in their own area, the rules
    private static void FamWireTree(FamilyTreeUI ui)
    {
        GameObject me = ui.gameObject;
        Type t = typeof(FamilyTreeUI);
        // Instance | NonPublic finds private instance fields but not public ones. Each name below
        // must stay a private instance field of FamilyTreeUI, or GetField returns null and
        // SetValue throws.
        System.Reflection.BindingFlags f = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
        Transform bottom = ui.transform.Find("objBottom");
        t.GetField("objBottom", f).SetValue(ui, bottom.gameObject);
        // The water and harvest buttons are looked up inside objBottom's waterArea and getArea,
        // while close and info sit directly under the tree panel. All four send OnClickBtns to the
        // panel.
        t.GetField("btnWater", f).SetValue(ui, Button(bottom.Find("waterArea"), "btnWater", me, "OnClickBtns").gameObject);
        t.GetField("btnGet", f).SetValue(ui, Button(bottom.Find("getArea"), "btnGet", me, "OnClickBtns").gameObject);
        t.GetField("btnClose", f).SetValue(ui, Button(ui.transform, "btnClose", me, "OnClickBtns").gameObject);
        t.GetField("btnInfo", f).SetValue(ui, Button(ui.transform, "btnInfo", me, "OnClickBtns").gameObject);
        Transform rule = ui.transform.Find("objRuleUI");
        t.GetField("objRuleUI", f).SetValue(ui, rule.gameObject);
        t.GetField("btnRuleConfirm", f).SetValue(ui, Button(rule, "btnRuleConfirm", me, "OnClickBtns").gameObject);
        // The array length fixes the cloud count: children cloud0 to cloud4 under clouds, each
        // given a new TweenPosition, and this array is what cloudTps receives.
        TweenPosition[] clouds = new TweenPosition[5];
        Transform sky = ui.transform.Find("clouds");
        for (int n = 0; n < clouds.Length; n++) clouds[n] = sky.Find("cloud" + n).gameObject.AddComponent<TweenPosition>();
        t.GetField("cloudTps", f).SetValue(ui, clouds);
    }

    // ---- helpers ----
    // the full-screen close button: it closes the window FamilyUI or FamilyHomePageUI set as its target
    private static BgClose FamBgClose(Transform r)
    {
        // Builds BgClose under r with true as Obj's flag, and wires its close child to send Close
        // to BgClose's own object.
        return (BgClose)Obj(r, "BgClose", typeof(BgClose), true, c => ((BgClose)c).close = Button(c.transform, "close", c.gameObject, "Close"));
    }

    /// <summary>An input field: its label and the collider that brings up the keyboard.</summary>
    private static YxInput FamInput(Transform parent, string name)
    {
        Transform t = parent.Find(name);
        // Takes the YxInput that GetComponent returns from the child, or adds one, so the label is
        // wired either way.
        YxInput input = t.GetComponent<YxInput>() ?? t.gameObject.AddComponent<YxInput>();
        input.label = Part<TextMesh>(t, "label");
        t.GetComponent<BoxCollider>();
        return input;
    }

    // the arrows that scroll a list by one row or one page
    private static void FamArrows(Transform parent, GameObject target)
    {
        // The four arrows send LastOne, NextOne, LastPage and NextPage to target. Both HomePageUI
        // and FDeviceMgrUI use this, so both must answer those names.
        Button(parent, "btn_lastOne", target, "LastOne");
        Button(parent, "btn_nextOne", target, "NextOne");
        Button(parent, "btn_lastPage", target, "LastPage");
        Button(parent, "btn_nextPage", target, "NextPage");
    }

    // a list: its own root with the camera that drags it, and under it the grid of rows
    private static Transform FamList(Transform parent, string grid, float cellHeight, out Transform root, out UIDraggableCamera cam)
    {
        // Transform.Find with a plain name only searches direct children. So each parent holds at
        // most one list, and it must be named listViewRoot, with moveCamera and the grid under it.
        root = parent.Find("listViewRoot");
        cam = root.Find("moveCamera").gameObject.AddComponent<UIDraggableCamera>();
        Transform rows = root.Find(grid);
        UIGrid g = rows.gameObject.AddComponent<UIGrid>();
        // A vertical grid stacks rows by cellHeight, for example 80 for the message list, so the
        // third row sits 160 below the first.
        g.arrangement = UIGrid.Arrangement.Vertical;
        g.cellHeight = cellHeight;
        return rows;
    }

    private static Material FamMat(string name)
    {
        // Each call makes a fresh material on NGUI's Unlit/Transparent Colored shader. The name
        // only labels it.
        Material m = new Material(Shader.Find("Unlit/Transparent Colored"));
        m.name = name;
        return m;
    }
}
