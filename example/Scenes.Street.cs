using UnityEngine;

/// <summary>
/// Scenes of the street and paint areas as their scene files hold them: the beauty park street
/// (its ground to walk on, its unit of three houses that a press reaches, the house panel's
/// buttons, the camera looking at the houses), the market screen with its buttons wired to it, the
/// direction keys of decorating, the right menu's pictures and the house's paint tier (the
/// script that takes the presses on placed furniture).
/// </summary>
public static partial class GameStart
{
    private static void RegisterScenes_Street()
    {
        Application.RegisterScene("BeautyPark", BuildBeautyParkStreet);
        Application.RegisterScene("MarketUI", BuildMarketWired);
        Application.RegisterScene("NPaintUI", BuildNPaintUI);
        AddToSceneStreet("Ui", MenuPictures);
        AddToSceneStreet("House", HousePaintParts);
    }

    // The street: the camera in front of the houses, the ground before them that the dog walks on,
    // one unit of three houses 175 apart (the first on the right), each house with its number,
    // ticket count, lamp, the place of its pet and its furniture, and the house panel whose
    // buttons take a press. tarBox is the box being sought: none when the scene opens.
    private static void BuildBeautyParkStreet()
    {
        GameObject root = new GameObject("BeautyPark");
        Obj(root.transform, "BeautyParkUi", typeof(BeautyParkUi), true, null);
        Obj(root.transform, "BeautyParkNbInfo", typeof(BeautyParkNbInfo), true, c =>
        {
            BeautyParkNbInfo info = (BeautyParkNbInfo)c;
            foreach (Transform b in new[] { info.beFrd, info.vote, info.visit, info.tfPaint, info.vipBg, info.bgT })
                b.GetComponent<BoxCollider>().size = new Vector3(30, 12, 1);
        });
        Obj(root.transform, "BeautyParkBoxDad", typeof(BeautyParkBoxDad), true, null);
        Obj(root.transform, "BeautyPark", typeof(BeautyPark), true, c =>
        {
            BeautyPark park = (BeautyPark)c;
            Object.Destroy(park.tarBox.gameObject);
            park.tarBox = null;
            park.cam.localPosition = new Vector3(0, 60, 300);
            park.cam.localEulerAngles = new Vector3(0, 180, 0);
            park.ground.gameObject.layer = Constants.LAYER_DRAG;
            park.ground.localPosition = new Vector3(0, 0, 100);
            park.ground.GetComponent<BoxCollider>().size = new Vector3(2000, 1, 200);
            park.currUnit = (BeautyParkUnit)Obj(park.transform, "currUnit", typeof(BeautyParkUnit), true, u =>
            {
                BeautyParkUnit unit = (BeautyParkUnit)u;
                unit.rooms = new BeautyParkUnitRoom[BeautyParkUnit.ROOM_CNT];
                unit.nums = new TextMesh[BeautyParkUnit.ROOM_CNT];
                for (int n = 0; n < BeautyParkUnit.ROOM_CNT; n++)
                {
                    BeautyParkUnitRoom room = (BeautyParkUnitRoom)Obj(unit.transform, "room" + n, typeof(BeautyParkUnitRoom), false, null);
                    room.transform.localPosition = new Vector3((BeautyParkUnit.ROOM_H_CNT - n) * 175f, 0, 0);
                    room.gameObject.layer = Constants.LAYER_ITEM;
                    room.gameObject.AddComponent<BoxCollider>().size = new Vector3(100, 100, 20);
                    room.gameObject.SetActive(true);
                    unit.rooms[n] = room;
                    unit.nums[n] = unit.transform.Find("num" + n).GetComponent<TextMesh>();
                    unit.nums[n].transform.localPosition = room.transform.localPosition + new Vector3(0, 60, 0);
                }
            });
        });
    }

    // The market: four tabs, buttons with a label and a sprite under them, each button sending
    // OnBtnClick to the screen as the scene's button messages do.
    private static void BuildMarketWired()
    {
        GameObject root = new GameObject("MarketUI");
        Obj(root.transform, "MarketUI", typeof(MarketUI), true, c =>
        {
            MarketUI m = (MarketUI)c;
            for (int n = 0; n < m.m_tabs.Length; n++) m.m_tabs[n] = m.transform.Find("tab" + n).gameObject;
            foreach (GameObject b in m.m_tabs) Button(b);
            foreach (GameObject b in new[] { m.m_btnAdd, m.m_btnAddObj, m.m_btnAddPet, m.m_gLockTip }) Button(b);
            foreach (GameObject b in new[] { m.m_btnClose, m.m_btnLeft, m.m_btnRight, m.m_btnAdd, m.m_btnAddObj, m.m_btnAddPet, m.m_gAddBg,
                m.m_tabs[0], m.m_tabs[1], m.m_tabs[2], m.m_tabs[3] })
                SendsTo(b, m.gameObject, "OnBtnClick");
        });
    }

    // The direction keys of decorating: each key's click sends OnClickFunc to the screen.
    private static void BuildNPaintUI()
    {
        GameObject root = new GameObject("NPaintUI");
        Obj(root.transform, "NPaintUI", typeof(NPaintUI), true, c =>
        {
            NPaintUI ui = (NPaintUI)c;
            foreach (GameObject key in new[] { ui.up, ui.down, ui.left, ui.right }) SendsTo(key, ui.gameObject, "OnClickFunc");
        });
    }

    // The right menu's four entries (feed, dress, paint, shop) and their pressed pictures.
    private static void MenuPictures()
    {
        RMenuUi menu = RMenuUi.i;
        if (menu.picMenus.Length == 0) menu.picMenus = Blanks("picMenu", 4);
        if (menu.picMenuOns.Length == 0) menu.picMenuOns = Blanks("picMenuOn", 4);
    }

    // The house's cameras carry the camera script the active place is moved through, and its paint
    // tier the script that takes the presses on placed furniture.
    private static void HousePaintParts()
    {
        House house = House.i;
        foreach (Transform cam in new[] { house.roomCam, house.yardCam, house.m_firstCamera, house.m_secondCamera })
            if (cam.GetComponent<BaseCam>() == null) SceneContent.Add(cam.gameObject, typeof(BaseCam));
        if (house.paintTier.GetComponent<PaintTier>() == null) SceneContent.Add(house.paintTier.gameObject, typeof(PaintTier));
    }

    // What a scene of the table holds, and more: the scene's builder as registered so far, then more.
    private static void AddToSceneStreet(string name, System.Action more)
    {
        System.Action build = Application.SceneBuilder(name);
        Application.RegisterScene(name, () => { if (build != null) build(); else new GameObject(name); more(); });
    }

    // A button whose click sends functionName (with the button) to target.
    private static void SendsTo(GameObject button, GameObject target, string functionName)
    {
        button.GetComponent<BoxCollider>();
        UIButtonMessage msg = button.GetComponent<UIButtonMessage>();
        msg.target = target;
        msg.functionName = functionName;
    }
}
