using UnityEngine;

/// <summary>
/// Area 6 (farm): the house's farm parts (FarmHouseParts, which BuildHouse calls): what the scene
/// holds on the garden beyond the scripts the start's BuildGarden adds (colliders the touches land
/// on, the yard camera the icons turn to, the quick-harvest button on each timer, the care icon's
/// picture) and the yard's tree with its info and control panels; the flower exchange's scene; the
/// Christmas tree decoration's prefab.
/// </summary>
public static partial class GameStart
{
    private static void RegisterScenes_Farm()
    {
        Application.RegisterScene("FarmCreation", BuildFarmCreation);
        // the Christmas tree decoration carries its shake and gain buttons
        Resources.RegisterPrefab("ItemRes/paint/40430003", go =>
        {
            ChristmasTree tree = (ChristmasTree)SceneContent.Add(go.transform.Find("ChristmasUI").gameObject, typeof(ChristmasTree));
            tree.btnShake.transform.localPosition = new Vector3(-30, 80, 0);
            tree.btnGain.transform.localPosition = new Vector3(30, 80, 0);
            tree.btnShake.GetComponent<BoxCollider>();
            tree.btnGain.GetComponent<BoxCollider>();
        });
    }

    // The house's farm parts (BuildHouse calls them once the house is built): the garden's scene
    // content, the yard's tree.
    private static void FarmHouseParts(House house)
    {
        Transform yardCam = house.yardCam;
        Garden garden = house.yard.Find("Garden").GetComponent<Garden>();
        FarmDropBlank(garden.cameraToLookAt);
        garden.cameraToLookAt = yardCam.GetComponent<Camera>();

        EnterPlant enter = garden.enterFarm.GetComponent<EnterPlant>();
        FarmDropBlank(enter.yardCam);
        enter.yardCam = yardCam;
        enter.GetComponent<BoxCollider>();

        foreach (Transform cell in garden.landCells)
        {
            landCell lc = cell.GetComponent<landCell>();
            lc.earth.GetComponent<BoxCollider>();
            lc.flower.GetComponent<BoxCollider>();
            lc.think.GetComponent<BoxCollider>();
            CarePlant care = lc.think.GetComponent<CarePlant>();
            FarmDropBlank(care.yardCam);
            care.yardCam = yardCam;
            lc.think.Find("icon").GetComponent<Renderer>().material.mainTexture = Blank("icon");
            ShowTime show = lc.show.GetComponent<ShowTime>();
            SceneContent.Add(show.btnQuickHarvest.gameObject, typeof(BtnQuickHarvest));
            show.btnQuickHarvest.GetComponent<BoxCollider>();
        }

        // The yard's tree and its info panel: a title to tap, and under it the panel with the
        // tree's stage, level and bar, the waterings or shakes, the colour leaves, the shake and
        // exchange buttons.
        Transform tree = new GameObject("tree").transform;
        tree.SetParent(house.yard, false);
        TreeInfoUI info = (TreeInfoUI)Obj(tree, "TreeInfoUI", typeof(TreeInfoUI), false, null);
        foreach (TextMesh label in new[] { info.m_treeStage, info.m_treeLevel, info.m_myWaterTimes, info.m_friendWaterTimes, info.m_shakeTreeTimes, info.m_leafLabel, info.m_btnLabel, info.m_btnDuihuan })
            label.transform.SetParent(info.m_panel, false);
        info.m_progressCtrl = (ProgressCtrl)Obj(info.m_panel, "m_progressCtrl", typeof(ProgressCtrl), true, null);
        Button(info.transform, "title", info.gameObject, "OnClickTitle");
        SendsTo(info.m_btnLabel.gameObject, info.gameObject, "OnClickShakeByBones");
        SendsTo(info.m_btnDuihuan.gameObject, info.gameObject, "OnClickDuihuanBtn");
        info.m_panel.gameObject.SetActive(false);
        info.gameObject.SetActive(true);
        // the tree's control panel: its water button, and the fruit's dialog with its pick and
        // later buttons
        TreeCtrlUI ctrl = Obj<TreeCtrlUI>(tree, "TreeCtrlUI", true, c => c.m_fruitDlg = Obj<DlgUI>(c.transform, "DlgUI", false, null));
        Button(ctrl.transform, "btnWater", ctrl.gameObject, "OnClickWater");
        SendsTo(ctrl.m_fruitDlg.m_OKLabel.gameObject, ctrl.m_fruitDlg.gameObject, "OnClickOK");
        SendsTo(ctrl.m_fruitDlg.m_CancelLabel.gameObject, ctrl.m_fruitDlg.gameObject, "OnClickCancel");
    }

    // The flower exchange: its slots of things to make (each a button showing the pick), the pick
    // with the flowers it takes, its price, and the make and close buttons.
    private static void BuildFarmCreation()
    {
        GameObject root = new GameObject("FarmCreation");
        FarmCreationUI ui = (FarmCreationUI)Obj(root.transform, "FarmCreationUI", typeof(FarmCreationUI), false, null);
        ui.showItemArray = new FarmCreationShowItem[4];
        for (int n = 0; n < ui.showItemArray.Length; n++)
        {
            ui.showItemArray[n] = (FarmCreationShowItem)Obj(ui.grid.transform, "showItem" + n, typeof(FarmCreationShowItem), true, null);
            ui.showItemArray[n].sprSel.SetActive(false);
            SendsTo(ui.showItemArray[n].gameObject, ui.showItemArray[n].gameObject, "OnClickItem");
        }
        ui.creatItemArray = new FarmCreationItem[3];
        for (int n = 0; n < ui.creatItemArray.Length; n++)
            ui.creatItemArray[n] = (FarmCreationItem)Obj(ui.transform, "creatItem" + n, typeof(FarmCreationItem), true, null);
        ui.targetItem = (FarmCreationItem)Obj(ui.transform, "targetItem", typeof(FarmCreationItem), true, null);
        SendsTo(ui.sprBtnCreat.gameObject, ui.gameObject, "OnClickCreat");
        Button(ui.transform, "btnClose", ui.gameObject, "OnClickClose");
        ui.gameObject.SetActive(true);
    }

    // a blank child the scene content stood in with, now that the real object is wired
    private static void FarmDropBlank(Component c)
    {
        if (c != null) Object.DestroyImmediate(c.gameObject);
    }
}
