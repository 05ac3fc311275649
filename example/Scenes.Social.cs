using UnityEngine;

/// <summary>
/// The social screens' scenes: the park (its neighbour panel's buttons take touches), the park's
/// friend strip (two lists of cells, friends and black list, with the page, visit and delete
/// buttons), the private-message setting dialog with its two buttons, and the panel of another
/// user's pet, as their scene files hold them.
/// </summary>
public static partial class GameStart
{
    private const int FRD_CELLS = 8;

    private static void RegisterScenes_Social()
    {
        Application.RegisterScene("Park", BuildPark);
        Application.RegisterScene("Friend", BuildFriend);
        Application.RegisterScene("RobotUINew", BuildRobotUINew);
        Application.RegisterScene("InterUI", () => Scene("InterUI", typeof(InterUI)));
    }

    // The park: its buttons of the neighbour panel take touches.
    private static void BuildPark()
    {
        GameObject root = Scene("Park", typeof(Park), typeof(NbInfo), typeof(ParkUi));
        NbInfo nb = root.transform.Find("NbInfo").GetComponent<NbInfo>();
        foreach (Transform b in new[] { nb.beFrd, nb.vote, nb.visit, nb.tfPaint, nb.vipBg, nb.bgT })
            b.GetComponent<BoxCollider>();
    }

    // The friend strip (the scene's root; it goes to the park's camera): every button takes
    // touches; each list holds its first cell, which the list copies into the others.
    private static void BuildFriend()
    {
        GameObject go = new GameObject("Friend");
        go.SetActive(false);
        Friend f = (Friend)SceneContent.Add(go, typeof(Friend));
        foreach (Transform b in new[] { f.bg, f.prev, f.prevAll, f.next, f.nextAll, f.invite, f.tfFamily, f.visit, f.del,
            f.m_friendBtn, f.m_blacklistBtn, f.m_friendBtnTxt.transform, f.m_blacklistBtnTxt.transform })
            b.GetComponent<BoxCollider>();
        f.currUnit = FrdList(f.transform, "FriendUnit");
        f.m_blacklistUnit = FrdList(f.transform, "BlacklistUnit");
        go.SetActive(true);
    }

    // A list of cells; a cell's background takes the touches (item layer), its parent is the cell.
    private static FrdUnit FrdList(Transform parent, string name)
    {
        FrdUnit unit = (FrdUnit)Obj(parent, name, typeof(FrdUnit), false, null);
        unit.cells = new FrdCell[FRD_CELLS];
        FrdCell cell = (FrdCell)Obj(unit.transform, "cell", typeof(FrdCell), false, null);
        cell.bg.gameObject.layer = Constants.LAYER_ITEM;
        cell.bg.GetComponent<BoxCollider>();
        cell.gameObject.SetActive(true);
        unit.cells[0] = cell;
        unit.gameObject.SetActive(true);
        return unit;
    }

    // The private-message setting (the scene's root; it goes under Global): the switch button
    // (its text is txtBtn) and the close button send their messages to the dialog.
    private static void BuildRobotUINew()
    {
        GameObject go = new GameObject("RobotUI");
        go.SetActive(false);
        RobotUI ui = (RobotUI)SceneContent.Add(go, typeof(RobotUI));
        SendsTo(ui.txtBtn.gameObject, go, "ClickBtn");
        Button(go.transform, "btnClose", go, "CloseUI");
        go.SetActive(true);
    }
}
