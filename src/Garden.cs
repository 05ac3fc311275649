/*
 * Drives a twelve-cell garden scene. On start it gives every cell renderer its own material copy
 * and resets all cells to a default state. It then requests the owner's garden from FarmManager
 * and keeps re-requesting about every 300 seconds until FarmManager.isGetData becomes true.
 * Entering a house shows either the owner's data or a visited user's data, and a visitor's cache
 * is reused while it is under 600 seconds old. The SetGardenCellsAttr overloads copy attributes
 * from FarmManager's dictionaries (keys 1 to 12) into the landCell components at index key minus
 * one, and touch handlers toggle plant mode or open the EnterPlant icon.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// 花园
/// </summary>
public class Garden : BaseBehaviour
{

    /// <summary>
    /// Entry i-1 holds cell i, and ResetGardenInfo reads entries 0 through 11, so at least twelve
    /// are needed.
    /// </summary>
    public Transform[] landCells;
    public Transform enterFarm;

    public Texture ttWater;
    public Texture ttCC;
    public Texture ttHarvest;

    public Camera cameraToLookAt;
    /// <summary>
    /// Taken from enterFarm in Start and used by DoShowIcon.
    /// </summary>
    EnterPlant ePlant;


    /// <summary>
    /// Assigned at the end of Start, so Garden.i is null until Start has run.
    /// </summary>
    private static Garden _i;
    public static Garden i { get { return _i; } }

    /// <summary>
    /// Start has already sent one request, so the first check happens only after a 300-second wait.
    /// When more than 300 seconds have passed since the last request, it sends another and restarts
    /// the timer.
    /// </summary>
    public  IEnumerator GetData()
    {
        DateTime tm = DateTime.Now;
        while (!FarmManager.isGetData)
        {
            Debug.Log("try get data");
            if (DateTime.Now.Subtract(tm).TotalSeconds > 300)
            {
                tm = DateTime.Now;
                FarmManager.i.GetGardenDataFromServer(DataFactory.MyUserId);
            }
            yield return new WaitForSeconds(300);
        }
    }

    /// <summary>
    /// The house delegates are set in Awake, before Start, so FarmManager.i must already exist when
    /// this object wakes.
    /// </summary>
    void Awake()
    {
        FarmManager.i.EnterHouseDlg = OnEnterHouse;
        FarmManager.i.LeaveHouseDlg = OnLevelHouse;
    }

    // Use this for initialization
    public void Start()
    {
        Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~:" + DataFactory.MyUserId);
        // Each child renderer gets its own material instance, so changing one cell's material does
        // not affect other cells that share it.
        foreach (Transform tr in landCells)
        {
            int cc = tr.childCount;
            for (int i = 0; i < cc; i++)
            {
                Transform trChild = tr.GetChild(i);
                if (trChild.gameObject.GetComponent<Renderer>() != null)
                {
                    trChild.gameObject.GetComponent<Renderer>().material = Instantiate(trChild.gameObject.GetComponent<Renderer>().material) as Material;
                }
            }

        }

        // The cells are reset before data is requested, so cells without server data keep the
        // default locked or empty state.
        ResetGardenInfo();
        FarmManager.i.GetGardenDataFromServer(DataFactory.MyUserId);
        StartCoroutine(GetData());
        ePlant = enterFarm.gameObject.GetComponent<EnterPlant>();
        _i = this;
    }

    /// <summary>
    /// For a visitor whose data was cached 700 seconds ago the data is fetched again, while data
    /// cached 300 seconds ago is shown through UpdateAllCellInfo. A user with no cache entry is
    /// always fetched.
    /// </summary>
    public void OnEnterHouse(string userID)
    {
        ResetGardenInfo();
        if (userID == DataFactory.MyUserId)
        {
            Debug.Log("enter my house");
            FarmManager.i.UpdateAllCellInfo(false, userID);
        }
        else
        {
            Debug.Log("enter  " + userID + " house!");
            if (FarmManager.vistUserGurdenDatas.ContainsKey(userID) == true)
            {
                Debug.Log("chche datas has [" + userID + "] data:___________");
                if (DateTime.Now.Subtract(FarmManager.vistUserGurdenTime[userID]).TotalSeconds > 600.0f)
                {
                    Debug.Log("cache data is invalid! get new data from server!");
                    //cache data is invalid ,get from server
                    FarmManager.i.GetGardenDataFromServer(userID);
                }
                else
                {
                    Debug.Log("cache data is valid,use cache data!");
                    FarmManager.i.UpdateAllCellInfo(false, userID);
                }
            }
            else
            {
                Debug.Log("chche datas doesn't has [" + userID + "] data,get data from server");
                FarmManager.i.GetGardenDataFromServer(userID);
            }
        }
    }

    public void OnLevelHouse()
    {

    }

    /// <summary>
    /// Cells 1 and 2 start unlocked and cells 3 to 12 locked, each with cleared plant info.
    /// Transforms without a landCell component are skipped.
    /// </summary>
    public void ResetGardenInfo()
    {
        Debug.Log(" ResetGardenInfo  ");
        for (int i = 1; i <= 12; i ++)
        {
            LandCellAttr attr = new LandCellAttr(i);
            if (i <= 2)
            {
                attr.isUnLocked = true;
            }
            else
            {
                attr.isUnLocked = false;
            }
            attr.plantInfo.ResetInfo();
            landCell Cell = landCells[i - 1].GetComponent<landCell>();
            if (Cell != null)
                Cell.SetCellAttr(attr);
        }
    }


    /// <summary>
    /// A cell whose key is missing keeps its current state. In the visitor branch a null result
    /// from GetVisitUserData ends the whole loop, not just the current cell.
    /// </summary>
    public void SetGardenCellsAttr(string userID)
    {
        Debug.Log("SetGardenCellsAttr    :" + userID);
        for (int i = 1; i <= 12; i ++)
        {
            if (userID == DataFactory.MyUserId)
            {
                if (FarmManager.userGurdenData.ContainsKey(i))
                {
                    Debug.Log(FarmManager.userGurdenData[i].cellID + "   : " + FarmManager.userGurdenData[i].plantInfo.plantName + "  : " + FarmManager.userGurdenData[i].plantInfo.growStage);
                    this.landCells[i - 1].GetComponent<landCell>().SetCellAttr(FarmManager.userGurdenData[i]);
                    // Only the seeding stage gets an explicit flower-stage change. Every stage
                    // then updates its collider, grow time and logic, in that order.
                    if (FarmManager.userGurdenData[i].plantInfo.growStage == GrowStage.PLANT_GROW_STAGE_SEEDING)
                    {
                        this.landCells[i - 1].GetComponent<landCell>().ChangeFlowerStage(GrowStage.PLANT_GROW_STAGE_SEEDING);
                    }
                    this.landCells[i - 1].GetComponent<landCell>().ChangeColliderBoxByStage(FarmManager.userGurdenData[i].plantInfo.growStage);
                    this.landCells[i - 1].GetComponent<landCell>().CountGrowTime();
                    this.landCells[i - 1].GetComponent<landCell>().UpdateLogic();
                }
            }
            else
            {
                if (FarmManager.vistUserGurdenDatas.ContainsKey(userID))
                {
                    Dictionary<int, LandCellAttr> gardenData = FarmManager.i.GetVisitUserData(userID);
                    if (gardenData == null) return;
                    if (gardenData.ContainsKey(i))
                    {
                        this.landCells[i - 1].GetComponent<landCell>().SetCellAttr(gardenData[i]);
                        if (gardenData[i].plantInfo.growStage == GrowStage.PLANT_GROW_STAGE_SEEDING)
                        {
                            this.landCells[i - 1].GetComponent<landCell>().ChangeFlowerStage(GrowStage.PLANT_GROW_STAGE_SEEDING);
                        }
                        this.landCells[i - 1].GetComponent<landCell>().ChangeColliderBoxByStage(gardenData[i].plantInfo.growStage);
                        this.landCells[i - 1].GetComponent<landCell>().CountGrowTime();
                        this.landCells[i - 1].GetComponent<landCell>().UpdateLogic();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Refreshes only the cell at index (1 to 12) using the same steps, then spawns the picked coin
    /// and bind-bone amounts on that cell.
    /// </summary>
    public void SetGardenCellsAttr(int index,string userID,int addedCoin,int addedBindBone)
    {
        if (userID == DataFactory.MyUserId)
        {
            if (FarmManager.userGurdenData.ContainsKey(index))
            {
                landCell _cell = this.landCells[index - 1].GetComponent<landCell>();
                _cell.SetCellAttr(FarmManager.userGurdenData[index]);
                if (FarmManager.userGurdenData[index].plantInfo.growStage == GrowStage.PLANT_GROW_STAGE_SEEDING)
                {
                    _cell.ChangeFlowerStage(GrowStage.PLANT_GROW_STAGE_SEEDING);
                }
                _cell.ChangeColliderBoxByStage(FarmManager.userGurdenData[index].plantInfo.growStage);
                _cell.CountGrowTime();
                _cell.UpdateLogic();
                _cell.CreatPickedCoinAndBindBone(addedCoin, addedBindBone);
            }
        }
        else
        {
            if (FarmManager.vistUserGurdenDatas.ContainsKey(userID))
            {
                Dictionary<int, LandCellAttr> gardenData = FarmManager.i.GetVisitUserData(userID);
                if (gardenData == null) return;
                if (gardenData.ContainsKey(index))
                {
                    landCell _cell = this.landCells[index - 1].GetComponent<landCell>();
                    _cell.SetCellAttr(gardenData[index]);
                    if (gardenData[index].plantInfo.growStage == GrowStage.PLANT_GROW_STAGE_SEEDING)
                    {
                        _cell.ChangeFlowerStage(GrowStage.PLANT_GROW_STAGE_SEEDING);
                    }
                    _cell.ChangeColliderBoxByStage(gardenData[index].plantInfo.growStage);
                    _cell.CountGrowTime();
                    _cell.UpdateLogic();
                    _cell.CreatPickedCoinAndBindBone(addedCoin, addedBindBone);
                }
            }
        }
    }

    /// <summary>
    /// Plant mode is entered only when it is off and the location is the Yard. Every other case
    /// calls ExitPlantMode, including a double tap outside the Yard while plant mode is already
    /// off.
    /// </summary>
    public override void FingerDoubleClick(FingerTouch evt)
    {
        if (!FarmManager.i.PlantMode && Global.i.loc == Locale.Yard)
        {
            //进入植物模式
            FarmManager.i.EnterPlantMode();
        }
        else
        {
            //退出植物模式
            FarmManager.i.ExitPlantMode();
        }
    }

    public override void FingerTouchEnd(FingerTouch evt)
    {
        // Touch end opens the icon only outside plant mode.
        if (!FarmManager.i.PlantMode)
        {
            DoShowIcon();
        }
    }

    void OnDestroy()
    {
        // The references are dropped when the object is destroyed.
        landCells = null;
        enterFarm = null;
    }

    void DoShowIcon()
    {
        // A false canShowIcon swallows a single touch and re-arms the flag, so only the next touch
        // can open the icon.
        if (!FarmManager.i.canShowIcon)
        {
            FarmManager.i.canShowIcon = true;
            return;
        }
        // Nothing happens if the icon is already shown, which keeps Open from being called twice.
        if (ePlant.showIcon)
        {
            return;
        }

        ePlant.Open();
        Debug.Log("33333");
    }

}
