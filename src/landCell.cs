/*
 * Drives one farm plot: it holds the plot's server data (LandCellAttr) and shows the earth, plant,
 * care-icon bubble and timer child objects to match it. SetCellAttr stores incoming data and picks
 * textures. Update then calls UpdateRender every 0.2 s to redraw, and UpdateLogic every 5 s to
 * recompute the need-water and need-insects flags that UpdateRender turns into bubble icons.
 * Player actions (plant, water, fertilize, insects, harvest, remove, unlock, quick harvest) pass
 * per-action 4-second click locks and resource checks, usually play an animation, and forward attr
 * to FarmManager's UpdateServerData. ChangeFlowerStage advances the stage locally, recomputes bad,
 * option and die times, and writes the result back through UpdateGurdenDataById. CountGrowTime
 * starts a once-per-second coroutine that advances a local copy of server time and feeds it to the
 * grow-time update.
 */
using UnityEngine;
using System;
using System.Collections;

using System.Collections.Generic;





/// <summary>
/// Touch input arrives through the BaseBehaviour overrides FingerDoubleClick and FingerTouchEnd.
/// The private handlers lower down (DoPlant, DoShow, QuickHarvest and the care actions) have no
/// caller in this class.
/// </summary>
public class landCell : BaseBehaviour
{
    /// <summary>
    /// Stays null until SetCellAttr succeeds. UpdateRender and UpdateLogic return early while it is
    /// null, and OnDestroy sets it back to null.
    /// </summary>
    private LandCellAttr attr;//		服务器端的数据
    public Transform earth;//		土地
    public Transform flower;//		植物
    public Transform think;//		水滴等图标
    /// <summary>
    /// The "icon" child of think, found in Start; its material is replaced by a copy there so that
    /// swapping the icon texture affects only this plot.
    /// </summary>
    private Transform thinkIcon;//	水滴等图标

    /// <summary>
    /// These three component caches are filled in Start and filled again in SetCellAttr if still
    /// null, because SetCellAttr can run before Start.
    /// </summary>
    private Flower flowerSrc;
    private Earth earthSrc;
    private CarePlant thinkSrc;

    /// <summary>
    /// Bug animation, created the first time UpdateRender sees isNeedInsects and parented under
    /// flower. After that it is only shown or hidden, never recreated.
    /// </summary>
    private GameObject anm_bug;
    public Transform show;//			计时

    /// <summary>
    /// ShowTime component of show, initialised in Awake; UpdateRender returns early while this is
    /// null.
    /// </summary>
    private ShowTime sTime;
    /// <summary>
    /// Every action animation made by PlayTargetCmdAnimation is added here; SetCellAttr destroys
    /// and clears them all when the plot holds no plant.
    /// </summary>
    private List<GameObject> stateAnim = new List<GameObject>();

    private float countDownTime = 0f;

    /// <summary>
    /// Accumulates frame time for the 0.2-second render tick in Update.
    /// </summary>
    private float UpdTm;
    /// <summary>
    /// Accumulates frame time for the 5-second logic tick in Update.
    /// </summary>
    private float updateInterval = 0f;

    /// <summary>
    /// Local clock seeded from server time by CountGrowTime and advanced by exactly one second per
    /// CountTime step.
    /// </summary>
    private System.DateTime dateTimeAtCount;

    /// <summary>
    /// Baseline collider size and bubble position captured in Start. ChangeColliderBoxByStage
    /// scales from these baselines, so repeated stage changes do not compound.
    /// </summary>
    private Vector3 flowerBoxSize = new Vector3();
    private Vector3 thinkPosition = new Vector3();

    private string[] GROW_STAGE_NAME = 
    {
        "",LocalLang.Farm.grow_stage1,"",LocalLang.Farm.grow_stage2,"",
        LocalLang.Farm.grow_stage3,LocalLang.Farm.grow_stage4,
        ""
    };
    private string[] GROW_STATE_NAME = 
    {
        LocalLang.Farm.grow_state1,LocalLang.Farm.grow_state2,LocalLang.Farm.grow_state3
    };

    // 消息发送锁
    System.DateTime lastWaterTime = System.DateTime.Now;
    /// <summary>
    /// Each action compares DateTime.Now with its timestamp and returns silently if under 4 seconds
    /// have passed. Because the fields start at construction time, an action within 4 seconds of
    /// the component being created is also ignored.
    /// </summary>
    System.DateTime lastFertilizeTime = System.DateTime.Now;
    System.DateTime lastInsectsTime = System.DateTime.Now;
    System.DateTime lastRemoveTime = System.DateTime.Now;
    System.DateTime lastClickFlowerTime = System.DateTime.Now;
    System.DateTime lastCareTime = System.DateTime.Now;
    System.DateTime lastAddPowerTM = System.DateTime.Now;
    System.DateTime lastUnLockTm = System.DateTime.Now;

    private static int[] boneArr = new int[] { 1, 1, 2, 2, 2, 2, 3, 3, 4, 4, 4, 4, 5, 5, 5, 5, 6, 6, 6, 6, 8, 8, 9, 9 };

    /// <summary>
    /// Quick-harvest cost table indexed by the plant's maxGrowHours minus one, clamped to 0..23 in
    /// getNeedBone; for example, 10 hours gives index 9 and a cost of 6.
    /// </summary>
    private static int[] boneArrNew = new int[] { 2, 2, 2, 2, 2, 3, 3, 4, 4, 6, 6, 8, 8, 10, 10, 10, 10, 12, 12, 12, 12, 14, 14, 16 };

    /// <summary>
    /// A double-click toggles FarmManager's plant mode on or off.
    /// </summary>
    public override void FingerDoubleClick(FingerTouch evt)
    {
        if (!FarmManager.i.PlantMode)
        {
            FarmManager.i.EnterPlantMode();
        }
        else
        {
            FarmManager.i.ExitPlantMode();
        }
    }

