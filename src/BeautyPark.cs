/*
 * Runs a side-scrolling park scene. A singleton holds two room units: the current one and a
 * neighbour kept deltaH to one side. The player's dog is moved by mouse drag. Act stores the
 * target locale in static state and loads the scene. Start builds the dog, sets textures and asks
 * BeautyParkMgr to initialise, while the static i-wrappers let other code reach EnterPark, Dress
 * and the rest on the live instance. Each frame with a direction, UpdDogGo either walks the dog
 * itself or scrolls the units under it, refilling and swapping the neighbour as it nears the
 * centre; Leave tears it all down and resets shared flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BeautyPark: MouseGo
{
    /// <summary>
    /// Live scene instance, set in Awake and cleared in Gc; the static i-prefixed wrappers return
    /// silently while it is null.
    /// </summary>
    public static BeautyPark i;

    public Transform m_sky;
    public Texture m_picDay;
    public Texture m_picNight;
    public Transform m_sun;
    public Texture m_picSun;
    public Texture m_picMoon;

    //---------------------------public------------------------------------------//
    public static int initRoomId;
    /// <summary>
    /// Set by EnterPark from fixHouseIdx and passed to both GoToFixHouse and EnterButy's Init.
    /// </summary>
    public static int bInitRoomId;
    /// <summary>
    /// Locale chosen by Act before the scene loads; Start and Dress branch on it, and CommGc puts
    /// it back to None.
    /// </summary>
    public static Locale loc;
    /// <summary>
    /// Room index EnterPark jumps to when above 1; it is reset to 1 on that entry, so it applies
    /// only once.
    /// </summary>
    public static int fixHouseIdx = 1;
    public static bool isVisitFromBeautyPark;

    //通过非本地图加载，结束本地图时不必再加载，但需恢复场景如按钮显示
    static bool isLoadLv = false;

    //---------------------------private-----------------------------------------//
    public Transform cam;
    public BeautyParkUnit currUnit;
    public Transform stdHead;
    public Transform road;
    public Transform ground;
    public Transform grass;
    public Texture2D roadTt;
    public Texture2D roadTtN;
    public Texture2D groundTt;
    public Texture2D groundTtN;
    public Texture2D grassTt;
    public Texture2D grassTtN;
    public Texture2D msgTt;
    public Texture2D msgOnTt;
    public Texture2D bRoadTt;

    /// <summary>
    /// Distance between the current and neighbour unit, chosen from Global.i.loc rather than the
    /// static loc: 580 for Park or BeautyPark, 980 for Buty, 550 otherwise.
    /// </summary>
    float deltaH                                         //标准幅值增量
    {
        get
        {
            if (Global.i.loc == Locale.Park || Global.i.loc == Locale.BeautyPark)
            {
                return 580.0f;
            }
            if (Global.i.loc == Locale.Buty)
            {
                return 980.0f;
            }
            return 550.0f;
        }
    }
    public float halfH = 0;                                 //场景半宽值
    public float unitH = 0;                                 //场景判别值
    static int initRoomIdx;                                 //普通园初始时，首次进入判定值
    /// <summary>
    /// Its absolute value, 175, acts as the room step: GoToFixHouse offsets by it, and UpdDogGo
    /// compares against ±175 to pick the nearest room and gate neighbour swaps.
    /// </summary>
    static float initUnitH = -175.0f;                       //需与标准幅差别化
    static NbType initNbType;                               //下方房屋群标识，记录操作后标识

    public BeautyParkUnit nbUnit;                           //下一个nb 房屋群Unit
    /// <summary>
    /// Six entries, filled only for the H3V2 and H5V3 screen ratios; on any other ratio they all
    /// stay at zero.
    /// </summary>
    static float[] roomHs;                                  //水平位置值集
    /// <summary>
    /// Prev means a positive dogSpeed and Next a negative one; Update only drives movement while it
    /// is one of these two.
    /// </summary>
    public NbType dogDir;                                   //小狗jog运动方向
    public float dogStdPer;                                 //运动分割点
    public float dogEdgePer;                                //运动极值
    public float dogPer;                                    //运动进度值
    public bool isPrevEnd;                                  //运动到prev最后一个值
    public bool isNextEnd;                                  //运动到next最后一个值
    public bool bIsPrevEnd;                                 //forHouse运动到prev最后一个值
    public bool bIsNextEnd;                                 //forHouse运动到next最后一个值
    /// <summary>
    /// Set after the end-of-street notice so further drags are ignored until DogStop clears it on
    /// release.
    /// </summary>
    public bool isStopMouse;
    public float dogSpeed;                                  //小狗当前速度
    public float dogMaxSpeed;                               //最大值速度
    public float dogMinSpeed;                               //最小值速度
    public float dogSpeedLen;                               //速度值差值
    public float dogBoxSpeed;                               //箱子判定速度
    public float mousePer;                                  //鼠标位置与根位置比
    static int bInitRoomIdx;                                //普通园初始时，首次进入判定值
    static float bInitUnitH;                                //需与标准幅差别化
    static NbType bInitNbType;                              //下方房屋群标识，记录操作后标识
    public Transform tarBox;                                //房屋群箱子限制
    static float[] bRoomHs;                                 //水平位置值集
    public bool isOpenBox;                                  //开箱子判定

    public LinkedList<ParkDog> passers;                     //过客信息
    public float prevPsrTime;                               //过客换装间隔时间
    public bool isUpdDog;

    /// <summary>
    /// Runs once before the class is first used, so the entry values and position tables exist
    /// before Act or LogoutGC touch them.
    /// </summary>
    static BeautyPark()
    {
        InitRoomVal();
        //-H-
        roomHs = new float[6];
        bRoomHs = new float[18];
        switch (Global.scrnRatio)
        {
            case ScrnRatio.H3V2:
            case ScrnRatio.H5V3:
                roomHs[0] = -380.0f;
                roomHs[1] = -250.0f;
                roomHs[2] = -100.0f;
                roomHs[3] = 380.0f;
                roomHs[4] = 250.0f;
                roomHs[5] = 100.0f;
                break;
        }
        //
        for (int i = 0; i < bRoomHs.Length; i++)
        {
            if (i < 9)
            {
                bRoomHs[i] = (i - 9) * 111.0f;
            }
            else
            {
                bRoomHs[i] = (bRoomHs.Length - i) * 111.0f;
            }
        }
    }

    // Use this for initialization
    public void Awake()
    {
        // Reparents under Global.i before registering as the singleton.
        transform.parent = Global.i.transform;
        i = this;
    }

    public void RefreshUnit()
    {
        currUnit.Refresh();
        nbUnit.Refresh();
    }
   

    static void InitRoomVal()
    {
        // Also puts bInitRoomIdx back to 4, the room slot EnterButy toggles on entry.
        initRoomId = -1;                                               //普通园初始进入位置，与初始unitH共同作用
        initRoomIdx = 1;

        bInitRoomId = -1;                                               //美屋初始进入位置，与初始unitH共同作用
        bInitRoomIdx = 4;
    }
    /// <summary>
    /// Resets all static entry state, including the shared CommGc part, so the next login starts
    /// from room defaults; instance fields are not touched.
    /// </summary>
    public static void LogoutGC()
    {
        CommGc();
        InitRoomVal();                            

        // initUnitH returns to its starting value after logout, so the room width derived from
        // Mathf.Abs(initUnitH) stays valid.
        initUnitH = -175.0f;                                                  //初始进入样位置，进一步调整
        initNbType = NbType.None;                                      //下方nbUnit初始取值标识，需随起始进入而变

        bInitUnitH = 0.0f;
        bInitNbType = NbType.None;
    }

    //公共清除
    static void CommGc()
    {
        loc = Locale.None;
        isLoadLv = false;
    }

    public static void Act(object param)
    {
        // The param arrives as a boxed int and is cast to Locale.
        Locale lo = (Locale)((int)param);
        // When the scene was already loaded through here, a request for the same locale is
        // ignored. Any other locale is deferred: House receives Act and the new locale as its
        // bridge callback and parameter, and House's Enter is invoked after two seconds.
        if (isLoadLv)
        {
            if (lo == loc)
            {
                return;
            }
            DarkUi.i.isAct = true;
            House.i.BridgeCall = new OkFunction(BeautyPark.Act);
            House.i.bridgeParam = lo;
            House.i.Invoke("Enter", 2.0f);
        }
        else
        {
            // A fresh entry is refused while House is arriving or Global forbids leaving.
            // Otherwise the visit target is cleared, the player's own room is flagged, loc is
            // stored for Start, and the level is loaded.
            if (House.i.isCaming)
                return;
            if (Global.i.IsForbidOut())
                return;
            isLoadLv = true;
            DataFactory.VisitUserId = string.Empty;
            Global.i.IsMyRoom = true;
            BeautyPark.loc = lo;
            DarkUi.i.isAct = true;
            Native.i.LoadLv("BeautyPark");
        }
    }

    /// <summary>
    /// Static forwarders for callers without a reference to the instance.
    /// </summary>
    public static void iDress() { if (i == null) return; i.Dress(); }
    public static void iOpenBox() { if (i == null) return; i.OpenBox(); }
    public static void iDelBox() { if (i == null) return; i.DelBox(); }
    public static void iEnterPark() { if (i == null) return; i.EnterPark(); }
    public static void iEnterButy() { if (i == null) return; i.EnterButy(); }
    public static void iUpdUnit() { if (i == null) return; i.UpdUnit(); }
    public static void FixNbPosi(int id, bool isRdm = false)
    {

    }
    public static void FixPyPosi(int id, bool isRdm = true)
    {
 
    }

    // Use this for initialization
    public void Start () 
    {
        halfH = deltaH / 2.0f;
        unitH = 110.0f;      //标准 width
        dogEdgePer = 0.3f;
        // With a maximum of 180, the minimum is 54, the box-approach speed 90 and the range
        // dogSpeedLen 126, which DogGoFreq uses to scale the walk animation.
        dogMaxSpeed = 180.0f;
        dogMinSpeed = 0.3f * dogMaxSpeed;
        dogBoxSpeed = 0.5f * dogMaxSpeed;
        dogSpeedLen = dogMaxSpeed - dogMinSpeed;
        passers = new LinkedList<ParkDog>();
        prevPsrTime = Time.time;
        // The neighbour is a clone of currUnit placed at initUnitH + deltaH, e.g. -175 + 580 = 405
        // in the park.
        nbUnit = Tool.Inst<BeautyParkUnit>(currUnit);
        Tool.CompX(nbUnit, initUnitH + deltaH);
        Dress();
        Global.i.actCamera = cam;
        Global.i.UnactUi();
        UserUi.i.OnPark();
        IconViewMng.i.OnPark();
        // Builds the active dog only when none exists yet, at this object's height and depth 40.
        if (DogMgr.i.iDog == null)
        {
            Transform actDog = DogMgr.i.BldIDog(DataFactory.GetData<GameData>(DogMgr.myNowActName));
            Vector3 posi = actDog.position;
            posi.y = transform.position.y;
            posi.z = 40;
			actDog.position = posi;
            actDog.localScale = new Vector3(0.8f,0.8f,0.8f);
        }
        // InitDog then moves the dog to this object's x, facing -90 degrees (the same facing used
        // when walking Next); dogPer starts as its x divided by unitH (110).
        InitDog(DogMgr.i.iDog, -1);
        dogPer = Tool.CompX(DogMgr.i.iDog) / unitH;
        DogMgr.i.ScaleIDog();
        if (DogMgr.i.iDogScript != null)
        {
            DogMgr.i.iDogScript.ParkStand();
        }
        // Only the BeautyPark and Buty locales ask the manager to initialise their rooms; other
        // locales skip it.
        switch (loc)
        {
            case Locale.BeautyPark:
                FixUi.i.OnButy();
                UserUi.i.OnButy();
                BeautyParkMgr.i.InitNb();
                break;

            case Locale.Buty:
                FixUi.i.OnButy();
                UserUi.i.OnButy();
                BeautyParkMgr.i.InitPy();
                break;
        }

        //白天黑夜切换
        if (Global.i.isDay)
        {
            m_sky.GetComponent<Renderer>().sharedMaterial.mainTexture = m_picDay;
            m_sun.GetComponent<Renderer>().sharedMaterial.mainTexture = m_picSun;
        }
        else
        {
            m_sky.GetComponent<Renderer>().sharedMaterial.mainTexture = m_picNight;
            m_sun.GetComponent<Renderer>().sharedMaterial.mainTexture = m_picMoon;
        }

        // Snow is hung on both units so it scrolls with them.
        if (BaseData.isSnowing)
        {
            snowParents.Clear();
            snowParents.Add(currUnit.transform);
            snowParents.Add(nbUnit.transform);
            CreatSnow();
        }

    }

    /// <summary>
    /// 跳转至已知幸运屋
    /// </summary>
    /// <param name="idx">Room index.</param>
    public void GoToFixHouse(int idx)
    {
        // Indices outside the manager's minId..maxId range are ignored.
        if (idx < BeautyParkMgr.i.minId || idx > BeautyParkMgr.i.maxId)
        {
            return;
        }

        // Rooms are grouped in threes starting at 1 (1-3, 4-6, and so on), and fixId is the first
        // room of idx's group. For idx 5: 5/3 = 1, 5%3 = 2, so fixId = 1*3+1 = 4. For idx 6 the
        // remainder is 0, so fixId = 6-2 = 4.
        int unitId = idx / 3;
        int tempId = idx % 3;
        int fixId = 1;
        if (tempId == 0)
        {
            fixId = idx - 2;
        }
        else
        {
            fixId = unitId * 3 + 1;
        }

        // The unit is shifted by the room's offset in its group: offset 0, 1 or 2 gives -175, 0 or
        // 175. The neighbour goes deltaH to the right, except at offset 2, where it goes to the
        // left (175 - 580 = -405 in the park).
        float newUnitH = initUnitH + (idx - fixId) * Mathf.Abs(initUnitH);
        float newNbUnitH = newUnitH + deltaH;

        if ((idx - fixId) > 1)
        {
            newNbUnitH = newUnitH - deltaH;
        }

        Tool.CompX(currUnit, newUnitH);
        Tool.CompX(nbUnit, newNbUnitH);

        currUnit.Init(fixId);                                                  //参数为当前unit第一个room下标，通过fixid可得其他对应room取值范围，不空缺

        // Opens the info toggle for the chosen room, found at rooms[idx - fixId] within the unit.
        BeautyParkNbInfo.i.Toggle(currUnit.rooms[idx - fixId].transform, false);

    }
    void EnterPark()
    {
        // Clears DogRef's three lists before entering.
        DogRef.i.dkinTts.Clear();
        DogRef.i.dkinATts.Clear();
        DogRef.i.dEyeTts.Clear();
        // Uses fixHouseIdx when it is above 1 and room 1 otherwise, then resets it so later
        // entries start at room 1.
        bInitRoomId = (fixHouseIdx > 1) ? fixHouseIdx : 1;
        fixHouseIdx = 1;
        GoToFixHouse(bInitRoomId);
        // The neighbour is hidden before UpdNbUnit re-places it; while initNbType is None,
        // UpdNbUnit does nothing.
        nbUnit.UpdType(NbType.None);
        UpdNbUnit(initNbType);
        DarkUi.i.isAct = false;
        // Music plays only when the entry did not come through a find; the find flag is consumed
        // here.
        if (BeautyParkMgr.i.isFind)
        {
            BeautyParkMgr.i.isFind = false;
        }
        else
        {
            //播放背景音乐
            SoundManager.Instance.PlayMusic();
        }
    }
    void EnterButy()
    {
        // Uses a fixed unit position of -430 instead of the GoToFixHouse offsets, and toggles the
        // room at bInitRoomIdx (4 after InitRoomVal); the rest mirrors EnterPark with the bIsFind
        // flag.
        Tool.CompX(currUnit, -430.0f);
        currUnit.Init(bInitRoomId);                                                   //参数为当前unit第一个room下标，通过fixid可得其他对应room取值范围，不空缺
        BeautyParkNbInfo.i.Toggle(currUnit.rooms[bInitRoomIdx].transform, false);
        nbUnit.UpdType(NbType.None);
        UpdNbUnit(bInitNbType);
        DarkUi.i.isAct = false;
        if (BeautyParkMgr.i.bIsFind)
        {
            BeautyParkMgr.i.bIsFind = false;
        }
        else
        {
            //播放背景音乐
            SoundManager.Instance.PlayMusic();
        }
    }
    public void Update()
    {
        // Runs the walk-and-scroll step only while a drag or box search has set a direction;
        // DogStop sets None, which freezes it.
        if (dogDir == NbType.Prev || dogDir == NbType.Next)
        {
            UpdDogGo();
        }
    }
    //---------------------------------------------Mouse-----------------------------------------------//
    public override void MouseDown(Transform tf, Vector3 posi)
    {
        // Any press hides BeautyParkUi and closes an open neighbour info panel before the hit is
        // handled.
        BeautyParkUi.i.isAct = false;
        if (BeautyParkNbInfo.i.dog != null)
        {
            //第二ui是否暴露，用一个unit比较。
            //如果暴露操作只关闭该ui。
            BeautyParkNbInfo.i.Unact();
        }
        switch (tf.gameObject.layer)
        {
            case (int)Constants.LAYER_DRAG:
                // Drag presses are ignored while a box is being opened or the cat shop is open; an
                // open park menu is closed before the dog starts moving.
                if (isOpenBox) { return; }
                if (CatShopUI.IsOpen) { return; }

                if (FixUi.i.menuParkVisible)
                {
                    FixUi.i.OnClickParkMenu();
                }

                DogGo(posi);
                break;
            case (int)Constants.LAYER_TEMP1:
                // Hits on this layer are lamps, and the hit's parent must carry a BeautyParkUnit.
                tf.parent.GetComponent<BeautyParkUnit>().SwitchLamp(tf);
                break;
        }
    }

    public override void MouseMove(Transform tf, Vector3 posi)
    {
        switch (tf.gameObject.layer)
        {
            case (int)Constants.LAYER_DRAG:
                if (isOpenBox) { return; }
                if (CatShopUI.IsOpen) { return; }
                DogGo(posi);
                break;
        }
    }
    public override void MouseUp(Transform tf, Vector3 posi)
    {

        switch (tf.gameObject.layer)
        {
            case (int)Constants.LAYER_DRAG:
                if (isOpenBox) { return; }
                // Releasing a drag stops the dog even with the cat shop open, since only the box
                // check guards this case.
                DogStop();
                break;
          
            case (int)Constants.LAYER_ITEM:
                BeautyParkNbInfo.i.Toggle(tf, true);
                break;
        }
    }
    
    public void DogGo(Vector3 posi)
    {
        if (isStopMouse) { return; }
        // Turns the pointer x into a target on the same scale as dogPer: 0.5 minus the screen
        // fraction.
        mousePer = 0.5f - Tool.PerScrnH(posi.x);                                       //posi.y == 0.5 bottom，越往上百分比越小
        UpdDogSpeed();
    }
    public void DogStop()
    {
        if (DogMgr.i.iDogScript != null)
        {
            DogMgr.i.iDogScript.ParkStand();
        }
        // Clears direction, speed, target and the end-of-street block together; Update then stops
        // calling UpdDogGo.
        isStopMouse = false;
        dogDir = NbType.None;
        dogSpeed = 0.0f;
        mousePer = 0.0f;
    }
    void UpdDogGo()
    {
        // Reset each frame; UpdDogDelta sets it true when the dog itself moved rather than the
        // units.
        isUpdDog = false;
        if (dogDir == NbType.Prev)                                                      //如果动的话，每一帧刷新当前per
        {                                                                              //min根据实际情况缩放
            // Moving Prev lifts both Next bans, but an active Prev ban leaves the dog frozen in
            // place with its direction kept.
            BeautyParkMgr.i.isNextBan = false;
            BeautyParkMgr.i.bIsNextBan = false;
            if (BeautyParkMgr.i.isPrevBan || BeautyParkMgr.i.bIsPrevBan) { return; }
            DogMgr.i.iDog.eulerAngles = 90 * Vector3.up;
            // The dog walks on its own instead of scrolling the units while it is short of
            // dogStdPer, at an end of the street, or heading for a box.
            if (dogPer < dogStdPer || isPrevEnd || bIsPrevEnd || tarBox != null)
            {
                // At an end the dog may still walk out to dogEdgePer (0.3, i.e. x 33 with unitH
                // 110). Past that, movement stops, isStopMouse blocks the drag, and the end notice
                // shows.
                if ( dogPer > dogEdgePer)
                {
                    if(isPrevEnd || bIsPrevEnd)
                    {
                        DogStop();
                        isStopMouse = true;
                        NoticeUi.iNote(LocalLang.Park.end);
                        return;
                    }
                }

                UpdDogDelta();
                // Walking Prev moves the dog toward larger x, so the box counts as reached once it
                // is no longer ahead (BoxPrevDog false).
                if (tarBox != null && !BoxPrevDog())
                {
                    SeekOver();
                }
                return;
            }
            else
            {
                // Scrolling again clears the end flags for the opposite side.
                isNextEnd = false;
                bIsNextEnd = false;
            }
        }
        else
        {
            BeautyParkMgr.i.isPrevBan = false;
            BeautyParkMgr.i.bIsPrevBan = false;
            if (BeautyParkMgr.i.isNextBan || BeautyParkMgr.i.bIsNextBan) { return; }
            DogMgr.i.iDog.eulerAngles = -90 * Vector3.up;
            // Mirror of the Prev branch with the signs flipped; here the box is reached once
            // BoxPrevDog turns true.
            if (dogPer > dogStdPer || isNextEnd || bIsNextEnd || tarBox != null)
            {
                if (dogPer < -dogEdgePer)
                {
                    if (isNextEnd || bIsNextEnd)
                    {
                        DogStop();
                        isStopMouse = true;
                        NoticeUi.iNote(LocalLang.Park.end);
                        return;
                    }
                }

                UpdDogDelta();
                if (tarBox != null && BoxPrevDog())
                {
                    SeekOver();
                }
                return;
            }
            else
            {
                isPrevEnd = false;
                bIsPrevEnd = false;
            }
        }
      
        // The current unit moves opposite to the dog's speed, and delta is its resulting offset.
        // deltaNb is read before this frame's UpdNbUnit, so it holds the neighbour's earlier
        // placement.
        float delta = Tool.CompDeltaX(currUnit, Time.deltaTime * -dogSpeed);                  //在原来的基础上，鼠标scrnH 作用于unitH
        float deltaNb = Tool.CompX(nbUnit);                                                  //dog 作用于deltaX, deltaX作用于UnitH, UnitH 作用于deltaNbUnitH
        
        // Picks the room nearest world x 0 for the info toggle, stepping by 175. Below -175 it
        // compares the current first room with the neighbour's last. Between -175 and 175 it
        // compares adjacent current rooms: delta -50 compares rooms 0 and 1, delta 50 compares
        // rooms 1 and 2. Above 175 it compares the current last room with the neighbour's first.
        if (delta < -Mathf.Abs(initUnitH))
        {
            if (Mathf.Abs(currUnit.rooms[0].transform.position.x) <= Mathf.Abs(nbUnit.rooms[2].transform.position.x))
            {
                BeautyParkNbInfo.i.Toggle(currUnit.rooms[0].transform, false);                                              //nb room.id == -1, curr room.id + (-1)
            }
            else
            {
                BeautyParkNbInfo.i.Toggle(nbUnit.rooms[2].transform, false);
            }
        }
        else if (delta < Mathf.Abs(initUnitH))
        {
            if (delta <= 0)
            {
                if (Mathf.Abs(currUnit.rooms[0].transform.position.x) <= Mathf.Abs(currUnit.rooms[1].transform.position.x))
                {
                    BeautyParkNbInfo.i.Toggle(currUnit.rooms[0].transform, false);                                              //nb room.id == -1, curr room.id + (-1)
                }
                else
                {
                    BeautyParkNbInfo.i.Toggle(currUnit.rooms[1].transform, false);
                }
            }
            else
            {
                if (Mathf.Abs(currUnit.rooms[1].transform.position.x) <= Mathf.Abs(currUnit.rooms[2].transform.position.x))
                {
                    BeautyParkNbInfo.i.Toggle(currUnit.rooms[1].transform, false);                                              //nb room.id == -1, curr room.id + (-1)
                }
                else
                {
                    BeautyParkNbInfo.i.Toggle(currUnit.rooms[2].transform, false);
                }
            }
        }
        else
        {
            if (Mathf.Abs(currUnit.rooms[2].transform.position.x) <= Mathf.Abs(nbUnit.rooms[0].transform.position.x))
            {
                BeautyParkNbInfo.i.Toggle(currUnit.rooms[2].transform, false);                                              //nb room.id == -1, curr room.id + (-1)
            }
            else
            {
                BeautyParkNbInfo.i.Toggle(nbUnit.rooms[0].transform, false);
            }
        }

        // The neighbour is pulled into place once delta passes ±75 (175 - 100). Past ±175, if the
        // manager has no rooms beyond this unit in the walking direction, that side is banned and
        // the neighbour hidden.
        if (delta < -(Mathf.Abs(initUnitH) - 100.0f))                                              //100 意为应在前置场景过度完成后才显现
        {
            UpdNbUnit(NbType.Prev);
            if (delta < -Mathf.Abs(initUnitH) && dogDir == NbType.Prev && !BeautyParkMgr.i.HasNb(currUnit.minId - 3))
            {
                BeautyParkMgr.i.isPrevBan = true;
                i.ForbidGo();
            }

            // Swaps when the neighbour is nearer the centre than the current unit and within 175;
            // the old current unit becomes the Next neighbour. With deltaH 580 the neighbour sits
            // at delta + 580, so walking Prev it qualifies once delta falls below about -405.
            if (Mathf.Abs(deltaNb) < Mathf.Abs(delta) && deltaNb < Mathf.Abs(initUnitH))
            {
                SwapUnit(NbType.Next);
            }
            
        }
        else if (delta > (Mathf.Abs(initUnitH) - 100.0f))
        {
            UpdNbUnit(NbType.Next);
            if (delta > Mathf.Abs(initUnitH) && dogDir == NbType.Next && !BeautyParkMgr.i.HasNb(currUnit.maxId + 1))
            {
                BeautyParkMgr.i.isNextBan = true;
                i.ForbidGo();
            }

            // Mirror case: the neighbour sits at delta - 580, so the swap comes once delta exceeds
            // about 405, and the old current unit becomes Prev.
            if (Mathf.Abs(deltaNb) < Mathf.Abs(delta) && deltaNb > -Mathf.Abs(initUnitH))
            {
                SwapUnit(NbType.Prev);
            }
        }
    }

    private void PosiParkVal()
    {
        
    }

    private void PosiButyVal()
    {

    }

    private void UpdUnit()
    {
        currUnit.UpdRoom();
        nbUnit.UpdRoom();
    }

    void UpdNbUnit(NbType type)
    {
        // Only Prev and Next reposition the neighbour; None and any other value leave it where it
        // is.
        switch (type)
        {
            case NbType.Prev:
                UpdPrevUnit();
                break;

            case NbType.Next:
                UpdNextUnit();
                break;

            default:
                break;
        }
    }

    void UpdPrevUnit()
    {
        // Places the neighbour deltaH to the right of the current unit and, when TryUpd allows,
        // fills it from minId - 3 (minId 4 gives rooms from 1).
        float delta = Tool.CompX(currUnit) + deltaH;
        Tool.CompX(nbUnit, delta);
        if (nbUnit.TryUpd(NbType.Prev))
        {
            nbUnit.UpdRoom(currUnit.minId - 3);
        }
    }
    void UpdNextUnit()
    {
        // Places the neighbour deltaH to the left and fills it from maxId + 1 (maxId 6 gives 7).
        float delta = Tool.CompX(currUnit) - deltaH;
        Tool.CompX(nbUnit, delta);
        if (nbUnit.TryUpd(NbType.Next))
        {
            nbUnit.UpdRoom(currUnit.maxId + 1);
        }
    }
    void SwapUnit(NbType type)
    {
        // Only the references are exchanged, not positions; the tags are rewritten so the new
        // current unit is Curr and the old one takes type.
        BeautyParkUnit unit = currUnit;
        currUnit = nbUnit;
        nbUnit = unit;
        currUnit.UpdType(NbType.Curr);
        nbUnit.UpdType(type);
    }
    public void ForbidGo()
    {
        // Shows the end notice and untags the neighbour.
        NoticeUi.iNote(LocalLang.Park.end);
        nbUnit.UpdType(NbType.None);
    }

    public void UpdDogDelta()
    {
        // Moves the dog by speed times frame time and stores its new x over unitH as dogPer (x 33
        // gives 0.3), then recomputes the speed from it.
        dogPer = Tool.CompDeltaX(DogMgr.i.iDog, Time.deltaTime * dogSpeed) / unitH;          
               
        UpdDogSpeed();
        isUpdDog = true;

    }

    void UpdDogSpeed()
    {
        // Target speed is twice the gap between pointer and dog, times dogMaxSpeed: mousePer 0.2
        // and dogPer 0 give 72. A reversal of sign is taken only when its size exceeds 8, so small
        // jitter keeps the old direction.
        float inc = 2 * (mousePer - dogPer) * dogMaxSpeed;
        if (inc * dogSpeed >= 0)
        {
            dogSpeed = inc;
        }
        else
        {
            dogSpeed = Mathf.Abs(inc) > 8.0f ? inc : dogSpeed;
        }

        // Before the dog reaches dogStdPer the speed is halved, then clamped to a magnitude of 54
        // to 180, so a target of 18 still moves at 54. A zero target falls to the Next branch and
        // becomes -54, so the dog never halts while dragging.
        if (dogSpeed > 0)
        {
            dogDir = NbType.Prev;
            if (dogPer < dogStdPer) { dogSpeed *= 0.5f; }
            dogSpeed = Mathf.Clamp(dogSpeed, dogMinSpeed, dogMaxSpeed);
        }
        else
        {
            dogDir = NbType.Next;
            if (dogPer > dogStdPer) { dogSpeed *= 0.5f; }
            dogSpeed = Mathf.Clamp(dogSpeed, -dogMaxSpeed, -dogMinSpeed);
        }
        DogGoFreq(DogMgr.i.iDogScript, dogSpeed);
    }

    bool BoxPrevDog()
    {
        // True when the box lies at larger x than the dog, i.e. ahead when walking Prev.
        return Tool.CompX(tarBox) > Tool.CompX(DogMgr.i.iDog);
    }

    public void SeekBox(Transform box)
    {
        // Only one box is sought at a time; a second request just shows a notice.
        if (isOpenBox) { NoticeUi.iNote(LocalLang.Park.openBox); return; }
        isOpenBox = true;
        tarBox = box;
        // The dog heads for the box at speed 90 in its direction. Because tarBox is now set,
        // UpdDogGo walks the dog itself until it passes the box.
        if (BoxPrevDog())
        {
            dogDir = NbType.Prev;
            dogSpeed = dogBoxSpeed;
        }
        else
        {
            dogDir = NbType.Next;
            dogSpeed = -dogBoxSpeed;
        }
        DogGoFreq(DogMgr.i.iDogScript, dogSpeed);
    }

    void SeekOver()
    {
        // Stops the dog at the box and plays the "openui" sound.
        DogStop();
        ReqOpen();
        SoundManager.Instance.PlaySound("openui", false);
    }

    void ReqOpen()
    {
    }
    void OpenBox()
    {

    }
    IEnumerator _OpenBox()
    {
        yield return new WaitForSeconds(1.0f);
    }
    void DelBox()
    {
    }
    void UpdPasser()
    {
    }
    void RdmPasser()
    {
    }
    public void BldPasser(string uId,object param)
    {
    }
    public void InitDog(Transform dog, int dir)
    {
		// Places the dog at this object's x and y at depth 40 and scale 0.8, facing 90 × dir
		// degrees about the y axis.
		Vector3 posi = new Vector3 (transform.position.x, transform.position.y, 40);                               //本身都是misPlaced 的，
		dog.position = posi;
        dog.eulerAngles = 90 * dir * Vector3.up;
        dog.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }
    public void DogGoFreq(BaseDogScript model,float speed)
    {
        if (model != null)
        {
            // Maps speed magnitude onto 0..1 for ParkGo: 54 gives 0, 180 gives 1, and 117 gives
            // (117-54)/126 = 0.5.
            speed = Mathf.Abs(speed) - dogMinSpeed;
            model.ParkGo(speed / dogSpeedLen);
        }
    }

    void Dress()
    {
        //FestivalSceneChange
        if (Constants.isFest)
        {
            road.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("park/road");
        }
        else if (Global.i.isDay)
        {
            road.GetComponent<Renderer>().sharedMaterial.mainTexture = roadTt;

        }
        else
        {
            road.GetComponent<Renderer>().sharedMaterial.mainTexture = roadTtN;
        }

        if (Global.i.isDay)
        {
            grass.GetComponent<Renderer>().sharedMaterial.mainTexture = grassTt;
            ground.GetComponent<Renderer>().sharedMaterial.mainTexture = groundTt;
        }
        else
        {
            grass.GetComponent<Renderer>().sharedMaterial.mainTexture = grassTtN;
            ground.GetComponent<Renderer>().sharedMaterial.mainTexture = groundTtN;
        }

        switch (loc)
        {
            case Locale.BeautyPark:
                currUnit.DressShared();
                currUnit.DressSpecial();
                nbUnit.DressSpecial();
                break;

            case Locale.Buty:
                // Buty replaces whichever road texture was chosen above, so this switch must stay
                // after that choice.
                road.GetComponent<Renderer>().sharedMaterial.mainTexture = bRoadTt;
                break;
        }

    }
    public void Leave()
    {
        Gc();
    }
    void Gc()
    {
        // Destroys the box's renderer material instance, releases both units and the singleton,
        // and destroys this object immediately. It then resets the static and manager flags so the
        // next Act loads afresh.
        if (tarBox != null)
        {
            Tool.Destroy(tarBox.GetComponent<Renderer>().material);
        }
      
        BeautyParkNbInfo.i.dog = null;
        currUnit.Gc();                                                       //memoryErr,when back must room gc issue.
        nbUnit.Gc();
        i = null;
        Tool.DestroyImmediate(this.gameObject);
        Tool.MemoryUpDeep();
        CommGc();
        isPrevEnd = false;
        isNextEnd = false;
        BeautyParkMgr.i.isFind = false;
        BeautyParkMgr.i.isPrevBan = false;
        BeautyParkMgr.i.isNextBan = false;

        bIsPrevEnd = false;
        bIsNextEnd = false;
        BeautyParkMgr.i.bIsFind = false;
        BeautyParkMgr.i.bIsPrevBan = false;
        BeautyParkMgr.i.bIsNextBan = false;
    }

    public void DealCacheDecorateHouse(BagItem item)
    {
    }

    public GameObject GetHouseItemObjByKey(string strKey)
    {
        // Logs an error and returns null when the player's room is in neither unit.
        BeautyParkUnitRoom room = GetMyHouse();
        if (null == room)
        {
            Debug.LogError("my room not find");
            return null;
        }
        
        return room.GetObjByItem(strKey);
    }

    public void DecorateMyHouse(BagItem item)
    {
        BeautyParkUnitRoom room = GetMyHouse();
        if (null == room)
        {
            Debug.Log("my room not find");
            return;
        }
        room.DecoratOne(item);
    }

    public void DecorateMyHouse(string strID)
    {
        BeautyParkUnitRoom room = GetMyHouse();
        if (null == room)
        {
            Debug.Log("my room not find");
            return;
        }
        room.DecorateHouse(strID);
    }

    public void DecorateMyHouse(Dictionary<int, List<BagItem>> dic)
    {
        // Unlike the other overloads, this one returns without logging when the room is missing.
        BeautyParkUnitRoom room = GetMyHouse();
        if (null == room)
        {
            return;
        }
        room.DecorateHouse(dic, DataFactory.MyUserId);
    }

    //找出我的房间
    public BeautyParkUnitRoom GetMyHouse()
    {
        // Searches the current unit first, then the neighbour; returns null when neither holds a
        // room with the player's id.
        for (int i = 0; i < currUnit.rooms.Length; i++)
        {
            if (currUnit.rooms[i].userId == DataFactory.MyUserId)
            {
                return currUnit.rooms[i];
            }
        }

        for (int i = 0; i < nbUnit.rooms.Length; i++)
        {
            if (nbUnit.rooms[i].userId == DataFactory.MyUserId)
            {
                return nbUnit.rooms[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 创建下雪效果
    /// </summary>
    List<Transform> snowParents = new List<Transform>();//要挂下雪的父对象
    public void CreatSnow()
    {
        for (int i = 0; i < snowParents.Count; i++)
        {
            GameObject snow = Store.i.GetGo("other/Snow_NoSplash_Street");
            if (snow != null)
            {
                // Local position, scale and rotation are saved before reparenting and restored
                // after, because assigning parent keeps world values and would alter the local
                // ones.
                Vector3 vec = snow.transform.localPosition;
                Vector3 scale = snow.transform.localScale;
                Vector3 eulerAngles = snow.transform.localEulerAngles;
                snow.transform.parent = snowParents[i];
                snow.transform.localPosition = vec;
                snow.transform.localScale = scale;
                snow.transform.localEulerAngles = eulerAngles;
            }
        }
    }
}
