using UnityEngine;

/// <summary>
/// Scenes of the street and paint areas as their scene files hold them: the beauty park street
/// (its ground to walk on, its unit of three houses that a press reaches, the house panel's
/// buttons, the camera looking at the houses), the market screen with its buttons wired to it, the
/// direction keys of decorating; the right menu's pictures (StreetUiParts, which BuildUi calls)
/// and the house's cameras and paint tier (the script that takes the presses on placed
/// furniture; StreetHouseParts, which BuildHouse calls).
/// </summary>
public static partial class GameStart
{
    private static void RegisterScenes_Street()
    {
        Application.RegisterScene("BeautyPark", BuildBeautyPark);
        Application.RegisterScene("MarketUI", BuildMarket);
        Application.RegisterScene("NPaintUI", BuildNPaintUI);
    }

    // The street: the camera in front of the houses, the ground before them that the dog walks on,
    // one unit of three houses 175 apart (the first on the right), each house with its number,
    // ticket count, lamp, the place of its pet and its furniture, and the house panel whose
    // buttons take a press. tarBox is the box being sought: none when the scene opens.
    private static void BuildBeautyPark()
    {
        GameObject root = new GameObject("BeautyPark");
        Obj(root.transform, "BeautyParkUi", typeof(BeautyParkUi), true, null);
        BeautyParkNbInfo info = (BeautyParkNbInfo)Obj(root.transform, "BeautyParkNbInfo", typeof(BeautyParkNbInfo), false, null);
        foreach (Transform b in new[] { info.beFrd, info.vote, info.visit, info.tfPaint, info.vipBg, info.bgT })
            b.GetComponent<BoxCollider>().size = new Vector3(30, 12, 1);
        info.gameObject.SetActive(true);
        Obj(root.transform, "BeautyParkBoxDad", typeof(BeautyParkBoxDad), true, null);
        BeautyPark park = (BeautyPark)Obj(root.transform, "BeautyPark", typeof(BeautyPark), false, null);
        Object.Destroy(park.tarBox.gameObject);
        park.tarBox = null;
        park.cam.localPosition = new Vector3(0, 60, 300);
        park.cam.localEulerAngles = new Vector3(0, 180, 0);
        park.ground.gameObject.layer = Constants.LAYER_DRAG;
        park.ground.localPosition = new Vector3(0, 0, 100);
        park.ground.GetComponent<BoxCollider>().size = new Vector3(2000, 1, 200);
        BeautyParkUnit unit = (BeautyParkUnit)Obj(park.transform, "currUnit", typeof(BeautyParkUnit), false, null);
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
        unit.gameObject.SetActive(true);
        park.currUnit = unit;
        park.gameObject.SetActive(true);
    }

    // The market: four tabs, buttons with a label and a sprite under them, each button sending
    // OnBtnClick to the screen as the scene's button messages do.
    private static void BuildMarket()
    {
        GameObject root = new GameObject("MarketUI");
        MarketUI m = (MarketUI)Obj(root.transform, "MarketUI", typeof(MarketUI), false, null);
        for (int n = 0; n < m.m_tabs.Length; n++) m.m_tabs[n] = m.transform.Find("tab" + n).gameObject;
        foreach (GameObject b in m.m_tabs) ButtonFace(b);
        foreach (GameObject b in new[] { m.m_btnAdd, m.m_btnAddObj, m.m_btnAddPet, m.m_gLockTip }) ButtonFace(b);
        foreach (GameObject b in new[] { m.m_btnClose, m.m_btnLeft, m.m_btnRight, m.m_btnAdd, m.m_btnAddObj, m.m_btnAddPet, m.m_gAddBg,
            m.m_tabs[0], m.m_tabs[1], m.m_tabs[2], m.m_tabs[3] })
            SendsTo(b, m.gameObject, "OnBtnClick");
        m.gameObject.SetActive(true);
    }

    // The direction keys of decorating: each key's click sends OnClickFunc to the screen.
    private static void BuildNPaintUI()
    {
        GameObject root = new GameObject("NPaintUI");
        NPaintUI ui = (NPaintUI)Obj(root.transform, "NPaintUI", typeof(NPaintUI), false, null);
        foreach (GameObject key in new[] { ui.up, ui.down, ui.left, ui.right }) SendsTo(key, ui.gameObject, "OnClickFunc");
        ui.gameObject.SetActive(true);
    }

    // The right menu's four entries (feed, dress, paint, shop) and their pressed pictures
    // (BuildUi calls this).
    private static void StreetUiParts(RMenuUi menu)
    {
        menu.picMenus = Blanks("picMenu", 4);
        menu.picMenuOns = Blanks("picMenuOn", 4);
    }

    // The house's cameras carry the camera script the active place is moved through, and its paint
    // tier the script that takes the presses on placed furniture (BuildHouse calls this); nothing
    // is dragged yet: the tier shows no drag icon.
    private static void StreetHouseParts(House house)
    {
        foreach (Transform cam in new[] { house.roomCam, house.yardCam, house.m_firstCamera, house.m_secondCamera })
            SceneContent.Add(cam.gameObject, typeof(BaseCam));
        PaintTier tier = (PaintTier)SceneContent.Add(house.paintTier.gameObject, typeof(PaintTier));
        Object.Destroy(tier.icon.gameObject);
        tier.icon = null;
    }
}
