/*
 * Drives the family tree panel. The player waters the tree with power until it reaches 450
 * waterings, then family members harvest it before it resets. Fresh reads the player's family info
 * and redraws the power bar, the tree stage and the bottom button area. FixedUpdate redraws the
 * countdown text once per second. Button clicks change the local data first, then send a server
 * command whose callback calls Fresh again. Clouds glide once to their left position and then loop
 * from right to left.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//家族树
public class FamilyTreeUI : MonoBehaviour
{
    [SerializeField]
    TextMesh lbProgress;//进度

    [SerializeField]
    TextMesh lbWater;
    [SerializeField]
    TextMesh lbGet;

    [SerializeField]
    TextMesh lbLine1;
    [SerializeField]
    TextMesh lbLine2;

    [SerializeField]
    GameObject btnWater;
    [SerializeField]
    TextMesh lbPower;//活力值

    [SerializeField]
    GameObject btnGet;
    [SerializeField]
    GameObject btnClose;

    [SerializeField]
    GameObject btnInfo;

    [SerializeField]
    UITexture tree;
    [SerializeField]
    UISprite sprProgress;
    [SerializeField]
    UITexture sprPowerProgress;


    [SerializeField]
    GameObject objRuleUI;
    [SerializeField]
    GameObject btnRuleConfirm;
    [SerializeField]
    TextMesh lbRuleTitle;
    [SerializeField]
    TextMesh lbRuleContent;
    [SerializeField]
    TextMesh lbOk;
    [SerializeField]
    GameObject objBottom;

    //浇水时使用的粒子帧动画
    [SerializeField]
    GameObject animParent;

    [SerializeField]
    TweenPosition[] cloudTps;
    /// <summary>
    /// Built by InitCloudDatas with one entry per cloud tween, matching cloudTps by index.
    /// </summary>
    CloudPositionData[] cloudPositionDatas;

    /// <summary>
    /// The same object is held by FamilyMgr, so watering and harvest changes made here also show up
    /// in the shared family data.
    /// </summary>
    FamilyInfo infoData;
    float lastFreshTime = 0;

    bool initFont;
    /// <summary>
    /// Keyed by cloud index; when the flag is true, CallBackEndTp leaves that cloud alone.
    /// </summary>
    System.Collections.Generic.Dictionary<int, bool> cloudFinishOnce = new System.Collections.Generic.Dictionary<int, bool>();

    bool initCloudData;

    public void InitUI()
    {
        // Cloud data must exist before ResetCloudData, which reads cloudPositionDatas for every
        // tween.
        InitCloudDatas();
        ResetCloudData();
        InitFont();

        Fresh();
    }

    void Fresh()
    {       
        infoData = FamilyMgr.i.self_familyInfo;

        // Each refresh closes the rules panel.
        GameUtils.SetActiveSelf(false, objRuleUI);

        if (infoData == null)
        {
            // With no family info the whole panel hides, and the rest of the refresh, which needs
            // infoData, is skipped.
            GameUtils.SetActiveSelf(false, gameObject);
            return;
        }

        //活力值更新
        float myPro = DataFactory.MyUserData.power * 1f / DataFactory.MyUserData.maxPower;
        // The bar width is the power fraction times 72; for example, 30 of 120 power gives 0.25 ×
        // 72 = 18.
        sprPowerProgress.transform.localScale = new Vector3(myPro * 72, 12, 1);
        lbPower.text = DataFactory.MyUserData.power + "/" + DataFactory.MyUserData.maxPower;

        InitTree();
        InitBottom();
    }

    //浇水 收获按钮
    void InitBottom()
    {

        // Fewer than 450 waterings means the tree is still growing, so the water button shows;
        // exactly 450 shows the harvest button.
        if (infoData.waterAllCount < 450)//摇钱树未浇满
        {
            GameUtils.SetActive(false, btnGet.transform.parent);
            GameUtils.SetActive(true, btnWater.transform.parent);

            //浇水按钮区
            if (infoData.todayWaterCount < 3)//当天可浇水次数剩余
            {
                //今日还可浇水
                lbLine1.text = string.Format(LocalLang.TODAY_REMAIN_WATER_TIME, 3 - infoData.todayWaterCount, 3);

                // Watering has a 30 minute cooldown measured from the last waterTime in server
                // time.
                TimeSpan span = BaseData.nowServerDateTime.Subtract(infoData.waterTime);
                if (span.TotalMinutes >= 30)
                {
                    //可浇水
                    lbLine2.text = string.Format(LocalLang.NO_WATER_COUNT, 3);
                }
                else
                {                    
                    // For example, 12 minutes 30 seconds after the last watering this shows 17:30.
                    TimeSpan target = new TimeSpan(0, 30, 0) - span;

                    //否则 显示倒计时
                    lbLine2.text = string.Format(LocalLang.NEXT_WATER_HINT, target.Minutes.ToString("00") + ":" + target.Seconds.ToString("00"));
                }
            }
            else
            {
                //显示今天还可浇0/3
                lbLine1.text = string.Format(LocalLang.TODAY_REMAIN_WATER_TIME, 3 - infoData.todayWaterCount, 3);

                //显示无次数 并且 之前的间隔时间计时取消 浇水
                lbLine2.text = string.Format(LocalLang.NO_WATER_COUNT, 3);
            }

        }
        else if (infoData.waterAllCount == 450)//完成进度
        {
            //浇水按钮区
            GameUtils.SetActive(true, btnGet.transform.parent);
            GameUtils.SetActive(false, btnWater.transform.parent);

            // The tree resets 24 hours after treeRipeTime, which each watering sets, so the final
            // watering starts the clock.
            TimeSpan dt = new TimeSpan(24, 0, 0) - BaseData.nowServerDateTime.Subtract(infoData.treeRipeTime);
            // Right at ripening dt is exactly one day, so Hours would read 00; taking off one
            // second turns that into 23:59:59.
            if (dt.Days > 0)//第一天 显示 一天少1秒
            {
                dt = dt.Subtract(new TimeSpan(0, 0, 1));
            }
            lbLine1.text =  string.Format(LocalLang.TREE_WILL_RESET, dt.Hours.ToString("00") + ":" + dt.Minutes.ToString("00") + ":" + dt.Seconds.ToString("00"));
            lbLine2.text = LocalLang.QUICKLY_HARVEST_BONE;
        }
    }

    //更新树木
    void InitTree()
    {
        // For example, 1 watering gives 0.222…, shown as "0.2%"; 225 waterings give "50%".
        lbProgress.text = (infoData.waterAllCount * 100f / 450).ToString("0.#") + "%";
        // Any progress above zero fills at least 1% of the bar, so one watering out of 450 is
        // still visible.
        sprProgress.fillAmount = infoData.waterAllCount > 0 ? Mathf.Max(0.01f, infoData.waterAllCount * 1f / 450) : 0;

        // There are four tree stages: below 150, below 300, below 450, and full. Each stage sets
        // its own texture, position and scale.
        if (infoData.waterAllCount < 150)
        {
            tree.transform.localPosition = new Vector3(10, -236, 0);
            tree.transform.localScale = new Vector3(120, 142, 1);
            tree.mainTexture = Resources.Load<Texture>("Texture/FamilyTree/tree0");
        }
        else if (infoData.waterAllCount < 300)
        {
            tree.transform.localPosition = new Vector3(10, -236, 0);
            tree.transform.localScale = new Vector3(245, 357, 1);
            tree.mainTexture = Resources.Load<Texture>("Texture/FamilyTree/tree1");
        }
        else if (infoData.waterAllCount < 450)
        {
            tree.transform.localPosition = new Vector3(35, -310, 0);
            tree.transform.localScale = new Vector3(425, 530, 1);
            tree.mainTexture = Resources.Load<Texture>("Texture/FamilyTree/tree2");
        }
        else
        {
            tree.transform.localPosition = new Vector3(35, -310, 0);
            tree.transform.localScale = new Vector3(658, 549, 1);
            tree.mainTexture = Resources.Load<Texture>("Texture/FamilyTree/tree3");
        }
    }

    void Start()
    {
        lbWater.text = LocalLang.WATER;
        lbGet.text = LocalLang.HARVEST;

        lbRuleTitle.text = LocalLang.FAMILY_TREE_INFO_TITLE;
        // Korean rule text is wrapped at 80 characters per line instead of 60.
        int length = 60;
        if (LocalLang.myLang == MyLang.KR)
        {
            length = 80;
        }
        lbRuleContent.text = Tool.BreakLine(LocalLang.FAMILY_TREE_INFO_CONTENT, length);
        lbOk.text = LocalLang.UITxtConst.BTNOK;
    }

    //赋值cloud的开始位置 和左右位置
    void InitCloudDatas()
    {
        // This flag is checked here, but InitCloudDatas does not set it, so every call to InitUI
        // rebuilds the cloud data.
        if (initCloudData) { return; }
        if (cloudTps == null) { return; }

        // This fills slots 0 to 4 by fixed index, so cloudTps needs at least five entries.
        int startZ = 6;

        cloudPositionDatas = new CloudPositionData[cloudTps.Length];

        CloudPositionData cloud0Data = new CloudPositionData();
        cloud0Data.start = new Vector3(-103, 0, startZ);
        cloud0Data.leftPosition = new Vector3(-360, 0, startZ);//左位置
        cloud0Data.rightPosition = new Vector3(940, 0, startZ);//右
        cloudPositionDatas[0] = cloud0Data;
        InitCloudTp(cloudTps[0], cloud0Data);

        CloudPositionData cloud1Data = new CloudPositionData();
        cloud1Data.start = new Vector3(512, 0, startZ);//中上
        cloud1Data.leftPosition = new Vector3(-530, 0, startZ);
        cloud1Data.rightPosition = new Vector3(940, 0, startZ);
        cloudPositionDatas[1] = cloud1Data;
        InitCloudTp(cloudTps[1], cloud1Data);

        CloudPositionData cloud2Data = new CloudPositionData();
        cloud2Data.start = new Vector3(96, 90, startZ);//中
        cloud2Data.leftPosition = new Vector3(-693, 90, startZ);
        cloud2Data.rightPosition = new Vector3(604, 90, startZ);
        cloudPositionDatas[2] = cloud2Data;
        InitCloudTp(cloudTps[2], cloud2Data);

        CloudPositionData cloud3Data = new CloudPositionData();
        cloud3Data.start = new Vector3(-576, 36, startZ);//中下
        cloud3Data.leftPosition = new Vector3(-1172, 36, startZ);
        cloud3Data.rightPosition = new Vector3(604, 36, startZ);
        cloudPositionDatas[3] = cloud3Data;
        InitCloudTp(cloudTps[3], cloud3Data);

        CloudPositionData cloud4Data = new CloudPositionData();
        cloud4Data.start = new Vector3(143, -40, startZ);//下
        cloud4Data.leftPosition = new Vector3(-1090, -40, startZ);
        cloud4Data.rightPosition = new Vector3(604, -40, startZ);
        cloudPositionDatas[4] = cloud4Data;
        InitCloudTp(cloudTps[4], cloud4Data);
    }

    /// <summary>
    /// Finds the tween by reference in cloudTps; returns -1 when it is null or not found.
    /// </summary>
    int indexOf(UITweener tp)
    {
        if (tp == null || cloudTps == null)
        {
            return -1;
        }
        for (int i = 0; i < cloudTps.Length; i++)
        {
            if (tp == cloudTps[i])
            {
                return i;
            }
        }

        return -1;
    }

    void InitCloudTp(TweenPosition tp, CloudPositionData data)
    {
        if (tp == null || data == null) { return; }

        int i = indexOf(tp);
        if (i < 0)
        {
            return;
        }

        // Resetting first clears any earlier run before the first leg is set up.
        tp.Reset();

        cloudFinishOnce[i] = false;

        tp.from = data.start;
        tp.to = data.leftPosition;

        // Speed is 46 units per second for clouds 0 and 1 and 20 for the rest; for example, cloud
        // 0 covers 257 units in about 5.6 seconds, and cloud 2 covers 789 units in about 39.5
        // seconds.
        tp.duration = (data.start.x - data.leftPosition.x) / (indexOf(tp) >= 2 ? 20 : 46);

        tp.style = UITweener.Style.Once;

        // When this one-shot tween finishes, it calls CallBackEndTp, which turns it into the
        // looping leg.
        tp.eventReceiver = gameObject;
        tp.callWhenFinished = "CallBackEndTp";
    }

    public void CallBackEndTp(UITweener tween)
    {
        int i = indexOf(tween);
        if (i < 0)
        {
            return;
        }
        TweenPosition tp = tween as TweenPosition;
        CloudPositionData data = cloudPositionDatas[i];

        if (cloudFinishOnce[i])
        {
            return;
        }

        // The cloud is hidden while the tween is reset and given its new settings, then shown
        // again, so it never appears half-configured.
        GameUtils.SetActiveSelf(false, tp.gameObject);
        tp.Reset();

        // The loop runs from the far right to the left, taking 25 seconds for clouds 0 and 1 and
        // 60 seconds for the others.
        tp.from = data.rightPosition;
        tp.to = data.leftPosition;

        tp.duration = ( i >= 2 ) ? 60 : 25;
        tp.style = UITweener.Style.Loop;

        // The callback is removed so that the endless loop does not call back into this method.
        tp.eventReceiver = null;
        tp.callWhenFinished = string.Empty;

        GameUtils.SetActiveSelf(true, tp.gameObject);

        tp.Play(true);
    }

    void ResetCloudData()
    {
        for(int i = 0; i < cloudTps.Length ; i++)
        {
            InitCloudTp(cloudTps[i], cloudPositionDatas[i]);
        }
    }

    void InitFont()
    {
        // Fonts are set up only on the first call, no matter how often InitUI runs.
        if (initFont) { return; }

        initFont = true;

        GameUtils.InitFont(lbGet, lbLine1, lbLine2, lbProgress, lbRuleContent, lbRuleTitle,
            lbWater,lbOk);
    }

    //按钮点击事件区
    void OnClickBtns(GameObject obj)
    {
        if (btnWater == obj)//浇水按钮
        {
            // The checks run in order: three waterings a day, then the 30 minute cooldown, then at
            // least 4 power. Only if all pass is the watering sent.
            if (infoData.todayWaterCount < 3)//次数可用
            {
                TimeSpan span = BaseData.nowServerDateTime.Subtract(infoData.waterTime);
                if (span.TotalMinutes < 30)
                {
                    TimeSpan target = new TimeSpan(0, 30, 0) - span;
                    TipDlg.i.AlertMsg(string.Format(LocalLang.NEXT_WATER_HINT,  target.Minutes.ToString("00") + ":" + target.Seconds.ToString("00")));
                }
                else
                {
                    if (DataFactory.MyUserData.power < 4)//判断活力值是否小于 4
                    {
                        TipDlg.i.AlertMsg(string.Format(LocalLang.NO_POWER_TO_WATER, 4));
                        return;
                    }

                    // The animation starts before the count goes up, so its position follows the
                    // stage the tree was in before this watering.
                    ShowWaterAnim();

                    // The counts, times and power change locally before the server replies; a
                    // failed reply leaves these local values changed.
                    infoData.waterAllCount ++;
                    infoData.todayWaterCount++;
                    infoData.waterCount++;

                    infoData.waterTime = BaseData.nowServerDateTime;//修改前端数据

                    // Every watering moves the ripe time, so the 24 hour reset timer counts from
                    // the watering that reaches 450.
                    infoData.treeRipeTime = BaseData.nowServerDateTime;

                    DataFactory.MyUserData.power -= 4;

                    // Command 17 with the player's family id reports the watering; the reply goes
                    // to FreshUICallBack.
                    JSONObject objSend = new JSONObject();
                    objSend.Add("m", "familylist");
                    objSend.Add("cmd", "17");
                    objSend.Add("id", DataFactory.MyUserData.family_id);
                    ParamMsgCallBack target = new ParamMsgCallBack(FreshUICallBack);
                    objSend.JustAdd("call_back", target);
                    GameUtils.SendMsg(objSend);
                }
            }
            else
            {
                TipDlg.i.AlertMsg(string.Format(LocalLang.NO_WATER_COUNT, 3));
                return;
            }

        }
        else if (btnGet == obj)//收获按钮
        {
            // Only members who have watered at least once can harvest.
            if (infoData.waterCount <= 0 )
            {
                TipDlg.i.AlertMsg(LocalLang.HARVEST_ONLY_WATER_MEMBER);
                return;
            }
            if (infoData.harvest)
            {
                TipDlg.i.AlertMsg(LocalLang.REPEAT_HARVESTED);
                return;
            }

            // The bound currency before harvesting is saved so the reply can report how much was
            // gained.
            lastBindBone = DataFactory.MyUserData.bindRMB;
            // The harvest flag is set before sending, so a second tap gets the repeat-harvest
            // message instead of another request.
            infoData.harvest = true;
            JSONObject objSend = new JSONObject();
            objSend.Add("m", "familylist");
            objSend.Add("cmd", "18");

            objSend.Add("id", DataFactory.MyUserData.family_id);
            ParamMsgCallBack target = new ParamMsgCallBack(FreshUICallBack);
            objSend.JustAdd("call_back", target);
            GameUtils.SendMsg(objSend);
        }
        else if (btnClose == obj)//关闭界面
        {
            FMainPageUI.i.CloseTreeUI();
        }
        else if (btnRuleConfirm == obj)//规则确认按钮
        {
            GameUtils.SetActiveSelf(true, objBottom);
            GameUtils.SetActiveSelf(false, objRuleUI);
        }
        else if (btnInfo == obj)//规则按钮
        {
            GameUtils.SetActiveSelf(false, objBottom);
            GameUtils.SetActiveSelf(true, objRuleUI);
        }
    }

    void ShowWaterAnim()
    {
        // The prefab stays inactive until its parent, layer, depth and position are set, and is
        // then shown in one step.
        GameObject waterAnim = Instantiate(Resources.Load("other/Farm/AnmPrefab/anm_Water")) as GameObject;
        GameUtils.SetActiveSelf(false, waterAnim);

        waterAnim.transform.parent = animParent.transform;
        waterAnim.gameObject.layer = transform.gameObject.layer;
        // It uses the tree's depth so that it draws at the same UI depth as the tree.
        waterAnim.GetComponent<UISprite>().depth = tree.depth;
        waterAnim.transform.localScale = new Vector3(69, 50, 1);
        waterAnim.transform.localPosition = Vector3.zero;
        if (infoData.waterAllCount < 150)
        {
            waterAnim.transform.localPosition = new Vector3(-50, -60, -5);
        }
        else if (infoData.waterAllCount < 300)
        {
            waterAnim.transform.localPosition = new Vector3(-50, 60, -5);
        }
        else
        {
            waterAnim.transform.localPosition = new Vector3(-50, 192, -5);
        }
        // The 180° turn around Y mirrors the sprite horizontally.
        waterAnim.transform.localEulerAngles = new Vector3(0, 180, 0);

        GameUtils.SetActiveSelf(true, waterAnim);
    }

    int lastBindBone;
    void FreshUICallBack(object param)
    {
        JSONObject retJson = param as JSONObject;
        // Only a reply with "rm" equal to "0" refreshes the panel; any other reply leaves it as it
        // is.
        if (retJson.GetRecd<string>("rm") == "0")
        {
            if (retJson.GetSend<string>("cmd") == "17")
            {
            }
            else if (retJson.GetSend<string>("cmd") == "18")
            {
                // The amount shown is bindRMB now minus the value saved on click; for example, 100
                // before and 130 now shows 30.
                TipDlg.i.AlertMsg(string.Format(LocalLang.HARVEST_SUCCESS, DataFactory.MyUserData.bindRMB - lastBindBone));
            }
            Fresh();
        }
    }

    void FixedUpdate()
    {
        if (infoData != null)
        {
            // Countdown text is redrawn at most once per second.
            if (Time.time - lastFreshTime < 1f) { return; }
            lastFreshTime = Time.time;

            if (infoData.waterAllCount < 450)
            {
                // When no waterings are left today, the text set by InitBottom stays as it is.
                if (infoData.todayWaterCount < 3)//当天可浇水次数剩余
                {
                    //更新倒计时
                    TimeSpan span = BaseData.nowServerDateTime.Subtract(infoData.waterTime);
                    if (span.TotalMinutes >= 30)
                    {
                        //可浇水
                        lbLine2.text = string.Format(LocalLang.NO_WATER_COUNT, 3);
                    }
                    else
                    {
                        TimeSpan target = new TimeSpan(0, 30, 0) - span;

                        //否则 显示倒计时
                        lbLine2.text = string.Format(LocalLang.NEXT_WATER_HINT, target.Minutes.ToString("00") + ":" + target.Seconds.ToString("00"));
                    }
                }
            }
            else//显示剩余时间
            {
                TimeSpan dt = new TimeSpan(24,0,0)-BaseData.nowServerDateTime.Subtract(infoData.treeRipeTime);
                // Once the 24 hours have passed, the last text shown stays until the next refresh.
                if (dt.TotalSeconds > 0)
                {
                    if (dt.Days > 0)//第一天 显示 一天少1秒
                    {
                        dt = dt.Subtract(new TimeSpan(0, 0, 1));
                    }
                    lbLine1.text = string.Format(LocalLang.TREE_WILL_RESET, dt.Hours.ToString("00") + ":" + dt.Minutes.ToString("00") + ":" + dt.Seconds.ToString("00"));
                }
            }
        }
    }
}
