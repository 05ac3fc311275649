using UnityEngine;

/// <summary>
/// The farm's part of the house scene: what the scene file holds on the garden beyond the scripts
/// the start's BuildGarden adds (colliders the touches land on, the yard camera the icons turn to,
/// the quick-harvest button on each timer, the care icon's picture).
/// </summary>
public static partial class GameStart
{
    private static void RegisterScenes_Farm()
    {
        Application.RegisterScene("House", BuildFarmHouse);
    }

    // The house as BuildHouse builds it, then the garden's scene content.
    private static void BuildFarmHouse()
    {
        BuildHouse();
        Transform yardCam = House.i.yardCam;
        Garden garden = House.i.yard.Find("Garden").GetComponent<Garden>();
        Destroy(garden.cameraToLookAt);
        garden.cameraToLookAt = yardCam.GetComponent<Camera>();

        EnterPlant enter = garden.enterFarm.GetComponent<EnterPlant>();
        Destroy(enter.yardCam);
        enter.yardCam = yardCam;
        enter.GetComponent<BoxCollider>();

        foreach (Transform cell in garden.landCells)
        {
            landCell lc = cell.GetComponent<landCell>();
            lc.earth.GetComponent<BoxCollider>();
            lc.flower.GetComponent<BoxCollider>();
            lc.think.GetComponent<BoxCollider>();
            CarePlant care = lc.think.GetComponent<CarePlant>();
            Destroy(care.yardCam);
            care.yardCam = yardCam;
            lc.think.Find("icon").GetComponent<Renderer>().material.mainTexture = Blank("icon");
            ShowTime show = lc.show.GetComponent<ShowTime>();
            SceneContent.Add(show.btnQuickHarvest.gameObject, typeof(BtnQuickHarvest));
            show.btnQuickHarvest.GetComponent<BoxCollider>();
        }
    }

    // a blank child the scene content stood in with, now that the real object is wired
    private static void Destroy(Component c)
    {
        if (c != null) Object.DestroyImmediate(c.gameObject);
    }
}