    /// <summary>
    /// Outside plant mode, a touch end sends DoShowIcon up the parent hierarchy;
    /// DontRequireReceiver means no error is raised if no ancestor handles it.
    /// </summary>
    public override void FingerTouchEnd(FingerTouch evt)
    {
        if (!FarmManager.i.PlantMode)
        {
            SendMessageUpwards("DoShowIcon", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Subscribes to EnterYardDlg (removed again in OnDestroy) so entering the yard forces a
    /// redraw, and initialises the timer display, which stays hidden until DoShow.
    /// </summary>
    void Awake()
    {
        FarmManager.i.EnterYardDlg += OnEnterYardUpdate;

        sTime = show.gameObject.GetComponent<ShowTime>();
        sTime.Init();
        show.gameObject.SetActive(false);
    }

    void Start()
    {
        Debug.Log("landcell start");

        // Copying the material keeps texture changes on this bubble from spreading to other plots
        // that share the original material.
        thinkIcon = think.FindChild("icon");
        thinkIcon.gameObject.GetComponent<Renderer>().material = GameObject.Instantiate(thinkIcon.gameObject.GetComponent<Renderer>().material) as Material;
        flowerSrc = flower.GetComponent<Flower>();
        earthSrc = earth.GetComponent<Earth>();
        thinkSrc = think.GetComponent<CarePlant>();

        // Captured before any stage change resizes the collider or moves the bubble.
        flowerBoxSize = flower.GetComponent<BoxCollider>().size;
        thinkPosition = think.localPosition;
    }

    void OnEnterYardUpdate()
    {
        UpdateRender();
    }

    /// <summary>
    /// A null argument keeps the previous attr. A locked plot hides earth, flower and bug and
    /// returns. An unlocked plot resets the add-power flags, uses the normal earth texture, and
    /// then either clears an empty plot or picks the plant texture from growStage. Stages not
    /// listed in the switch, such as HARVEST, keep whatever texture was set before.
    /// </summary>
    public void SetCellAttr(LandCellAttr _attr)
    {
        if (_attr == null)
        {
            Debug.Log("attr is null!");
            return;
        }
        attr = _attr;

        if (flowerSrc == null)
        {
            flowerSrc = flower.GetComponent<Flower>();
        }
        if (earthSrc == null)
        {
            earthSrc = earth.GetComponent<Earth>();
        }
        if (thinkSrc == null)
        {
            thinkSrc = think.GetComponent<CarePlant>();
        }

        // Returning here leaves attr already replaced, but none of the children are updated.
        if (flowerSrc == null || earthSrc == null || thinkSrc == null)
        {
            Debug.Log("-------------------! flowerSrc ==null || earthSrc == null || thinkSrc ==nul");
            return;
        }


        // The three child scripts receive the cell id so their own handlers can tell which plot
        // they belong to.
        flowerSrc.plantIndex = attr.cellID;
        earthSrc.cellIndex = attr.cellID;
        thinkSrc.plantIndex = attr.cellID;

        // 判断地块是否已经解锁
        if (!attr.isUnLocked)
        {
            earth.gameObject.SetActive(false);
            flower.gameObject.SetActive(false);
            if (anm_bug != null)
            {
                anm_bug.SetActive(false);
            }

            return;
        }
        else
        {
            earthSrc.isNeedAddPower = false;
            flowerSrc.isNeedAddPower = false;


            //普通状态
            earth.gameObject.GetComponent<Renderer>().material.mainTexture = Store.i.GetRes<Texture>("other/Farm/Textures/Normalearth");

            // An empty plantSid marks an empty plot: the soil stays visible, the plant is hidden,
            // and leftover action animations are destroyed.
            if (attr.plantInfo.plantSid == string.Empty)
            {
                earth.gameObject.SetActive(true);

                flower.gameObject.SetActive(false);

                //清除动画
                if (stateAnim != null)
                {
                    for (int i = 0; i < stateAnim.Count; i++)
                    {
                        Tool.Destroy(stateAnim[i]);
                    }
                    stateAnim.Clear();
                }
            }
            else
            {

                if (attr.plantInfo.plantSid != string.Empty)
                {
                    earth.gameObject.SetActive(true);

                    flower.gameObject.SetActive(true);
                }

                // The texture path is built from plantSid plus a suffix; for example, sid "X" in
                // HALF_MATURE loads "other/Farm/Textures/X_3", and in MATURE loads "X_5".
                switch (attr.plantInfo.growStage)
                {
                    //种子状态
                    case GrowStage.PLANT_GROW_STAGE_SEEDING:
                    case GrowStage.PLANT_GROW_STAGE_TO_HALF_MATURE:
                        flowerSrc.SetPlantTexture(Store.i.GetRes<Texture>("other/Farm/Textures/4f000001"));
                        break;
                    //半熟状态
                    case GrowStage.PLANT_GROW_STAGE_HALF_MATURE:
                    case GrowStage.PLANT_GROW_STAGE_TO_MATURE:
                        string target = "other/Farm/Textures/";
                        target += attr.plantInfo.plantSid + "_" + 3;
                        flowerSrc.SetPlantTexture(Store.i.GetRes<Texture>(target));
                        break;
                    //全熟状态
                    case GrowStage.PLANT_GROW_STAGE_MATURE:
                        string target1 = "other/Farm/Textures/";
                        target1 += attr.plantInfo.plantSid + "_" + 5;
                        flowerSrc.SetPlantTexture(Store.i.GetRes<Texture>(target1));
                        break;
                    //死亡状态
                    case GrowStage.PLANT_GROW_STAGE_DIE:
                        flowerSrc.SetPlantTexture(Store.i.GetRes<Texture>("other/Farm/Textures/4f000002"));
                        break;
                }
            }
        }


    }


    /// <summary>
    /// Each accumulator is reset to zero rather than reduced by the interval, so ticks come at
    /// least 0.2 s and 5 s apart and any overshoot is dropped.
    /// </summary>
    void Update()
    {
        UpdTm += Time.deltaTime;
        if (UpdTm > 0.2f)
        {
            UpdateRender();
            UpdTm = 0f;
        }

        //比较低频的更新
        updateInterval += Time.deltaTime;


        if (updateInterval > 5)
        {
            UpdateLogic();
            updateInterval = 0;
        }
    }


    /// <summary> 
    /// 刷新花园表现层
    /// </summary>
    public void UpdateRender()
    {
        if (attr == null)
        {
            return;
        }
        if (sTime == null)
        {
            return;
        }
        // A plot whose buy condition is not in use is hidden entirely and takes no further part in
        // rendering.
        if (!attr.buyCondtion.isUsed)
        {
            flower.gameObject.SetActive(false);
            earth.gameObject.SetActive(false);
            return;
        }

        // A locked plot shows only a purchase or unlock marker, and only in the player's own room.
        if (!attr.isUnLocked)
        {
            flower.gameObject.SetActive(false);
            earth.gameObject.SetActive(false);
            think.gameObject.SetActive(false);
            if (FarmManager.IsMyRoom)
            {
                if (DataFactory.MyUserData == null)
                {
                    return;
                }

                // A plot that can be unlocked now shows the buy texture and is flagged as being in
                // extend state.
                if (FarmManager.i.CanUnlockEarth(attr.cellID))
                {
                    flower.gameObject.SetActive(true);
                    flowerSrc.SetPlantTexture(Store.i.GetRes<Texture>("other/Farm/Textures/buy_earth"));
                    flowerSrc.isInExtendState = true;

                }
                else
                {
                    // Cells 1–6 form the left half and later cells the right half, offset by 6.
                    // Only the next cell in each half shows its unlock flag: with a left count of
                    // 2, cell 3 shows it; with a right count of 0, cell 7 (7 − 6 = 1) does.
                    if (attr.cellID <= 6)
                    {
                        if (attr.cellID == (FarmManager.i.GetLeftHalfCanUnlockEarthNum() + 1))
                        {
                            flower.gameObject.SetActive(true);
                            flowerSrc.SetPlantTexture(Store.i.GetRes<Texture>("other/Farm/Textures/unlock_flag_" + attr.cellID));
                        }
                    }
                    else
                    {
                        if((attr.cellID - 6)==(FarmManager.i.GetRightHalfCanUnlockEarthNum() + 1))
                        {
                            flower.gameObject.SetActive(true);
                            flowerSrc.SetPlantTexture(Store.i.GetRes<Texture>("other/Farm/Textures/unlock_flag_" + attr.cellID));
                        }
                    }
                    flowerSrc.isInExtendState = false;



                }

            }
            return;

        }
        else
        {
            flowerSrc.isInExtendState = false;
            earthSrc.isNeedAddPower = false;
            flowerSrc.isNeedAddPower = false;

            earth.gameObject.SetActive(true);
            earth.gameObject.GetComponent<Renderer>().material.mainTexture = Store.i.GetRes<Texture>("other/Farm/Textures/Normalearth");



            // An empty unlocked plot shows only soil; the flower, bubble and timer are hidden.
            if (attr.plantInfo.plantSid == string.Empty)
            {
                flower.gameObject.SetActive(false);
                think.gameObject.SetActive(false);
                show.gameObject.SetActive(false);
                return;
            }
            else
            {
                flower.gameObject.SetActive(true);
                // A dead plant gets its texture and returns before any bubble or timer handling.
                if (attr.plantInfo.growStage == GrowStage.PLANT_GROW_STAGE_DIE)
                {
                    flowerSrc.SetPlantTexture(Store.i.GetRes<Texture>("other/Farm/Textures/4f000002"));
                    return;
                }
                else if (attr.plantInfo.growPercentage < 0.5f)
                {
                    flowerSrc.SetPlantTexture(Store.i.GetRes<Texture>("other/Farm/Textures/4f000001"));
                }
                else if (attr.plantInfo.growPercentage < 1f)
                {
                    string target = "other/Farm/Textures/";
                    target += attr.plantInfo.plantSid + "_" + 3;
                    flowerSrc.SetPlantTexture(Store.i.GetRes<Texture>(target));
                }
                else
                {
                    string target1 = "other/Farm/Textures/";
                    target1 += attr.plantInfo.plantSid + "_" + 5;
                    flowerSrc.SetPlantTexture(Store.i.GetRes<Texture>(target1));
                }

                // The bug and bubble are hidden first so that only the branch matching the current
                // need turns them back on.
                if (anm_bug != null)
                {
                    anm_bug.SetActive(false);
                }
                if (think != null)
                {
                    think.gameObject.SetActive(false);
                }

                // Priority is water, then insects, then harvest. isNeedFertilize is not checked
                // here, so fertilizing never gets a bubble.
                if (attr.plantInfo.isNeedWatered)
                {
                    think.gameObject.SetActive(true);
                    if (anm_bug != null && Tool.IsObjActive(anm_bug.transform.gameObject))
                    {
                        Tool.SetActiveSelf(anm_bug.transform.gameObject, false);

                    }


                    if (attr.plantInfo.plantSid != string.Empty)
                    {
                        if (!Tool.IsObjActive(think.gameObject))
                        {
                            Tool.SetObjActive(think.gameObject, true);

                        }

                        // The texture is only reassigned when the current texture's name differs,
                        // which avoids reloading it on every 0.2-second tick.
                        if (thinkIcon.gameObject.GetComponent<Renderer>().material.mainTexture.name != "needWater")
                        {
                            thinkIcon.gameObject.GetComponent<Renderer>().material.mainTexture = Store.i.GetRes<Texture>("other/Farm/Textures/needWater");
                        }

                    }

                }
                else if (attr.plantInfo.isNeedInsects)
                {
                    think.gameObject.SetActive(true);
                    if (anm_bug == null)
                    {
                        // The bug is created on first need at a fixed local offset under flower
                        // and on its layer, then reused.
                        anm_bug = GameObject.Instantiate(Resources.Load("other/Farm/AnmPrefab/anm_bug")) as GameObject;

                        anm_bug.layer = flower.gameObject.layer;
                        anm_bug.transform.parent = flower;
                        anm_bug.transform.localPosition = new Vector3(3.0f, 6.5f, -14.0f);
                    }
                    else
                    {
                        anm_bug.SetActive(true);
                    }

                    if (thinkIcon.gameObject.GetComponent<Renderer>().material.mainTexture.name != "needInsects")
                    {
                        thinkIcon.gameObject.GetComponent<Renderer>().material.mainTexture = Store.i.GetRes<Texture>("other/Farm/Textures/needInsects");
                    }

                }
                else if (attr.plantInfo.CanHarvest(attr.lastOptionTime))
                {
                    think.gameObject.SetActive(true);
                    if (anm_bug != null)
                    {
                        anm_bug.SetActive(false);
                    }

                    if (thinkIcon.gameObject.GetComponent<Renderer>().material.mainTexture.name != "canHarvest")
                    {
                        thinkIcon.gameObject.GetComponent<Renderer>().material.mainTexture = Store.i.GetRes<Texture>("other/Farm/Textures/canHarvest");
                    }

                }
            }
        }

        // showProcess is switched on by DoShow.
        if (sTime.showProcess)
        {
            // tmpV is the progress left until the next checkpoint at 0.2, 0.4, 0.6, 0.8 or 1.0.
            // These are the same thresholds UpdateLogic uses for the insect and water flags, which
            // is why the icon alternates between ttCC and ttWater and ends on ttHarvest.
            if (attr.plantInfo.growPercentage < 1.0f)
            {
                float tmpV = 0f;
                if (attr.plantInfo.growPercentage <= 0.2f)
                {
                    tmpV = 0.2f - attr.plantInfo.growPercentage;
                    sTime.tfWater.GetComponent<Renderer>().material.mainTexture = Garden.i.ttCC;
                }
                else if (attr.plantInfo.growPercentage <= 0.4f)
                {
                    tmpV = 0.4f - attr.plantInfo.growPercentage;
                    sTime.tfWater.GetComponent<Renderer>().material.mainTexture = Garden.i.ttWater;
                }
                else if (attr.plantInfo.growPercentage <= 0.6f)
                {
                    tmpV = 0.6f - attr.plantInfo.growPercentage;
                    sTime.tfWater.GetComponent<Renderer>().material.mainTexture = Garden.i.ttCC;
                }
                else if (attr.plantInfo.growPercentage <= 0.8f)
                {
                    tmpV = 0.8f - attr.plantInfo.growPercentage;
                    sTime.tfWater.GetComponent<Renderer>().material.mainTexture = Garden.i.ttWater;
                }
                else
                {
                    tmpV = 1.0f - attr.plantInfo.growPercentage;
                    sTime.tfWater.GetComponent<Renderer>().material.mainTexture = Garden.i.ttHarvest;
                }

                sTime.ResetStageText();
                // Converts remaining progress to seconds through the plant's maxGrowDays; for
                // example, growPercentage 0.35 gives tmpV 0.05, and with 2 days that is 0.05 × 2 ×
                // 86400 = 8640 s.
                float mtime = tmpV * ItemMgr.i[attr.plantInfo.plantSid].std.maxGrowDays * 24f * 60f * 60f;
                sTime.ShowProcessTime(attr.plantInfo.plantName, "", LocalLang.Farm.grow_stage5, LocalLang.Farm.grow_stage6, mtime);


            }
            else
            {
                // A fully grown plant passes −1 as the time, and the stage text is moved instead
                // of reset.
                sTime.ShowProcessTime(attr.plantInfo.plantName, "", LocalLang.Farm.grow_stage6, "", -1);
                sTime.MoveStageText();
            }

            // getNeedBone returns 0 for an unknown plant; the clamp keeps the shown cost
            // non-negative.
            int bone = getNeedBone();
            if (bone < 0)
            {
                bone = 0;
            }
            sTime.SetQuickHavestBone(bone);
        }
    }

    /// <summary>
    /// 刷新花园逻辑层
    /// </summary>
    public void UpdateLogic()
    {
        if ((!FarmManager.isInited && !Global.i.isEnterGame) || attr == null)//不在花园页不进行计算
        {
            return;
        }
        if (!attr.buyCondtion.isUsed)
        {
            return;
        }
        if (attr.plantInfo.plantSid == string.Empty)
        {
            return;
        }

        // The death check uses server time, and ChangeFlowerStage also writes the change back
        // through FarmManager.
        if (attr.plantInfo.dieTM < BaseData.nowServerDateTime)
        {
            ChangeFlowerStage(GrowStage.PLANT_GROW_STAGE_DIE);
            think.gameObject.SetActive(false);
            return;
        }


        // Both flags are cleared first so that a flag from an earlier stage does not linger;
        // isNeedFertilize is left as it is.
        attr.plantInfo.isNeedWatered = false;
        attr.plantInfo.isNeedInsects = false;

        // For example, TO_MATURE at 0.65 sets isNeedInsects, while at 0.55 neither flag is set.
        // SEEDING sets isNeedWatered regardless of progress.
        switch (attr.plantInfo.growStage)
        {
            case GrowStage.PLANT_GROW_STAGE_SEEDING://已种植
                attr.plantInfo.isNeedWatered = true;
                break;
            case GrowStage.PLANT_GROW_STAGE_TO_HALF_MATURE://从种子到半熟
                if (attr.plantInfo.growPercentage >= 0.2f)
                {
                    attr.plantInfo.isNeedInsects = true;
                }
                break;
            case GrowStage.PLANT_GROW_STAGE_HALF_MATURE://半熟状态
                if (attr.plantInfo.growPercentage >= 0.4f)
                {
                    attr.plantInfo.isNeedWatered = true;
                }
                break;

            case GrowStage.PLANT_GROW_STAGE_TO_MATURE://从半熟到成熟
                if (attr.plantInfo.growPercentage >= 0.6f)
                {
                    attr.plantInfo.isNeedInsects = true;
                }
                break;
            case GrowStage.PLANT_GROW_STAGE_MATURE://成熟
                if (attr.plantInfo.growPercentage >= 0.8f)
                {
                    attr.plantInfo.isNeedWatered = true;
                }
                break;
            case GrowStage.PLANT_GROW_STAGE_HARVEST://满足收获条件
                break;
            case GrowStage.PLANT_GROW_STAGE_DIE://死亡
                break;
            case GrowStage.PLANT_GROW_STAGE_NONE://无状态
                break;
        }
    }

    /// <summary>
    /// Only the two growing stages get a badTime: local DateTime.Now plus half of maxGrowDays. For
    /// example, 4 grow days puts badTime 2 days ahead. The result is then written back through
    /// FarmManager.
    /// </summary>
    private void CalcBadTime()
    {
        if (attr.plantInfo.growStage != GrowStage.PLANT_GROW_STAGE_TO_HALF_MATURE
            && attr.plantInfo.growStage != GrowStage.PLANT_GROW_STAGE_TO_MATURE)
        {
            return;
        }

        DateTime badtime = DateTime.Now.AddDays(ItemMgr.i[attr.plantInfo.plantSid].maxGrowDays * 0.5);

        attr.plantInfo.badTime = badtime;

        FarmManager.i.UpdateGurdenDataById(attr.cellID, ref attr);
    }

    /// <summary>
    /// Derives action windows from badTime with D = maxGrowDays. Insects run from badTime − 0.1·D
    /// to badTime, and fertilizing from badTime − 0.4·D to badTime − 0.2·D. With D = 10,
    /// fertilizing runs from 4 to 2 days before badTime. CalcBadTime has to run first.
    /// </summary>
    private void CalcOptionsTimes()
    {
        if (attr.plantInfo.growStage != GrowStage.PLANT_GROW_STAGE_TO_HALF_MATURE
            && attr.plantInfo.growStage != GrowStage.PLANT_GROW_STAGE_TO_MATURE)
        {
            return;
        }

        attr.plantInfo.insectsTMBegin = attr.plantInfo.badTime.AddDays(ItemMgr.i[attr.plantInfo.plantSid].maxGrowDays * (-0.1f));
        attr.plantInfo.insectsTMEnd = attr.plantInfo.badTime;

        attr.plantInfo.fertilizeTMBegin = attr.plantInfo.badTime.AddDays(ItemMgr.i[attr.plantInfo.plantSid].maxGrowDays * (-0.4f));
        attr.plantInfo.fertilizeTMEnd = attr.plantInfo.badTime.AddDays(ItemMgr.i[attr.plantInfo.plantSid].maxGrowDays * (-0.2f));

        FarmManager.i.UpdateGurdenDataById(attr.cellID, ref attr);
    }

    /// <summary>
    /// Sets dieTM from server time: maxDieDays[0] for the half-mature pair and maxDieDays[1] for
    /// the mature pair, with the growing stages adding half of maxGrowDays. For example,
    /// TO_HALF_MATURE with D = 4 and maxDieDays[0] = 1 gives now + 3 days. Other stages keep dieTM
    /// but are still written back.
    /// </summary>
    private void CalcDieTime()
    {
        switch (attr.plantInfo.growStage)
        {
            case GrowStage.PLANT_GROW_STAGE_HALF_MATURE:
                attr.plantInfo.dieTM = BaseData.nowServerDateTime.AddDays(ItemMgr.i[attr.plantInfo.plantSid].maxDieDays[0]);
                break;
            case GrowStage.PLANT_GROW_STAGE_MATURE:
                attr.plantInfo.dieTM = BaseData.nowServerDateTime.AddDays(ItemMgr.i[attr.plantInfo.plantSid].maxDieDays[1]);
                break;
            case GrowStage.PLANT_GROW_STAGE_TO_HALF_MATURE:
                attr.plantInfo.dieTM = BaseData.nowServerDateTime.AddDays(ItemMgr.i[attr.plantInfo.plantSid].maxGrowDays * 0.5f + ItemMgr.i[attr.plantInfo.plantSid].maxDieDays[0]);
                break;
            case GrowStage.PLANT_GROW_STAGE_TO_MATURE:
                attr.plantInfo.dieTM = BaseData.nowServerDateTime.AddDays(ItemMgr.i[attr.plantInfo.plantSid].maxGrowDays * 0.5f + ItemMgr.i[attr.plantInfo.plantSid].maxDieDays[1]);
                break;
            default:

                break;
        }

        FarmManager.i.UpdateGurdenDataById(attr.cellID, ref attr);
    }

    /// <summary>
    /// Sets collider height to 0.4, 0.6 or 1.0 of the baseline, with center y at half that height
    /// so the box spans from the local origin upward. The bubble is raised to 0.62, 0.8 or 1.0 of
    /// its baseline height. For example, a baseline height of 10 gives SEEDING a height of 4 and a
    /// center of 2. HARVEST and NONE leave both unchanged.
    /// </summary>
    public void ChangeColliderBoxByStage(GrowStage newStage)
    {
        switch (newStage)
        {
            case GrowStage.PLANT_GROW_STAGE_SEEDING:
                flower.GetComponent<BoxCollider>().size = new Vector3(flowerBoxSize.x, 0.4f * flowerBoxSize.y, flowerBoxSize.z);
                flower.GetComponent<BoxCollider>().center = new Vector3(0,0.4f*flowerBoxSize.y/2.0f,0);
                think.localPosition = new Vector3(think.localPosition.x, 0.62f*thinkPosition.y, think.localPosition.z);
                break;
            case GrowStage.PLANT_GROW_STAGE_TO_HALF_MATURE:
                flower.GetComponent<BoxCollider>().size = new Vector3(flowerBoxSize.x, 0.4f * flowerBoxSize.y, flowerBoxSize.z);
                flower.GetComponent<BoxCollider>().center = new Vector3(0,0.4f*flowerBoxSize.y/2.0f,0);
                think.localPosition = new Vector3(think.localPosition.x, 0.62f*thinkPosition.y, think.localPosition.z);
                break;
            case GrowStage.PLANT_GROW_STAGE_HALF_MATURE:
            case GrowStage.PLANT_GROW_STAGE_TO_MATURE:
                flower.GetComponent<BoxCollider>().size = new Vector3(flowerBoxSize.x, 0.6f * flowerBoxSize.y, flowerBoxSize.z);
                flower.GetComponent<BoxCollider>().center = new Vector3(0,0.6f*flowerBoxSize.y/2.0f,0);
                think.localPosition = new Vector3(think.localPosition.x, 0.8f*thinkPosition.y, think.localPosition.z);
                break;
            case GrowStage.PLANT_GROW_STAGE_MATURE:
            case GrowStage.PLANT_GROW_STAGE_DIE:
                flower.GetComponent<BoxCollider>().size = new Vector3(flowerBoxSize.x, flowerBoxSize.y, flowerBoxSize.z);
                flower.GetComponent<BoxCollider>().center = new Vector3(0,flowerBoxSize.y/2.0f,0);
                think.localPosition = new Vector3(think.localPosition.x, thinkPosition.y, think.localPosition.z);
                break;
        }
    }

    /// <summary>
    /// 改为下一个阶段
    /// </summary>
    /// <returns>The flower stage.</returns>
    /// <param name="newStage">New stage.</param>
    public GrowStage ChangeFlowerStage(GrowStage newStage)
    {
        switch (newStage)
        {
            case GrowStage.PLANT_GROW_STAGE_SEEDING:
                attr.plantInfo.growStage = GrowStage.PLANT_GROW_STAGE_SEEDING;
                flowerSrc.SetPlantTexture(Store.i.GetRes<Texture>("other/Farm/Textures/4f000001"));
                Tool.SetActiveSelf(flower.gameObject, true);
                attr.plantInfo.isFertilized = false;
                attr.plantInfo.isInsects = false;
                attr.plantInfo.isWatered = false;
                attr.plantInfo.isNeedWatered = true;
                ChangeColliderBoxByStage(newStage);
                break;
            case GrowStage.PLANT_GROW_STAGE_TO_HALF_MATURE:

                attr.plantInfo.growStage = GrowStage.PLANT_GROW_STAGE_TO_HALF_MATURE;
                flowerSrc.SetPlantTexture(Store.i.GetRes<Texture>("other/Farm/Textures/4f000001"));
                attr.plantInfo.isWatered = true;
                attr.plantInfo.isNeedWatered = false;
                attr.plantInfo.isInsects = false;
                attr.plantInfo.isFertilized = false;
                ChangeColliderBoxByStage(newStage);
                break;
            case GrowStage.PLANT_GROW_STAGE_HALF_MATURE:
                attr.plantInfo.growStage = GrowStage.PLANT_GROW_STAGE_HALF_MATURE;
                string target3 = "other/Farm/Textures/";
                target3 += attr.plantInfo.plantSid + "_" + 3;
                flowerSrc.SetPlantTexture(Store.i.GetRes<Texture>(target3));
                CalcDieTime();

                attr.plantInfo.isWatered = false;
                attr.plantInfo.isNeedWatered = true;
                attr.plantInfo.isInsects = true;
                attr.plantInfo.isFertilized = true;
                attr.plantInfo.isNeedInsects = false;
                attr.plantInfo.isNeedFertilize = false;
                ChangeColliderBoxByStage(newStage);
                break;
            case GrowStage.PLANT_GROW_STAGE_TO_MATURE:
                attr.plantInfo.growStage = GrowStage.PLANT_GROW_STAGE_TO_MATURE;
                string target4 = "other/Farm/Textures/";
                target4 += attr.plantInfo.plantSid + "_" + 3;
                flowerSrc.SetPlantTexture(Store.i.GetRes<Texture>(target4));
                // The order matters: badTime has to be set before CalcOptionsTimes derives the
                // insect and fertilize windows from it. Each Calc call also writes attr back on
                // its own.
                CalcBadTime();
                CalcDieTime();
                CalcOptionsTimes();

                attr.plantInfo.isWatered = true;
                attr.plantInfo.isNeedWatered = false;
                attr.plantInfo.isInsects = false;
                attr.plantInfo.isFertilized = false;
                attr.plantInfo.isNeedInsects = false;
                attr.plantInfo.isNeedFertilize = false;
                ChangeColliderBoxByStage(newStage);
                break;
            case GrowStage.PLANT_GROW_STAGE_MATURE:
                attr.plantInfo.growStage = GrowStage.PLANT_GROW_STAGE_MATURE;
                string target5 = "other/Farm/Textures/";
                target5 += attr.plantInfo.plantSid + "_" + 5;
                flowerSrc.SetPlantTexture(Store.i.GetRes<Texture>(target5));
                CalcDieTime();

                attr.plantInfo.isWatered = true;
                attr.plantInfo.isNeedWatered = false;
                attr.plantInfo.isInsects = true;
                attr.plantInfo.isFertilized = true;
                attr.plantInfo.isNeedInsects = false;
                attr.plantInfo.isNeedFertilize = false;
                ChangeColliderBoxByStage(newStage);

                break;
            case GrowStage.PLANT_GROW_STAGE_DIE:
                attr.plantInfo.growStage = GrowStage.PLANT_GROW_STAGE_DIE;
                flowerSrc.SetPlantTexture(Store.i.GetRes<Texture>("other/Farm/Textures/4f000002"));

                attr.plantInfo.isNeedFertilize = false;
                attr.plantInfo.isNeedInsects = false;
                attr.plantInfo.isNeedWatered = false;
                break;
            default:
                break;
        }

        FarmManager.i.UpdateGurdenDataById(attr.cellID, ref attr);
        return newStage;
    }

    /// <summary>
    /// The prefab path is built from the enum name, so FarmCmd.Water loads "anm_Water". The
    /// instance is parented under flower at half its prefab scale and placed per command; commands
    /// not listed keep the prefab's own transform. It is tracked in stateAnim so it is destroyed
    /// when the plot empties.
    /// </summary>
    private void PlayTargetCmdAnimation(FarmCmd cmd)
    {
        GameObject anim = GameObject.Instantiate(Resources.Load("other/Farm/AnmPrefab/anm_" + cmd)) as GameObject;
        anim.transform.gameObject.layer = this.transform.gameObject.layer;
        anim.transform.parent = flower;
        Vector3 localScale = anim.transform.localScale; 
        anim.transform.localScale = 0.5f*localScale;
        switch (cmd)
        {


            case FarmCmd.Water:
                anim.transform.localPosition = new Vector3(-37.5f, 50, -6);
                anim.transform.localEulerAngles = new Vector3(45, 180, 0);
                break;
            case FarmCmd.Harvest:
                anim.transform.localPosition = new Vector3(4.5f, 50, -38.0f);
                anim.transform.localEulerAngles = new Vector3(45, 180, 0);
                break;
            case FarmCmd.Fertilize:
                anim.transform.localPosition = new Vector3(-38.5f, 39.5f, 6);
                anim.transform.localEulerAngles = new Vector3(0, 180, 0);
                break;
            case FarmCmd.Insects:
                anim.transform.localPosition = new Vector3(-41.5f, 50, -15f);
                anim.transform.localEulerAngles = new Vector3(45, 180, 45);
                break;
            case FarmCmd.RemoveFlower:
                anim.transform.localPosition = new Vector3(-15, 30.5f, -20);
                anim.transform.localEulerAngles = new Vector3(45, 180, 0);
                break;
        }


        Tool.SetActiveSelf(anim.gameObject, true);
        stateAnim.Add(anim.gameObject);
    }



    /// <summary>
    /// 点击种植
    /// </summary>
    /// <param name="flowerId"></param>
    /// <param name="bagIdx"></param>
    private void PlantFlower(string flowerId, string bagIdx)
    {
        if (attr.CanUse)
        {
            if ((DateTime.Now - attr.lastClickTime).TotalSeconds < 4) 
            {
                return;
            }
            attr.lastClickTime = DateTime.Now;
            BagMgr.i.doDeleteSeed();
            if (CatShopUI.i != null)
            {
                CatShopUI.i.HideItemDetailUI();
            }

            landCellAttrEx ext = new landCellAttrEx();
            ext.attr = new LandCellAttr();
            ext.attr.cellID = attr.cellID;
            ext.attr.plantInfo.growStage = GrowStage.PLANT_GROW_STAGE_SEEDING;
            ext.attr.plantInfo.plantNid = CommonUtils.ParseInt16(flowerId);
            ext.attr.plantInfo.plantSid = flowerId;
            ext.index = bagIdx;

            FarmManager.i.UpdateServerData(FarmCmd.Plant, ext);
        }
    }

    /// <summary>
    /// 点击浇水
    /// </summary>
    private void WaterFlower()
    {
        Debug.LogError("WaterFlower");

        if ((DateTime.Now - lastWaterTime).TotalSeconds < 4) 
        {
            return;
        }
        lastWaterTime = DateTime.Now;

        if(DataFactory.MyUserData.power < 3)
        {
            NoticeUi.iNote(LocalLang.Farm.lackof_energy);
            return;
        }

        if (!attr.plantInfo.isNeedWatered)
        {
            NoticeUi.iNote(LocalLang.Farm.noneed_water);
            return;
        }
        PlayTargetCmdAnimation(FarmCmd.Water);
        FarmManager.i.UpdateGurdenDataById(attr.cellID, ref attr);
        FarmManager.i.UpdateServerData(FarmCmd.Water, attr);

    }

    /// <summary>
    /// 点击施肥
    /// </summary>
    private void FertilizeFlower()
    {
        if ((DateTime.Now - lastFertilizeTime).TotalSeconds < 4) 
        {
            return;
        }
        lastFertilizeTime = DateTime.Now;
        if(DataFactory.MyUserData.power < 3)
        {
            NoticeUi.iNote(LocalLang.Farm.lackof_energy);
            return;
        }
        if (!attr.plantInfo.isNeedFertilize)
        {
            NoticeUi.iNote(LocalLang.Farm.noneed_fert);
            return;
        }

        //播放施肥动画
        PlayTargetCmdAnimation(FarmCmd.Fertilize);

        FarmManager.i.UpdateGurdenDataById(attr.cellID, ref attr);
        FarmManager.i.UpdateServerData(FarmCmd.Fertilize, attr);
    }

    /// <summary>
    /// 点击除虫
    /// </summary>
    private void InsectsFlower()
    {
        if ((DateTime.Now - lastInsectsTime).TotalSeconds < 4) 
        {
            return;
        }
        lastInsectsTime = DateTime.Now;

        if(DataFactory.MyUserData.power < 3)
        {
            NoticeUi.iNote(LocalLang.Farm.lackof_energy);
            return;
        }

        if (!attr.plantInfo.isNeedInsects)
        {
            NoticeUi.iNote(LocalLang.Farm.noneed_bug);
            return;
        }
        //播放除虫动画
        PlayTargetCmdAnimation(FarmCmd.Insects);

        FarmManager.i.UpdateGurdenDataById(attr.cellID, ref attr);
        FarmManager.i.UpdateServerData(FarmCmd.Insects, attr);
    }

    /// <summary>
    /// 点击收获
    /// </summary>
    private void HarvestFlower()
    {
        if (!Global.i.IsMyRoom)
        {
            return;
        }
        if (DataFactory.MyUserData.power < 3)
        {
            NoticeUi.iNote(LocalLang.Farm.lackof_energy);
            return;
        }

        if (attr.plantInfo.growStage !=  GrowStage.PLANT_GROW_STAGE_HARVEST)
        {
            NoticeUi.iNote(LocalLang.Farm.cannot_harvest);
            return;
        }
        
        if (attr.plantInfo.growStage == GrowStage.PLANT_GROW_STAGE_DIE)
        {
            NoticeUi.iNote(LocalLang.Farm.cannot_harvest_die);
            return;
        }

        if (attr.plantInfo.isHarvested)
        {
            NoticeUi.iNote(LocalLang.Farm.already_harvest);
            return;
        }

        if ((float)DateTime.Now.Subtract(attr.plantInfo.lastQeqHarvestTM).TotalSeconds < 30.0f)
        {
            NoticeUi.iNote(LocalLang.Farm.wait_harvest);
            return;
        }
        attr.plantInfo.lastQeqHarvestTM = DateTime.Now;
        //播放收获动画
        PlayTargetCmdAnimation(FarmCmd.Harvest);
        FarmManager.i.UpdateServerData(FarmCmd.Harvest, attr);
    }


    /// <summary>
    /// 点击铲除
    /// </summary>
    private void RemoveFlower()
    {
        if ((DateTime.Now - lastRemoveTime).TotalSeconds < 4)
        {
            return;
        }
        lastRemoveTime = DateTime.Now;
        if(DataFactory.MyUserData.power < 3)
        {
            NoticeUi.iNote(LocalLang.Farm.lackof_energy);
            return;
        }
        //播放铲除动画
        PlayTargetCmdAnimation(FarmCmd.RemoveFlower);
        FarmManager.i.UpdateServerData(FarmCmd.RemoveFlower, attr);
    }

    /// <summary>
    /// 点击植物
    /// </summary>
    private void OnClickFlower()
    {

        if ((DateTime.Now - lastClickFlowerTime).TotalSeconds < 4)
        {
            return;
        }
        lastClickFlowerTime = DateTime.Now;



        switch (FarmManager.i.FarmOptionState)
        {
            //铲除植物状态
            case FarmOption.RemoveFlower:
                RemoveFlower();
                break;
            //浇水状态
            case FarmOption.Water:
                WaterFlower();
                break;
            //除虫状态
            case FarmOption.Insects:
                InsectsFlower();
                break;
            //施肥状态
            case FarmOption.Fertilize:
                FertilizeFlower();
                break;
            //收获状态
            case FarmOption.Harvest:
                HarvestFlower();
                break;
        }
    }

    /// <summary>
    /// 点击植物  根据状态进行状态判断来浇水施肥或收获
    /// </summary>
    private void CareFlower()
    {
        if ((DateTime.Now - lastCareTime).TotalSeconds < 4)
        {
            return;
        }
        lastCareTime = DateTime.Now;


        if (attr.plantInfo.isNeedWatered)
        {
            WaterFlower();
        }
        else if (attr.plantInfo.isNeedFertilize)
        {
            FertilizeFlower();
        }
        else if (attr.plantInfo.isNeedInsects)
        {
            InsectsFlower();
        }
        else if (attr.plantInfo.CanHarvest(attr.lastOptionTime))
        {
            HarvestFlower();
        }
    }


    /// <summary>
    /// 为土地加点
    /// </summary>
    private void AddEarthPower()
    {
        if ((DateTime.Now - lastAddPowerTM).TotalSeconds < 4)
        {
            return;
        }
        lastAddPowerTM = DateTime.Now;
        if (attr.isUnLocked && attr.badTime <= DateTime.Now)
        {
            FarmManager.i.UpdateServerData(FarmCmd.AddEarthPower, attr);
        }
    }

    /// <summary>
    /// 点击解锁土地
    /// </summary>
    private void UnLockEarth()
    {
        if ((DateTime.Now - lastUnLockTm).TotalSeconds < 4)
        {
            return;
        }
        lastUnLockTm = DateTime.Now;
        if (!attr.isUnLocked)
        {
            if (attr.buyCondtion.gold != 0 && DataFactory.MyUserData.gameMoney < attr.buyCondtion.gold)
            {
                NoticeUi.iNote(LocalLang.Farm.lackof_money);
                return;
            }
            if (attr.buyCondtion.bone != 0 && DataFactory.MyUserData.allRMB < attr.buyCondtion.bone)
            {
                NoticeUi.iNote(LocalLang.Farm.lackof_bone);
                return;
            }

            if (DataFactory.MyUserData.level < attr.buyCondtion.level)
            {
                NoticeUi.iNote(LocalLang.Farm.lackof_lvl);
                return;
            }
            FarmManager.i.UpdateServerData(FarmCmd.UnLockEarth, attr);
        }
        else
        {
            if (DateTime.Now >= attr.badTime)
            {
                NoticeUi.iNote(LocalLang.Farm.lackof_fert);
            }
            return;
        }
    }


    /// <summary>
    /// 花园点击事件
    /// </summary>
    private void DoPlant()
    {
        // Plants the seed last chosen in BagMgr, using its sid and bag index.
        PlantFlower(BagMgr.i.prevChooseSeed.sId, BagMgr.i.prevChooseSeed.idx);
    }

    /// <summary>
    /// Opens the timer panel, which UpdateRender then refreshes each tick; alpha is reset and the
    /// start time is set to Time.time.
    /// </summary>
    private void DoShow()
    {
        sTime.showProcess = true;
        show.gameObject.SetActive(true);
        sTime.myAlpha = 1f;
        sTime.tagTime = Time.time;

        Debug.Log("show");
    }

    /// <summary>
    /// Returns 0 when the plant sid is not known to ItemMgr; otherwise it looks up boneArrNew by
    /// maxGrowHours − 1, clamped to the table's range.
    /// </summary>
    private int getNeedBone()
    {
        int bone = 0;
        string plantSid = attr.plantInfo.plantSid;
        if (ItemMgr.i[plantSid] != null)
        {
            int hour = ItemMgr.i[plantSid].maxGrowHours;
            int idx = hour - 1;
            idx = Mathf.Max(0, idx);
            idx = Mathf.Min(idx, boneArrNew.Length - 1);
            bone = boneArrNew[idx];
        }

        return bone;

    }

    /// <summary>
    /// A cost of zero (unknown plant) sends nothing. The balance check uses rmbMoney, and the
    /// confirmation dialog gets message id "10358" with the cost and bone label as arguments.
    /// SureToQuickHarvest runs only on confirm.
    /// </summary>
    private void QuickHarvest()
    {
        int bone = getNeedBone();


        if (bone <= 0)
        {
            return;
        }

        if (DataFactory.MyUserData.rmbMoney < bone)
        {
            NoticeUi.iNote(LocalLang.LACK_OF_RMB);
            return;
        }


		MsgConfirmUI.i.Alert(true, SureToQuickHarvest, null, "10358", new string[]{ bone.ToString(), LocalLang.CommConst.STR_BONE });
    }

    /// <summary>
    /// The dialog parameter is ignored; the harvest animation plays and attr is sent with the
    /// QuickHarvest command.
    /// </summary>
    private void SureToQuickHarvest(object param)
    {
        PlayTargetCmdAnimation(FarmCmd.Harvest);
        FarmManager.i.UpdateServerData(FarmCmd.QuickHarvest, attr);

    }

    /// <summary>
    /// Unsubscribing keeps FarmManager's event from calling this destroyed component. The nulled
    /// transforms make CreatPickedCoinAndBindBone skip its drops afterwards.
    /// </summary>
    void OnDestroy()
    {
        FarmManager.i.EnterYardDlg -= OnEnterYardUpdate;
        attr = null;
        earth = null;
        flower = null;
        think = null;
    }


    #region 倒计时

    /// <summary>
    /// Stopping by name first ends any running chain so only one counter runs. Restarting also
    /// reseeds the local clock from server time.
    /// </summary>
    public void CountGrowTime()
    {
        StopCoroutine("CountTime");
        dateTimeAtCount = BaseData.nowServerDateTime;
        StartCoroutine("CountTime");
    }

    /// <summary>
    /// Each step waits one second, advances the local clock by exactly one second, updates the
    /// plant's grow time, and starts a fresh instance of itself rather than looping. The chain ends
    /// when attr is null or the plot is empty.
    /// </summary>
    private IEnumerator CountTime()
    {

        if (attr == null || attr.plantInfo == null || attr.plantInfo.plantSid == string.Empty)
        {
            yield break;
        }

        yield return new WaitForSeconds(1.0f);

        dateTimeAtCount = dateTimeAtCount.AddSeconds(1);
        FarmMsgAction.UpdatePlantGrowTime(attr.plantInfo, dateTimeAtCount, attr.lastOptionTime);

        StartCoroutine("CountTime");
    }


    /// <summary>
    /// Drops coin and bone pickups at the flower's world position; amounts of zero or less, or a
    /// null flower after OnDestroy, skip that drop.
    /// </summary>
    public void CreatPickedCoinAndBindBone(int addedCoin, int addedBineBone)
    {
        if (addedCoin > 0 && flower != null)
        {
            ItemFactory.DropPickedCoin(flower.position, addedCoin);
        }

        if (addedBineBone > 0 && flower != null)
        {
            ItemFactory.DropPickedBone(flower.position, addedBineBone);
        }
    }
    #endregion
}
