using System;
using UnityEngine;

/// <summary>
/// Scenes and prefabs of the games area as their files hold them: the battle bag with its close
/// button; in the house, the paint tier's script (the placed items' clicks, which open the
/// mini-games), the rooms' size and cameras (when nothing else gave them), and the colliders the
/// ball game meets (the room's floor and the yard's ground); on a pet, its body and head. The
/// house's and pets' parts are added to whatever the table holds for them once every registration
/// is in.
/// </summary>
public static partial class GameStart
{
    private static void RegisterScenes_Games()
    {
        Application.RegisterScene(BattleBagUI.SCENE, BuildBattleBag);
        EngineLoop.NextFrame(() =>
        {
            AddToScene("House", AddHouseContent);
            foreach (string model in new[] { "DogRes/BorderCollie", "DogRes/Dog" }) AddToPrefab(model, AddPetColliders);
        });
    }

    // The battle bag: the bag on its root (it moves itself under Global), its screen, the battle
    // screen script whose OnCloseBag takes the root away, and the close button sending it that.
    private static void BuildBattleBag()
    {
        GameObject root = new GameObject(BattleBagUI.SCENE);
        root.SetActive(false);
        SceneContent.Add(root, typeof(BattleBag));
        Obj(root.transform, "BattleBagUI", typeof(BattleBagUI), true, null);
        BattleUI ui = (BattleUI)Obj(root.transform, "BattleUI", typeof(BattleUI), true, c =>
        {
            UnityEngine.Object.Destroy(((BattleUI)c).rootObj);
            ((BattleUI)c).rootObj = root;
        });
        GameObject close = new GameObject("btnClose");
        close.transform.SetParent(root.transform, false);
        close.AddComponent<BoxCollider>();
        UIButtonMessage msg = close.AddComponent<UIButtonMessage>();
        msg.target = ui.gameObject;
        msg.functionName = "OnCloseBag";
        root.SetActive(true);
    }

    // The paint tier takes the clicks on the placed items; each floor of the room is 1000 by 600
    // (its size gives the room's bounds) and seen from 400 in front of it; the room's floor (layer
    // floor, its top at the pets' height) and the yard's ground (layer ground) are solid.
    private static void AddHouseContent()
    {
        if (House.i == null) return;
        RoomSize(House.i.m_firstFloor, House.i.m_firstCamera, House.FLOOR_Y_1);
        RoomSize(House.i.m_secondFloor, House.i.m_secondCamera, House.FLOOR_Y_2);
        PaintTier tier = House.i.paintTier.GetComponent<PaintTier>();
        if (tier == null) tier = (PaintTier)SceneContent.Add(House.i.paintTier.gameObject, typeof(PaintTier));
        // nothing is dragged yet: no drag icon
        if (tier.icon != null && tier.icon.gameObject != tier.gameObject)
        {
            UnityEngine.Object.Destroy(tier.icon.gameObject);
            tier.icon = null;
        }
        Floor(House.i.m_firstFloor, Constants.LAYER_FLOOR, House.FLOOR_Y_1);
        Floor(House.i.ground, Constants.LAYER_GROUND, House.FLOOR_Y_1);
    }

    private static void RoomSize(Transform floor, Transform cam, float y)
    {
        if (floor.localScale == Vector3.one)
        {
            floor.position = new Vector3(0, y, 0);
            floor.localScale = new Vector3(1000, 1, 600);
        }
        if (cam.position == Vector3.zero) cam.position = new Vector3(0, y + 150, -400);
    }

    // a solid box under the floor's surface, as wide as the floor (at least 4000 across)
    private static void Floor(Transform t, int layer, float top)
    {
        if (t == null) return;
        t.gameObject.layer = layer;
        BoxCollider box = t.GetComponent<BoxCollider>();
        Vector3 s = t.lossyScale;
        box.size = new Vector3(Mathf.Max(1, 4000 / s.x), 100 / s.y, Mathf.Max(1, 4000 / s.z));
        box.center = t.InverseTransformPoint(new Vector3(t.position.x, top - 50, t.position.z));
    }

    // A pet: a body the finger presses, and the head cube (layer dog) a ball bounces off.
    private static void AddPetColliders(GameObject go)
    {
        BoxCollider body = go.GetComponent<BoxCollider>();
        body.center = new Vector3(0, 30, 0);
        body.size = new Vector3(40, 60, 80);
        Transform head = go.transform.Find("HeadCube");
        head.gameObject.layer = Constants.LAYER_DOG;
        head.localPosition = new Vector3(0, 40, 0);
        head.GetComponent<BoxCollider>().size = new Vector3(30, 30, 30);
    }

    // What a scene or prefab of the table holds, and more.
    private static void AddToScene(string name, Action more)
    {
        Action build = Application.SceneBuilder(name);
        Application.RegisterScene(name, () => { if (build != null) build(); else new GameObject(name); more(); });
    }

    private static void AddToPrefab(string path, Action<GameObject> more)
    {
        Action<GameObject> fill = Resources.PrefabFill(path);
        Resources.RegisterPrefab(path, go => { if (fill != null) fill(go); more(go); });
    }
}
