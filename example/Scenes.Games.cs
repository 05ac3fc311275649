using UnityEngine;

/// <summary>
/// Scenes and prefabs of the games area as their files hold them: the battle bag with its close
/// button; the ball's model with its collider; the house's games parts (GamesHouseParts, which
/// BuildHouse calls): the rooms' size and cameras and the colliders the ball game meets (the
/// room's floor and the yard's ground); a pet's
/// games parts (GamesPetParts, which the pet models' prefabs call): its body and head.
/// </summary>
public static partial class GameStart
{
    private static void RegisterScenes_Games()
    {
        Application.RegisterScene(BattleBagUI.SCENE, BuildBattleBag);
        // the ball's model: a sphere of radius 8, the gap Ball.AddForce leaves between ball and pet
        Resources.RegisterPrefab("ItemRes/toy/20100000", go => go.AddComponent<SphereCollider>().radius = 8);
    }

    // The battle bag: the bag on its root (it moves itself under Global), its screen, the battle
    // screen script whose OnCloseBag takes the root away, and the close button sending it that.
    private static void BuildBattleBag()
    {
        GameObject root = new GameObject(BattleBagUI.SCENE);
        root.SetActive(false);
        SceneContent.Add(root, typeof(BattleBag));
        Obj(root.transform, "BattleBagUI", typeof(BattleBagUI), true, null);
        BattleUI ui = (BattleUI)Obj(root.transform, "BattleUI", typeof(BattleUI), true, c => ((BattleUI)c).rootObj = root);
        Button(root.transform, "btnClose", ui.gameObject, "OnCloseBag");
        root.SetActive(true);
    }

    // Each floor of the room is 1000 by 600 (its size gives the room's bounds) and seen from its
    // front: 100 before the walkable area's front edge (z 0) and 150 above the floor, the camera
    // looks toward the back wall (-z) and down by half its view, so an item dragged 150 to 350 before
    // it (ItemRigibody) goes from the floor at the screen's bottom to the wall at its top; the room's
    // floor (layer floor, its top at the pets' height) and the yard's ground (layer ground) are solid.
    private static void GamesHouseParts(House house)
    {
        RoomSize(house.m_firstFloor, house.m_firstCamera, House.FLOOR_Y_1);
        RoomSize(house.m_secondFloor, house.m_secondCamera, House.FLOOR_Y_2);
        Floor(house.m_firstFloor, Constants.LAYER_FLOOR, House.FLOOR_Y_1);
        Floor(house.ground, Constants.LAYER_GROUND, House.FLOOR_Y_1);
    }

    private static void RoomSize(Transform floor, Transform cam, float y)
    {
        floor.position = new Vector3(0, y, 0);
        floor.localScale = new Vector3(1000, 1, 600);
        cam.position = new Vector3(0, y + 150, 100);
        cam.rotation = Quaternion.Euler(30, 180, 0);
    }

    // a solid box under the floor's surface, as wide as the floor (at least 4000 across)
    private static void Floor(Transform t, int layer, float top)
    {
        t.gameObject.layer = layer;
        BoxCollider box = t.GetComponent<BoxCollider>();
        Vector3 s = t.lossyScale;
        box.size = new Vector3(Mathf.Max(1, 4000 / s.x), 100 / s.y, Mathf.Max(1, 4000 / s.z));
        box.center = t.InverseTransformPoint(new Vector3(t.position.x, top - 50, t.position.z));
    }

    // A pet: a body the finger presses, and the head cube (layer dog) a ball bounces off.
    private static void GamesPetParts(GameObject go)
    {
        BoxCollider body = go.GetComponent<BoxCollider>();
        body.center = new Vector3(0, 30, 0);
        body.size = new Vector3(40, 60, 80);
        Transform head = go.transform.Find("HeadCube");
        head.gameObject.layer = Constants.LAYER_DOG;
        head.localPosition = new Vector3(0, 40, 0);
        head.GetComponent<BoxCollider>().size = new Vector3(30, 30, 30);
    }
}
