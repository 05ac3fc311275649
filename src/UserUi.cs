/*
 * Builds and runs the on-screen bar for a scene. It holds the own-player panel (head, name, money
 * and bone counts, level, exp and power bars) and a matching panel for the user being visited. It
 * also holds buttons for messages, camera, gifts, care robot, market, activity, packages and the
 * beauty contest. Start creates most elements and InitOtherGUI adds the visitor panel. Scene
 * handlers such as OnRoom, OnYard, OnPark, OnSport or OnButy toggle elements from
 * Global.i.IsMyRoom, Global.i.loc and flags on DataFactory.MyUserData, then call UpdateData to
 * fill texts and heads. Update ticks the power timer, floating power numbers, robot icon and feeds
 * blink, while MouseDown and MouseUp swap pressed textures and open windows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class UserUi : MouseUi
{
    #region Szupper - desing elements

    #region User
    public Texture2D picUser;
    public Texture2D picUserExt;
    public Texture2D picBar;
    /// <summary>
    /// Own-player panel elements, all created in Start; the scene handlers toggle them as a group
    /// through Tool.ActComp.
    /// </summary>
    private GUITexture user, userExt, bar, userHeadBg, userHead;
    private GUIText userName, txtMoney, txtLvl, txtExp;

    #endregion

    #region Sendmessage
    /// <summary>
    /// Second feeds button that FreshFeedsPic blinks while new feeds are pending; it starts
    /// inactive.
    /// </summary>
    private GUITexture btnFeeds2;

    public Texture2D feedTt2;

    #endregion

    #region Interactive
    public Texture2D picInter;
    public Texture2D picInterDown;
    #endregion

    #region GetBaby cave
    public Texture2D picGetBaby;
    public Texture2D picGetBabyDown;
    /// <summary>
    /// Storage button; MouseUp hands clicks to StorageMgr.i.CilckStorage.
    /// </summary>
    private GUITexture guiGetBaby;

    #endregion

    #region Rating
    public Texture2D picExpRate;
    /// <summary>
    /// Exp-rate card icon, active only in the own room while the exp card has not expired
    /// (FreshCardExpExpire).
    /// </summary>
    private GUITexture guiExpRate;

    #endregion

    #region Energy Bar
    public Texture2D picPowerBg;
    public Texture2D picPowerLine;
    public Texture2D picPowerSub;
    /// <summary>
    /// Power bar background and fill; the fill width is scaled by FreshPowerLine against
    /// powerLineWidth.
    /// </summary>
    private GUITexture bgPower, bgPowerLine;
    private GUIText txtPower;

    #endregion

    #region OBK

    public Texture2D bgOBK;
    public Texture2D bgMoney;
    /// <summary>
    /// Visitor panel elements, created in InitOtherGUI and inactive until a handler runs with
    /// IsMyRoom false.
    /// </summary>
    private GUITexture guiOBK, guiHeadBK, guiMoney, guiOHead;
    /// <summary>
    /// txtCMoney shows the total that FreshTxtCMoney adds up for the current visited user;
    /// UpdateData writes "0" into it.
    /// </summary>
    private GUIText txtOName, txtOLvl, txtOExp, txtCMoney;
    #endregion

    #region Gift

    public Texture2D picGiftSend;
    public Texture2D picGiftSendDown;
    private GUITexture btnGift;

    #endregion

    #region CareRobot

    public Texture2D picCareMach;
    public Texture2D picCareMachDown;
    /// <summary>
    /// Care robot button; FreshCareRobot shows it only while the own prop time left is above zero.
    /// </summary>
    private GUITexture m_btnCareMach;

    public Texture2D picActivity;
    public Texture2D picActivityDown;
    private GUITexture m_btnActivity;
    /// <summary>
    /// Set once by CheckActivity at the start of Start; OnRoom, OnYard and OnExitPlant pass it to
    /// the activity button.
    /// </summary>
    private bool isInActivity = false;

    public Texture2D picMarket;
    public Texture2D picMarketDown;
    private GUITexture guiMarket;

    public Texture2D picNewPackage;
    public Texture2D picNewPackageDown;
    private GUITexture guiNewPackage;
    #endregion

    #region 
    private GUITexture guiBtnInter;
    public Texture2D picMsgs;
    public Texture2D picMsgsDown;
    public Texture2D picCamera;
    public Texture2D picCameraDown;
    private GUITexture guiMsgs, guiCamera;
    private GUITexture guiBtyVote;

    /// <summary>
    /// FreshRobot flips between index 0 and 1, so this array needs at least two textures.
    /// </summary>
    public Texture2D[] picRobot;
    /// <summary>
    /// Robot icon, shown only in the own room at Locale.Room while the friend card has not expired.
    /// </summary>
    private GUITexture guiRobot;
    #endregion

    #region Beauty vote


    public Texture2D picTicketBar;
    private GUITexture guiTicketBar;
    private GUIText txtTicket;

    public Texture2D picBeautyAdd;
    public Texture2D picBeautyAddDown;
    private GUITexture guiBeautyAdd;

    public Texture2D picBeautyDetail;
    public Texture2D picBeautyDetailDown;
    private GUITexture guiBeautyDetail;
    #endregion 

    public Texture2D picPowerTip;
    [NonSerialized]
    public GUITexture guiPowerTip;
    [NonSerialized]
    public GUIText guiTxtPowerTip;
    #endregion

    #region Self and other signs
    /// <summary>
    /// Gates FreshFeedsPic in Update; handlers set it to IsMyRoom, or to false in sport and
    /// battle-bag views.
    /// </summary>
    public bool isShow;
    public Texture2D selfMoneySign;
    private GUITexture selfMoneyGUI;
    public Texture2D selfBoneSign;
    private GUITexture selfBoneGUI;
    public Texture2D m_picBindBone;
    private GUITexture m_bindBone;
    public Texture2D selfLvlSign;
    private GUITexture selfLvlGUI;
    public Texture2D oLvlSign;
    public Texture2D selfPowerSign;
    private GUITexture selfPowerGUI;
    private GUIText txtBoneNum;
    private GUIText m_txtBindBone;
    public Texture2D oFamilySign;
    private GUITexture oFamilySignGUI;
    private GUIText txtOFamilyName;
    public Texture2D oExpBgSign;
    public Texture2D oExpBarSign;
    private GUITexture oExpBgGUI;
    private GUITexture oExpBarGUI;
    private GUITexture m_oLvlGUI;
    #endregion

    /// <summary>
    /// Backing value for oExpPer; InitOtherGUI sets it to -1 so the first real assignment never
    /// matches and always resizes the bar.
    /// </summary>
    public float _oExpPer
    ;public float oExpPer
    {
        get { return _oExpPer; }
        set
        {
            if (_oExpPer == value)
                return;
            _oExpPer = value;
            if (_oExpPer > 1)
            {
                _oExpPer = 1;
            }
            Tool.GuiTtPxH(oExpBarGUI, _oExpPer * barLen);
        }
    }
    /// <summary>
    /// Width of the visitor exp bar as built, read at the end of InitOtherGUI.
    /// </summary>
    public float m_fOBarLength;
    /// <summary>
    /// Loaded in Start and read by InitOtherGUI for positions, so InitOtherGUI has to run after it
    /// is set.
    /// </summary>
    private ResInfo userInfo;
    private bool _isAct = true;
    /// <summary>
    /// Only a change runs the setter body: it points the camera tip down and puts the camera back
    /// at 270. _isAct starts true, so isAct = false in Start runs it once.
    /// </summary>
    public bool isAct
    {
        get { return _isAct; }
        set
        {
            if (_isAct == value)
                return;
            _isAct = value;
            UpdateGuiCameraTipDir(Dir.D);
            Tool.GuiEH(guiCamera, 270);
        }
    }
    /// <summary>
    /// Does nothing when guiCamera has no MsgRecvr; Start adds one, so later calls reach it.
    /// </summary>
    private void UpdateGuiCameraTipDir(Dir dir)
    {
        var recvr = guiCamera.GetComponent<MsgRecvr>();
        if (recvr == null) return;
        recvr.tipDir = dir;
    }
    /// <summary>
    /// Single instance, set in Awake.
    /// </summary>
    public static UserUi i;
    /// <summary>
    /// Same rule as oExpPer for the own bar: skips equal values and clamps above 1. Example: exp
    /// 150, levelExp 100 gives 1.5, clamped to 1, so the bar width becomes the full barLen.
    /// </summary>
    public float expPer
    {
        get { return _expPer; }
        set
        {
            if (_expPer == value)
                return;
            _expPer = value;
            if (_expPer > 1)
            {
                _expPer = 1;
            }
            Tool.GuiTtPxH(bar, _expPer * barLen);
        }
    }
    /// <summary>
    /// Set to -1 in Start before the first UpdateExpBar, so that call is never skipped by the
    /// equality check.
    /// </summary>
    public float _expPer;
    /// <summary>
    /// Full width of the own exp bar, read from bar before any scaling; both exp setters multiply
    /// their fraction by it.
    /// </summary>
    public float barLen;
    /// <summary>
    /// Full width of the power fill, read in Start before FreshPowerLine first shrinks it.
    /// </summary>
    public float powerLineWidth;
    #region Show&Hide

    #region OnEvent



    /// <summary>
    /// Calls run top to bottom and later ones override earlier ones. guiGetBaby is first tied to
    /// IsMyRoom, then narrowed at the end by ignoreOnline, and btnGift the same way. userName stays
    /// off, while txtLvl is turned off and then back on for the own room.
    /// </summary>
    public void OnRoom()
    {
        Tool.ActComp(false, userExt, bar, userName, txtLvl,guiBtyVote);
        Tool.ActComp(false, guiBtyVote, bgPower, bgPowerLine, userName);
        Tool.ActComp(true, guiMsgs, txtPower, selfPowerGUI);
        Tool.ActComp(false, guiBtnInter);
        Tool.ActComp(isInActivity,m_btnActivity);
        Tool.ActComp(!Global.i.ignoreOnline, guiMarket);
        Tool.ActComp(
            Global.i.IsMyRoom,
            txtMoney, txtBoneNum, m_txtBindBone, user, selfMoneyGUI, selfBoneGUI,
            m_bindBone, selfLvlGUI, txtLvl, userExt, bar, userHead, userHeadBg,
            guiGetBaby, m_btnCareMach
            );

        Tool.ActComp(
            !Global.i.IsMyRoom,
            guiHeadBK, guiOHead, guiOBK, oFamilySignGUI, m_oLvlGUI, oExpBgGUI,
            oExpBarGUI, txtOName, txtOFamilyName, txtOLvl, btnGift
            );
        Tool.ActComp(false, guiTicketBar, txtTicket, guiBeautyAdd, guiBeautyDetail, txtCMoney, txtOExp);
        // The robot needs the own room, Locale.Room and an unexpired friend card, the same rule
        // FreshRobotVisible uses.
        Tool.ActComp(
            Global.i.IsMyRoom && Global.i.loc == Locale.Room && !DataFactory.MyUserData.isCardFrdExpire,
            guiRobot
            );
        isShow = Global.i.IsMyRoom;
        // FreshCardExpExpire must follow the group toggles, which do not include guiExpRate.
        // UpdateData then fills texts and places buttons for the current room.
        FreshCardExpExpire();
        this.UpdateData();

        Tool.ActComp(Global.i.IsMyRoom && !Global.i.ignoreOnline, guiGetBaby);
        Tool.ActComp(!Global.i.IsMyRoom && !Global.i.ignoreOnline, btnGift);
        // Package button follows isActNewPackage, so it stays off after HideNewPackage.
        Tool.ActComp(isActNewPackage, guiNewPackage);
    }
    /// <summary>
    /// Turns off every element in one call. It neither fills data nor changes isShow.
    /// </summary>
    public void OnPvp()
    {
        Tool.ActComp(
            false,
            guiCamera, btnFeeds2, guiMsgs,
             txtLvl, txtPower, selfPowerSign, selfPowerGUI, guiBtnInter, guiBtyVote, bgPower, bgPowerLine, userName,
            txtBoneNum, m_txtBindBone, user, selfMoneyGUI, selfBoneGUI,
            m_bindBone, selfLvlGUI, userExt, bar, userHead, userHeadBg,
            guiGetBaby, m_btnCareMach,
            guiHeadBK, guiOHead, guiOBK, oFamilySignGUI, m_oLvlGUI, oExpBgGUI,
            oExpBarGUI, txtOName, txtOFamilyName, txtOLvl, txtMoney, btnGift,
            guiTicketBar, txtTicket, guiBeautyAdd, guiBeautyDetail, txtCMoney, txtOExp, guiRobot
            );
    }

    /// <summary>
    /// Forces the own-player layout whatever IsMyRoom says, then fills money, name, head and level
    /// from MyUserData.
    /// </summary>
    public void ShowMyUserData()
    {
        Tool.ActComp(false, guiBtyVote, bgPower, bgPowerLine, userName);
        Tool.ActComp(true, guiMsgs, txtPower, selfPowerGUI);
        Tool.ActComp(false, guiBtnInter);
        Tool.ActComp(
            true,
            txtMoney, txtBoneNum, m_txtBindBone, user, selfMoneyGUI, selfBoneGUI,
            m_bindBone, selfLvlGUI, userExt, bar, userHead, userHeadBg,
            guiGetBaby, m_btnCareMach
            );
        Tool.ActComp(
            false,
            guiHeadBK, guiOHead, guiOBK, oFamilySignGUI, m_oLvlGUI, oExpBgGUI, oExpBarGUI,
            txtOName, txtOFamilyName, txtOLvl, btnGift
            );
        Tool.ActComp(false, guiTicketBar, txtTicket, guiBeautyAdd, guiBeautyDetail, txtCMoney, txtOExp);
        Tool.ActComp(Global.i.loc == Locale.Room && !DataFactory.MyUserData.isCardFrdExpire, guiRobot);
        isShow = true;
        Tool.ActComp(!DataFactory.MyUserData.isCardExpExpire, guiExpRate);
        Tool.ActComp(!Global.i.ignoreOnline, guiGetBaby);

        UserData myUserData = null;
        myUserData = DataFactory.MyUserData;
        UpdateGameMoney(myUserData);
        userName.text = myUserData.NickName;

        ImgData myImg = HeadImgManager.MyImgData;
        // A missing custom head falls back to the boy or girl icon; unlike Start and UpdateData
        // there is no NPC branch here.
        if (myImg.HeadTt == null)
        {
            if (myUserData.IsBoy)
            {
                userHead.texture = ResRef.i.boyIcon;
            }
            else
            {
                userHead.texture = ResRef.i.girlIcon;
            }
        }
        else
        {
            userHead.texture = myImg.HeadTt;
        }
        UpdateTxtLvl(myUserData);

        ShowVisible(true);
    }
    /// <summary>
    /// Own room only, and only while the exp card has not expired.
    /// </summary>
    public void FreshCardExpExpire()
    {
        Tool.ActComp(Global.i.IsMyRoom && !DataFactory.MyUserData.isCardExpExpire, guiExpRate);
    }
    public void FreshCareRobot()
    {
        Debug.Log("FreshCareRobot " + DataFactory.MyUserData.prop.m_fLeftTime);
        // Shown only in the own room while m_fLeftTime is above zero.
        Tool.ActComp(Global.i.IsMyRoom && DataFactory.MyUserData.prop.m_fLeftTime > 0, m_btnCareMach);
    }
    /// <summary>
    /// True only when BaseData.actPackage is set, newPackage is not "1" and SwithPlat.IsMyCard()
    /// holds. HideNewPackage writes "1", which turns this off for the rest of the session's data.
    /// </summary>
    public bool isActNewPackage
    {
        get
        {
            return BaseData.actPackage && DataFactory.MyUserData.newPackage != "1" && SwithPlat.IsMyCard();
        }
    }
    /// <summary>
    /// Yard layout: the robot, exp card, storage and care buttons are off and the power bar stays
    /// hidden. Own and visitor panels split on IsMyRoom, as in OnRoom.
    /// </summary>
    public void OnYard()
    {
        Tool.ActComp(false, userName, txtLvl, bgPower, bgPowerLine, guiGetBaby, guiRobot, guiExpRate, guiBtyVote, m_btnCareMach);
        Tool.ActComp(true, guiMsgs, txtPower);
        Tool.ActComp(false, guiBtnInter);
        Tool.ActComp(isInActivity, m_btnActivity);
        Tool.ActComp(!Global.i.ignoreOnline, guiMarket);
        Tool.ActComp(
            Global.i.IsMyRoom,
            selfMoneyGUI, txtMoney, selfBoneGUI, m_bindBone, txtBoneNum, m_txtBindBone, selfLvlGUI,
            txtLvl, user, userHead, userHeadBg, userExt, bar
            );
        Tool.ActComp(
            !Global.i.IsMyRoom,
            guiHeadBK, guiOHead, guiOBK, txtOName, txtOFamilyName, oFamilySignGUI, m_oLvlGUI, txtOLvl, btnGift
            );
        Tool.ActComp(!Global.i.IsMyRoom && !Global.i.ignoreOnline, btnGift);
        Tool.ActComp(false, guiTicketBar, txtTicket, guiBeautyAdd, guiBeautyDetail, guiMoney, txtCMoney, txtOExp);
        isShow = Global.i.IsMyRoom;
        this.UpdateData();
        Tool.ActComp(isActNewPackage, guiNewPackage);
    }

    /// <summary>
    /// Park layout: activity and market are off, and visitors get guiMoney and the visitor exp bar
    /// as well. The gift button is narrowed after UpdateData.
    /// </summary>
    public void OnPark()
    {
        Tool.ActComp(false, userName, bgPower, bgPowerLine, guiBtnInter, guiGetBaby, guiRobot, guiExpRate, guiBtyVote, m_btnCareMach, m_btnActivity, guiMarket);
        Tool.ActComp(Global.i.IsMyRoom, selfMoneyGUI, selfBoneGUI, m_bindBone, selfLvlGUI, guiMsgs, txtMoney, txtLvl, txtBoneNum, m_txtBindBone, txtPower, userExt, bar, user, userHead, userHeadBg);
        Tool.ActComp(!Global.i.IsMyRoom, guiHeadBK, guiOHead, guiOBK, guiMoney, txtOName, txtOFamilyName, oFamilySignGUI, m_oLvlGUI, txtOLvl, btnGift, oExpBgGUI, oExpBarGUI);
        Tool.ActComp(false, guiTicketBar, txtTicket, guiBeautyAdd, guiBeautyDetail, txtCMoney, txtOExp);
        isShow = Global.i.IsMyRoom;
        this.UpdateData();
        Tool.ActComp(!Global.i.IsMyRoom && !Global.i.ignoreOnline, btnGift);
        Tool.ActComp(false, guiNewPackage);
    }

    /// <summary>
    /// Same toggles as OnPark; only the gift line runs before UpdateData here.
    /// </summary>
    public void OnAuction()
    {
        Tool.ActComp(false, userName, bgPower, bgPowerLine, guiBtnInter, guiGetBaby, guiRobot, guiExpRate, guiBtyVote, m_btnCareMach, m_btnActivity, guiMarket);
        Tool.ActComp(Global.i.IsMyRoom, selfMoneyGUI, selfBoneGUI, m_bindBone, selfLvlGUI, guiMsgs, txtMoney, txtLvl, txtBoneNum, m_txtBindBone, txtPower, userExt, bar, user, userHead, userHeadBg);
        Tool.ActComp(!Global.i.IsMyRoom, guiHeadBK, guiOHead, guiOBK, guiMoney, txtOName, txtOFamilyName, oFamilySignGUI, m_oLvlGUI, txtOLvl, btnGift, oExpBgGUI, oExpBarGUI);
        Tool.ActComp(false, guiTicketBar, txtTicket, guiBeautyAdd, guiBeautyDetail, txtCMoney, txtOExp);
        isShow = Global.i.IsMyRoom;
        Tool.ActComp(!Global.i.IsMyRoom && !Global.i.ignoreOnline, btnGift);
        this.UpdateData();
        Tool.ActComp(false, guiNewPackage);
    }
    /// <summary>
    /// Paired with OnExitPlant, which turns the market back on without the ignoreOnline check used
    /// elsewhere and restores the activity button from isInActivity.
    /// </summary>
    public void OnEnterPlant()
    {
        Tool.ActComp(false, guiMarket);
        Tool.ActComp(false, m_btnActivity);
    }
    public void OnExitPlant()
    {
        Tool.ActComp(true, guiMarket);
        Tool.ActComp(isInActivity, m_btnActivity);
    }
    public void OnLittleGame()
    {
        OnSport();
    }

    /// <summary>
    /// Hides both panels and all buttons except the camera. The camera moves to 3 with its tip to
    /// the right, and isShow false stops the feeds blink. ShowVisible or the isAct setter move it
    /// back to 270.
    /// </summary>
    public void OnSport()
    {
        Tool.ActComp(false, userName, txtLvl, bgPower, bgPowerLine, guiGetBaby, guiRobot, guiExpRate, guiBtyVote, btnFeeds2, m_btnCareMach, m_btnActivity, guiMarket);
        Tool.ActComp(false, guiMsgs, guiMoney, txtMoney, selfBoneGUI, m_bindBone, txtBoneNum, m_txtBindBone, selfPowerGUI, txtPower, oExpBgGUI, oExpBarGUI, user, userHead,
            userHeadBg, guiBtnInter, selfMoneyGUI, selfLvlGUI);
        Tool.ActComp(false, guiHeadBK, guiOHead, guiOBK, guiMoney, txtOName, txtOFamilyName, userExt, bar, oFamilySignGUI, m_oLvlGUI, txtOLvl, txtOExp, txtCMoney, btnGift);
        Tool.ActComp(false, guiTicketBar, txtTicket, guiBeautyAdd, guiBeautyDetail);
        Tool.GuiEH(guiCamera, 3);
        UpdateGuiCameraTipDir(Dir.R);
        isShow = false;
    }
    /// <summary>
    /// Like OnSport but leaves the camera, activity and market untouched.
    /// </summary>
    public void OnBattleBag()
    {
        Tool.ActComp(false, userName, txtLvl, bgPower, bgPowerLine, guiGetBaby, guiRobot, guiExpRate, guiBtyVote, btnFeeds2, m_btnCareMach);
        Tool.ActComp(false, guiMsgs, guiMoney, txtMoney, selfBoneGUI, m_bindBone, txtBoneNum, m_txtBindBone, selfPowerGUI, txtPower, oExpBgGUI, oExpBarGUI, user, userHead,
            userHeadBg, guiBtnInter, selfMoneyGUI, selfLvlGUI);
        Tool.ActComp(false, guiHeadBK, guiOHead, guiOBK, guiMoney, txtOName, txtOFamilyName, userExt, bar, oFamilySignGUI, m_oLvlGUI, txtOLvl, txtOExp, txtCMoney, btnGift);
        Tool.ActComp(false, guiTicketBar, txtTicket, guiBeautyAdd, guiBeautyDetail);
        isShow = false;
    }
    /// <summary>
    /// Battle layout: the gift is always off; own or visitor panel follows IsMyRoom and UpdateData
    /// fills it.
    /// </summary>
    public void OnBattle()
    {
        Tool.ActComp(false, userName, bgPower, bgPowerLine, guiBtnInter, guiGetBaby, guiRobot, guiExpRate, guiBtyVote, m_btnCareMach, btnFeeds2);
        Tool.ActComp(
            Global.i.IsMyRoom,
            selfMoneyGUI, selfBoneGUI, m_bindBone, selfLvlGUI, guiMsgs, txtMoney, txtLvl, txtBoneNum, m_txtBindBone, txtPower,
            userExt, bar, user, userHead, userHeadBg
            );
        Tool.ActComp(!Global.i.IsMyRoom, guiHeadBK, guiOHead, guiOBK, guiMoney, txtOName, txtOFamilyName, oFamilySignGUI,
            m_oLvlGUI, txtOLvl, oExpBgGUI, oExpBarGUI);
        Tool.ActComp(false, guiTicketBar, txtTicket, guiBeautyAdd, guiBeautyDetail, btnGift, txtCMoney, txtOExp);
        isShow = Global.i.IsMyRoom;
        this.UpdateData();
    }

    /// <summary>
    /// 美人大赛(炫美选手)
    /// </summary>
    public void OnButy()
    {        
        // Beauty contest layout: message and power bar off, beauty add, detail, ticket bar and the
        // vote button on. The ticket text is refreshed before UpdateData.
        Tool.ActComp(false, userName, guiGetBaby, guiRobot, guiExpRate, bgPower, bgPowerLine, guiBtnInter, guiMsgs, btnFeeds2, m_btnCareMach, m_btnActivity, guiMarket);
        Tool.ActComp(Global.i.IsMyRoom, selfMoneyGUI, txtMoney, selfBoneGUI, m_bindBone, txtBoneNum, m_txtBindBone, user, userHead, userHeadBg, userExt, bar, selfLvlGUI, txtLvl);
        Tool.ActComp(!Global.i.IsMyRoom, guiHeadBK, guiOHead, guiOBK, guiMoney, txtOFamilyName, oFamilySignGUI, m_oLvlGUI, txtOName, txtOLvl, btnGift);
        Tool.ActComp(true, guiBeautyAdd, txtPower, guiBeautyDetail, guiTicketBar, txtTicket, guiBtyVote);
        isShow = Global.i.IsMyRoom;
        Tool.ActComp(!Global.i.IsMyRoom && !Global.i.ignoreOnline, btnGift);
        UpdButyTicket();
        this.UpdateData();
        Tool.ActComp(false, guiNewPackage);
    }
    /// <summary>
    /// 更新用户票数
    /// </summary>
    public void UpdButyTicket()
    {
        // Starts as "count/limit". In Locale.Buty it becomes allBtyTickets only when IsBtyNew is
        // set. In every other locale it becomes allBeautyParkTickets, so the "count/limit" form
        // survives only in an old-style Buty contest.
        txtTicket.text = DataFactory.MyUserData.beautyCnt + "/" + Constants.butyVoteCnt;
        if (Global.i.loc == Locale.Buty)
        {
            //新的造型大会
            if (BaseData.IsBtyNew)
            {
                txtTicket.text = DataFactory.MyUserData.allBtyTickets.ToString();
            }
        }
        else
        {
            txtTicket.text = DataFactory.MyUserData.allBeautyParkTickets.ToString();
        }
    }
    /// <summary>
    /// Returns early for Locale.TowerOutSide, leaving positions as they were. Otherwise it resets
    /// the camera tip down and places the message, camera, feed and interaction buttons for the own
    /// or the visitor panel.
    /// </summary>
    private void ShowVisible(bool isMy)
    {
        if(Global.i.loc == Locale.TowerOutSide)
        {
            return;
        }
        UpdateGuiCameraTipDir(Dir.D);
        if (isMy)
        {
            Tool.GuiEH(guiMsgs, 270);
            Tool.GuiEH(guiCamera, 270);
            Tool.GuiEH(btnFeeds2, 270);
            // The interaction button sits the feeds picture's width plus 4 past its base, 150 for
            // the own panel and 300 for a visitor.
            Tool.GuiEH(guiBtnInter, 150 + btnFeedsInfo.h + 4);
        }
        else
        {
            SetMsgAndGiftH(270);
            Tool.GuiEH(guiCamera, 270);
            Tool.GuiEH(btnFeeds2, 270);
            Tool.GuiEH(guiBtnInter, 300 + btnFeedsInfo.h + 4);
        }
    }
    /// <summary>
    /// Places the gift button 65 past the message button. Example: x = 270 puts the gift at 335.
    /// </summary>
    public void SetMsgAndGiftH(int x)
    {
        Tool.GuiEH(guiMsgs, x);
        Tool.GuiEH(btnGift, x + 65);
    }    
    #endregion

    /// <summary>
    /// Reparents under Global.i and publishes the instance before any Start runs.
    /// </summary>
    public void Awake()
    {
        transform.parent=Global.i.transform;
        i = this;
    }

    ResInfo powerInfo;
    ResInfo btnFeedsInfo;    
    /// <summary>
    /// Builds every own-panel element, then InitOtherGUI, then sets the starting bar values. Most
    /// positions are offsets from Constants.gameHeight, and each texture is passed with its
    /// resource path.
    /// </summary>
    public void Start()
    {
        // Runs first so isInActivity is ready before any scene handler reads it.
        CheckActivity();
        string userPicPath = "Scene/UiRes/User/user01_2";
        string selfMoneyPath = "Scene/UiRes/User/self_money";
        string selfBonePath = "Scene/UiRes/User/self_bone";
        string selfLvlPath = "Scene/UiRes/User/self_lvl";
        string selfPowerPath = "Scene/UiRes/User/self_power";
        // userInfo is needed below for the user frame and head placement and later by
        // InitOtherGUI.
        userInfo = ResInfoMgr.i.GetPic(userPicPath);

        string barPath = "Scene/UiRes/User/Bar";
        string userExtPath = "Scene/UiRes/User/UserExt";
        string powerPath = "Scene/UiRes/User/power";
        powerInfo = ResInfoMgr.i.GetPic(powerPath);
        string btnFeedsPath = "Scene/UiRes/User/log_xinxianshi";
        btnFeedsInfo = ResInfoMgr.i.GetPic(btnFeedsPath);
        string picBtn = "Scene/UiRes/User/message01";
        string picInter = "Scene/UiRes/User/gift_give_icon";
        Debug.Log("selfMoneySign"+selfMoneySign);
        Debug.Log("Cons.gameHeight"+Constants.gameHeight);
        Debug.Log("this"+this);
        Debug.Log("selfMoneySignPath" + selfMoneyPath);
        selfMoneyGUI = Tool.BldGuiTt(selfMoneySign, 85, Constants.gameHeight - 36, this, selfMoneyPath);
        selfBoneGUI = Tool.BldGuiTt(selfBoneSign, 85, Constants.gameHeight - 64, this, selfBonePath);
        m_bindBone = Tool.BldGuiTt(m_picBindBone, 180, Constants.gameHeight - 64, this, selfBonePath);
        selfLvlGUI = Tool.BldGuiTt(selfLvlSign, 88, Constants.gameHeight - 92, this, selfLvlPath);
        selfPowerGUI = Tool.BldGuiTt(selfPowerSign, 113, Constants.gameHeight - 127, this, selfPowerPath);

        // The user frame sits at gameHeight minus its own picture height plus 6.
        user = Tool.BldGuiTt(picUser, -5, Constants.gameHeight - userInfo.v + 6, this, userPicPath);
        userExt = Tool.BldGuiTt(picUserExt, 155, Constants.gameHeight - 86, this, userExtPath);
        bar = Tool.BldGuiTt(picBar, 157, Constants.gameHeight - 86, this, barPath);

        userName = FontTool.GetGUITextCC(this, 163, Constants.gameHeight - 37, DataFactory.MyUserData.NickName);
        txtMoney = FontTool.GetGUITextCC(this, 170, Constants.gameHeight - 21, DataFactory.MyUserData.sGameMoney);
        txtBoneNum = FontTool.GetGUITextCC(this, 155, Constants.gameHeight - 50, DataFactory.MyUserData.sRMBMoney);
        m_txtBindBone = FontTool.GetGUITextCC(this, 245, Constants.gameHeight - 50, DataFactory.MyUserData.bindRMB.ToString());
        txtLvl = FontTool.GetGUITextCC(this, 138, Constants.gameHeight - 78);

        //new feeds message
        guiMsgs = Tool.BldGuiTt(picMsgs, this, btnFeedsPath);
        guiCamera = Tool.BldGuiTt(picCamera, this, btnFeedsPath);
        guiBtyVote = Tool.BldGuiTt(picMsgs, this, btnFeedsPath);

        btnFeeds2 = Tool.BldGuiTt(feedTt2, this, picBtn);

        Tool.GuiEV(guiMsgs, Constants.gameHeight - btnFeedsInfo.v + 6);
        // The camera is stacked above the message button: gameHeight minus twice the feeds picture
        // height plus 14.
        Tool.GuiEV(guiCamera, Constants.gameHeight - 2 * btnFeedsInfo.v + 14);
        Tool.GuiEV(guiBtyVote, Constants.gameHeight - btnFeedsInfo.v + 6);
        Tool.GuiEH(guiBtyVote, 240);
        Tool.GuiEV(btnFeeds2, Constants.gameHeight - btnFeedsInfo.v);

        guiMsgs.name = "guiMsgs";
        guiBtyVote.name = "guiBtyVote";
        MsgRecvr recvr = guiMsgs.gameObject.AddComponent<MsgRecvr>();
        recvr.tipDir = Dir.D;
        recvr.tipTxt = LocalLang.TipsConst.TIPS_MSGS;

        recvr = guiCamera.gameObject.AddComponent<MsgRecvr>();
        recvr.tipDir = Dir.D;
        recvr.tipTxt = LocalLang.TipsConst.TIPS_CAPTURE;

        // The second feeds button starts off; FreshFeedsPic turns it on and off once feeds arrive.
        Tool.ActComp(false, btnFeeds2);

        btnGift = Tool.BldGuiTt(picGiftSend, 305, Constants.gameHeight - btnFeedsInfo.v + 6 - 3, this, picInter);
        // Built with the gift picture for sizing, then given picInter as its shown texture.
        guiBtnInter = Tool.BldGuiTt(picGiftSend, 270 + btnFeedsInfo.h + 4, Constants.gameHeight - btnFeedsInfo.v - 8, this, picInter);
        guiBtnInter.texture = this.picInter;
        recvr = btnGift.gameObject.AddComponent<MsgRecvr>();
        recvr.tipDir = Dir.D;
        recvr.tipTxt = LocalLang.TipsConst.TIPS_GIFT_MSG;

        recvr = guiBtnInter.gameObject.AddComponent<MsgRecvr>();
        recvr.tipDir = Dir.D;
        recvr.tipTxt = LocalLang.TipsConst.TIPS_INTER_MSG;
        // Shift applied to the ticket bar and ticket text below.
        float h = 50;
        bgPower = Tool.BldGuiTt(picPowerBg, 155, Constants.gameHeight - 128, this, powerPath);
        bgPowerLine = Tool.BldGuiTt(picPowerLine, 155, Constants.gameHeight - 128, this, "Scene/UiRes/User/power_line");
        txtPower = FontTool.GetGUITextCC(this, 180, Constants.gameHeight - 112);

        //卡置换中的按钮信息
        string btnPath = "Scene/UiRes/User/apply";
        ResInfo btnInfo = ResInfoMgr.i.GetPic(btnPath);

        // Starts with the girl icon; the block after the market tips replaces it with the custom
        // head, the NPC icon or the boy icon.
        userHead = Tool.BldGuiTt(ResRef.i.girlIcon, userInfo.v * 0.15f - 10, Constants.gameHeight - userInfo.v * 0.8f + 2, this, "Scene/ParkRes/NbInfo/Textures/npc_photo_b");
        userHead.name = "userHead";
        int startW = 610;
        int startH = 574;
        int padding = 65;
        // One row of buttons at startH, 65 apart: storage at 610, care robot at 675, robot at 740.
        guiGetBaby = Tool.BldGuiTt(picGetBaby, startW, startH, this, btnPath);
        recvr = guiGetBaby.gameObject.AddComponent<MsgRecvr>();
        recvr.tipDir = Dir.D;
        recvr.tipTxt = LocalLang.TipsConst.TIPS_GET_BABY;

        m_btnCareMach = Tool.BldGuiTt(picCareMach, startW + 1 * padding, startH, this, btnPath);
        // picRobotIdx is still 0 here; FreshRobot flips it later.
        guiRobot = Tool.BldGuiTt(picRobot[picRobotIdx], startW + 2 * padding, startH, this, btnPath);
        recvr = m_btnCareMach.gameObject.AddComponent<MsgRecvr>();
        recvr.tipDir = Dir.D;
        recvr.tipTxt = LocalLang.TipsConst.TIPS_CARE_MACHIN;

        //user rating frame  
        guiExpRate = Tool.BldGuiTt(picExpRate, 800, Constants.gameHeight - 77, this, btnPath);
        // With an empty or null uId, market and activity sit 60 higher than otherwise.
        bool isZCW = string.IsNullOrEmpty(LoadMgr.i.uId);
        if (isZCW)
        {
            guiMarket = Tool.BldGuiTt(picMarket, 892, Constants.gameHeight - 190, this, btnPath);
            m_btnActivity = Tool.BldGuiTt(picActivity, 892, Constants.gameHeight - 250, this, btnPath);
        }
        else
        {
            guiMarket = Tool.BldGuiTt(picMarket, 892, Constants.gameHeight - 130, this, btnPath);
            m_btnActivity = Tool.BldGuiTt(picActivity, 892, Constants.gameHeight - 190, this, btnPath);
        }
        recvr = m_btnActivity.gameObject.AddComponent<MsgRecvr>();
        recvr.tipDir = Dir.L;
        recvr.tipTxt = LocalLang.TIMELIMIT_ACTIVITY;
        recvr = guiMarket.gameObject.AddComponent<MsgRecvr>();
        recvr.tipDir = Dir.L;
        recvr.tipTxt = LocalLang.FixUi.tip_market;
        //框显示头像
        if (HeadImgManager.MyImgData.HeadTt == null)
        {
            if (DataFactory.MyUserNId == Constants.NPC_NID)
            {
                userHead.texture = ResRef.i.npcIcon;
            }
            else if (DataFactory.MyUserData.IsBoy)
            {
                userHead.texture = ResRef.i.boyIcon;
            }
        }
        else
        {
            userHead.texture = HeadImgManager.MyImgData.HeadTt;
        }
        // Cloned from userHead after its texture was chosen, then given the white texture to act
        // as the head's background.
        userHeadBg = Tool.Inst(userHead);
        userHeadBg.name = "userHeadBg";
        userHeadBg.texture = DarkUi.i.whiteTt;

        guiTicketBar = Tool.BldGuiTt(picTicketBar, 357 + h, Constants.gameHeight - 65, this, "Scene/UiRes/User/voting0");
        txtTicket = GameUtils.GetGUIText(
            transform, "txtTicket", CustomColor.COLOR_WHITE, TextAnchor.MiddleCenter, 425 + h, Constants.gameHeight - 45
            );
        guiBeautyAdd = Tool.BldGuiTt(picBeautyAdd, 960 - btnInfo.h, Constants.gameHeight - btnInfo.v, this, btnPath);
        guiBeautyDetail = Tool.BldGuiTt(picBeautyDetail, 960 - btnInfo.h, Constants.gameHeight - 2 * btnInfo.v, this, btnPath);
        recvr = guiBeautyAdd.gameObject.AddComponent<MsgRecvr>();
        recvr.tipDir = Dir.L;
        recvr.tipTxt = LocalLang.TipsConst.TIPS_BUTY_ADD;
        recvr = guiBeautyDetail.gameObject.AddComponent<MsgRecvr>();
        recvr.tipDir = Dir.L;
        recvr.tipTxt = LocalLang.TipsConst.TIPS_BUTY_RULE;

        string picOnlinePackage = "Scene/UiRes/User/onlinepackage";
        guiNewPackage = Tool.BldGuiTt(picNewPackage, 870, 270, this, picOnlinePackage);
        // Own elements get depth 1000; InitOtherGUI gives the visitor panel 1020.
        Tool.DepthComp(1000, 
            userHeadBg, userHead, user, selfMoneyGUI, selfBoneGUI, m_bindBone, selfLvlGUI, selfPowerGUI, txtPower, userExt, 
            bar, btnGift, guiMarket, m_btnCareMach, guiNewPackage, m_btnActivity, 
            guiBtyVote, guiMsgs, bgPower, bgPowerLine, guiPowerTip, guiTxtPowerTip, userName, txtMoney, txtBoneNum, 
            m_txtBindBone, txtLvl, btnFeeds2, guiGetBaby, guiRobot, guiExpRate, guiTicketBar,txtTicket, guiBeautyAdd, guiBeautyDetail, guiCamera
            );
        
        // Needs userInfo, loaded above.
        InitOtherGUI();
        // Runs the isAct setter once because _isAct starts true.
        isAct = false;
        isShow = true;
        // -1 forces the first expPer assignment through. barLen must be read before UpdateExpBar
        // scales the bar, or the full width is lost.
        _expPer = -1;
        barLen = bar.pixelInset.width;
        UpdateExpBar(DataFactory.MyUserData);
        // The first power request is sent only after a full ADD_POWER_TIME interval from here.
        prePowerTime = System.DateTime.Now;
        // Read before FreshPowerLine, which would otherwise shrink the width this value is taken
        // from.
        powerLineWidth = bgPowerLine.pixelInset.width;

        FreshPowerLine();
        // Created after FreshPowerLine; FreshGuiPowerList checks for null in case Update runs
        // first.
        guiPowerList = new List<PowerGUI>();

        Tool.ActComp(true, guiCamera);
        Debug.Log("end start");
        // Market and storage stay off when Global.i.ignoreOnline is set.
        Tool.ActComp(!Global.i.ignoreOnline, guiMarket);
        Tool.ActComp(!Global.i.ignoreOnline, guiGetBaby);

        Tool.ActComp(isActNewPackage, guiNewPackage);
    }
    /// <summary>
    /// Marks the package as taken in user data, so isActNewPackage is false from now on, and hides
    /// the button.
    /// </summary>
    public void HideNewPackage()
    {
        DataFactory.MyUserData.newPackage = "1";
        Tool.ActComp(false, guiNewPackage);
    }

    ResInfo bgOBKInfo, bgMoneyInfo;
    /// <summary>
    /// 初始化其他人的用户栏
    /// </summary>
    private void InitOtherGUI()
    {
        string picOBKPath = "Scene/UiRes/User/user01_3";
        string picOBKPath2 = "Scene/UiRes/User/user_friend01";
        bgOBKInfo = ResInfoMgr.i.GetPic(picOBKPath2);

        string picMoneyPath = "Scene/UiRes/User/my-bag";
        string o_family = "Scene/UiRes/User/o_family";
        string selfLvlPath = "Scene/UiRes/User/self_lvl";

        string barPath = "Scene/UiRes/User/Bar";
        string userExtPath = "Scene/UiRes/User/UserExt";
        bgMoneyInfo = ResInfoMgr.i.GetPic(picMoneyPath);
        guiOBK = Tool.BldGuiTt(bgOBK, -5, Constants.gameHeight - userInfo.v + 6, this, picOBKPath);

        guiMoney = Tool.BldGuiTt(bgMoney, 120, Constants.gameHeight - bgOBKInfo.v + 7 - bgMoneyInfo.v, this, picMoneyPath);

        // 76 by 76 head with no texture yet; UpdateData assigns one.
        guiOHead = Tool.BldGuiTt(8, Constants.gameHeight - bgOBKInfo.v + 15, 76, 76, this);
        guiOHead.name = "guiOHead";
        // Clone of the head turned into a white background behind it.
        guiHeadBK = Tool.Inst(guiOHead);
        guiHeadBK.name = "guiHeadBK";
        guiHeadBK.texture = DarkUi.i.whiteTt;

        oExpBgGUI = Tool.BldGuiTt(oExpBgSign, 175, Constants.gameHeight - 86, this, userExtPath);
        oExpBarGUI = Tool.BldGuiTt(oExpBarSign, 177, Constants.gameHeight - 86, this, barPath);
        m_oLvlGUI = Tool.BldGuiTt(oLvlSign, 108, Constants.gameHeight - 92, this, selfLvlPath);

        oFamilySignGUI = Tool.BldGuiTt(oFamilySign, 85, Constants.gameHeight - 36, this, o_family);
        txtOFamilyName = FontTool.GetGUITextCC(this, 183, Constants.gameHeight - 21);

        txtOName = FontTool.GetGUITextCC(this, 183, Constants.gameHeight - 47);
        txtOLvl = FontTool.GetGUITextCC(this, 158, Constants.gameHeight - 78);
        txtOExp = FontTool.GetGUITextCC(this, 205, Constants.gameHeight - bgOBKInfo.v + 14);
        txtCMoney = FontTool.GetGUITextWhiteMatCC(this, 200, Constants.gameHeight - bgOBKInfo.v - bgMoneyInfo.v / 2);

        Tool.DepthComp(
            1020,
            guiHeadBK, guiOHead, guiOBK, oFamilySignGUI, m_oLvlGUI, oExpBgGUI, oExpBarGUI,
            guiMoney, txtOName, txtOFamilyName, txtOLvl, txtOExp, txtCMoney
            );

        // Starts with the visitor panel and the power tip off.
        Tool.ActComp(
            false,
            guiHeadBK, guiOHead, guiOBK, guiMoney, oFamilySignGUI, m_oLvlGUI,
            txtOName, txtOFamilyName, txtOLvl, txtOExp, txtCMoney, guiPowerTip, guiTxtPowerTip
            );

        // -1 so the first oExpPer assignment always resizes the bar.
        _oExpPer = -1;
        m_fOBarLength = oExpBarGUI.pixelInset.width;
    }
    /// <summary>
    /// 更新经验条
    /// </summary>
    /// <param name="userData"></param>
    public void UpdateExpBar(UserData userData)
    {
        if (userData.ID != DataFactory.MyUserId)
        {
            return;
        }
        expPer = ((float)userData.exp) / userData.levelExp;
        UpdateTxtLvl(userData);
    }
    /// <summary>
    /// Own user only; shows the level as plain text.
    /// </summary>
    private void UpdateTxtLvl(UserData userData)
    {
        if (userData.ID != DataFactory.MyUserId)
        {
            return;
        }
        txtLvl.text = string.Empty + userData.level;
    }
    /// <summary>
    /// Own room with the own id updates the own head. Otherwise a matching visited id updates the
    /// visitor head, and any other id is ignored.
    /// </summary>
    public void FreshHead(string userId,Texture2D head)
    {
        if (Global.i.IsMyRoom
            && userId == DataFactory.MyUserId)
        {
            userHead.texture = head;
        }
        else if (DataFactory.VisitUserId == userId)
        {
            guiOHead.texture = head;
        }
    }
    System.DateTime prePowerTime;
    /// <summary>
    /// ADD_POWER_TIME is in minutes, times 60 for seconds. Example: 5 means a "up" message goes out
    /// every 300 seconds, and the timer restarts on each send.
    /// </summary>
    private void FreshPower()
    {

        var span = DateTime.Now.Subtract(prePowerTime);
        if (span.TotalSeconds > Constants.ADD_POWER_TIME*60)
        {
            prePowerTime = DateTime.Now;
            GameUtils.SendMsg("up", "1");
        }
    }
    /// <summary>
    /// 刷新体力条
    /// </summary>
    public void FreshPowerLine()
    {
        if (bgPowerLine != null && CommonUtils.IsEmpty(DataFactory.MyUserId) == false)
        {
            UserData userData = DataFactory.MyUserData;
            float per = 0;
            if (userData.power > 0 && userData.maxPower > 0)
            {
                per = ((float)userData.power) / userData.maxPower;
            }
            Tool.GuiTtPxH(bgPowerLine, powerLineWidth * per);
            txtPower.text = string.Format("{0}/{1}", userData.power, userData.maxPower);
        }
    }

    /// <summary>
    /// Feeds blinking runs only while isShow is true; power, floating numbers and the robot tick
    /// every frame.
    /// </summary>
    public void Update()
    {
        if (isShow)
        {
            this.FreshFeedsPic();
        }


        FreshPower();
        FreshGuiPowerList();
        FreshRobot();
    }
    /// <summary>
    /// preRobot holds the last robot flip time and picRobotIdx the current texture, 0 or 1.
    /// </summary>
    float preRobot;
    private int picRobotIdx;
    /// <summary>
    /// An expired friend card hides the robot once (isExp guards the repeat) and stops. Otherwise
    /// it flips the robot texture at most every 0.5 seconds, and only in the own room at
    /// Locale.Room.
    /// </summary>
    private void FreshRobot()
    {
        if (DataFactory.MyUserData == null)
        {
            return;
        }
        if (DataFactory.MyUserData.isCardFrdExpire)
        {
            if (isExp == false)
            {
                isExp = true;
                Tool.ActComp(false, guiRobot);
            }
            return;
        }
        if(Time.time-preRobot<0.5f)
        {
            return;
        }
        if (!Global.i.IsMyRoom
            || Global.i.loc != Locale.Room)
        {
            return;
        }
        preRobot = Time.time;
        // 1 - index swaps 0 and 1.
        picRobotIdx = 1 - picRobotIdx;
        guiRobot.texture = picRobot[picRobotIdx];
    }
    /// <summary>
    /// Set when FreshRobot hides the robot for an expired card; FreshRobotVisible reloads it from
    /// user data.
    /// </summary>
    private bool isExp;
    /// <summary>
    /// Resyncs isExp so a renewed card lets FreshRobot animate again, then applies the same
    /// visibility rule as OnRoom.
    /// </summary>
    public void FreshRobotVisible()
    {
        isExp = DataFactory.MyUserData.isCardFrdExpire;


        Debug.Log("FreshRobotVisible1 " + (Global.i.loc == Locale.Room));
        Debug.Log("FreshRobotVisible2 " + isExp);
        Tool.ActComp(Global.i.IsMyRoom && Global.i.loc == Locale.Room && !isExp, guiRobot);
    }
    #region 消息系统
    /// <summary>
    /// Set from outside through HasNewFeeds; MouseUp on the message buttons clears it.
    /// </summary>
    bool hasNewFeeds;
    /// <summary>
    /// 新鲜事儿来了
    /// </summary>
    public bool HasNewFeeds
    {
        set { hasNewFeeds = value; }
        get { return hasNewFeeds; }
    }
    float preFreshTime;
    private bool feedFlag;
    /// <summary>
    /// 刷新动态信息
    /// </summary>
    private void FreshFeedsPic()
    {
        //对战中不用刷新
        if (ClientBattleManager.i.IsInPvpMode ||
            ClientBattleManager.i.IsInReviewMode)
        {
            Tool.ActComp(false, btnFeeds2);
            return;
        }
        if (hasNewFeeds == false || Global.i.IsMyRoom == false)
            return;
        if (Time.time - preFreshTime < 0.5f)
        {
            return;
        }
        preFreshTime = Time.time;
        // The flag alternates true, false, true on each tick, but stays false in Locale.Sport and
        // Locale.Buty, so the button never shows there.
        feedFlag = feedFlag == false && Global.i.loc != Locale.Sport && Global.i.loc != Locale.Buty;
        Tool.ActComp(feedFlag, btnFeeds2);
    }
    #endregion
    /// <summary>
    /// Ignored while the cat shop is open. Each branch swaps one element to its pressed texture,
    /// and pressing either message button also hides the feed button. The exp-rate icon has no
    /// pressed state.
    /// </summary>
    public override void MouseDown(GUIElement guiE, Vector3 posi)
    {
        if (CatShopUI.IsOpen)
            return;
        if (guiE == guiCamera)
        {
            guiCamera.texture = picCameraDown;
        }
        else if (guiE == guiMsgs || guiE == btnFeeds2)
        {
            Tool.ActComp(false, btnFeeds2);
            guiMsgs.texture = picMsgsDown;
        }
        else if (guiE == guiBtyVote)
            guiBtyVote.texture = picMsgsDown;
        else if (guiE == btnGift)
            btnGift.texture = picGiftSendDown;
        else if (guiE == m_btnCareMach)
        {
            m_btnCareMach.texture = picCareMachDown;
        }
        else if (guiE == guiBtnInter)
        {
            guiBtnInter.texture = picInterDown;
        }
        else if (guiE == guiGetBaby)
        {
            guiGetBaby.texture = picGetBabyDown;
        }
        else if (guiE == guiBeautyAdd)
        {
            guiBeautyAdd.texture = picBeautyAddDown;
        }
        else if (guiE == guiBeautyDetail)
        {
            guiBeautyDetail.texture = picBeautyDetailDown;
        }
        else if (guiE == guiExpRate)
        {
        }
        else if (guiE == m_btnActivity)
        {
            m_btnActivity.texture = picActivityDown;
        }
        else if (guiE == guiMarket)
        {
            guiMarket.texture = picMarketDown;
        }
        else if (guiE == guiNewPackage)
        {
            guiNewPackage.texture = picNewPackageDown;
        }
    }
    /// <summary>
    /// Ignored while the cat shop is open. Branches restore the normal texture and open the
    /// matching window. The own frame, head or money opens own info; the visitor frame, head, name,
    /// level or exp opens info on DataFactory.OUserData.
    /// </summary>
    public override void MouseUp(GUIElement guiE, Vector3 posi)
    {
        if (CatShopUI.IsOpen)
        {
            return;
        }
        if (guiE == user || guiE == userHead || guiE == txtMoney)
        {
            SelfInfo.OpenUI(DataFactory.MyUserData);
        }
        else if (guiE == guiOBK || guiE == guiOHead || guiE == txtOName || guiE == txtOLvl || guiE == txtOExp)
        {
            UserData ouserData = DataFactory.OUserData;
            SelfInfo.OpenUI(ouserData);
        }
        else if (guiE == guiBtyVote)
        {
            // The vote button opens NewsUI tab 13 in the beauty park and tab 10 elsewhere.
            guiBtyVote.texture = picMsgs;
            if(Global.i.loc == Locale.BeautyPark)
            {
                NewsUI.OpenUI(13);
            }
            else
            {
                NewsUI.OpenUI(10);
            }
        }
        else if (guiE == guiMsgs || guiE == btnFeeds2)
        {
            guiMsgs.texture = picMsgs;
            NewsUI.OpenUI();
            // Clearing the flag stops FreshFeedsPic from blinking the feed button.
            hasNewFeeds = false;
        }
        else if (guiE == guiCamera)
        {
            guiCamera.texture = picCamera;
            ScreenShot.OpenUi(ScreenShot.Type.ON_BTN);
        }
        else if (guiE == btnGift)
        {
            btnGift.texture = picGiftSend;
            // In another user's home the gift window opens only if House allows messages and gifts
            // there, otherwise an alert shows. In the own room it opens for VisitUserId directly.
            if (Global.i.IsMyRoom == false)
            {
                if (House.i.IsCanLeaveMsgAndGiftInOtherHome())
                {
                    GiftUI.OpenUI(1, DataFactory.VisitUserId, DataFactory.GetData<UserData>(DataFactory.VisitUserId).NickName);
                }
                else
                {
                    MsgConfirmUI.i.Alert("10367");
                }
            }
            else
            {
                //赠送给自己
                GiftUI.OpenUI(1, DataFactory.VisitUserId, DataFactory.GetData<UserData>(DataFactory.VisitUserId).NickName);
            }
        }
        else if (guiE == m_btnCareMach)
        {
            m_btnCareMach.texture = picCareMach;
            // Loads the RobotUI scene additively when no CareRobotMgr exists yet, otherwise
            // refreshes and activates the existing one.
            if (CareRobotMgr.i == null)
            {
                Application.LoadLevelAdditive("RobotUI");
            }
            else
            {
                CareRobotMgr.i.Refresh();
                CareRobotMgr.i.SetAct(true);
            }
        }
        else if (guiE == m_btnActivity)
        {
            // Before the activity start it shows a wait notice and returns, leaving the button
            // texture as it was pressed.
            var start = CommonUtils.DateParse(BaseData.actLimitStartTime);
            if (BaseData.nowServerDateTime < start)
            {
                // Whole days left plus one. Example: 2 days 5 hours remaining gives Days 2, shown
                // as 3.
                int days = (start - BaseData.nowServerDateTime).Days + 1;
                NoticeUi.iNote(string.Format(LocalLang.SOME_DAYS_LATER_START, days));
                return;
            }
            m_btnActivity.texture = picActivity;
            Debug.Log("click activity");
            CommonActivityUI.OpenUI();
        }
        else if (guiE == guiBtnInter)
        {
            guiBtnInter.texture = picInter;
            NewsUI.OpenUI(5);
        }
        else if (guiE == guiGetBaby)
        {
            guiGetBaby.texture = picGetBaby;
            StorageMgr.i.CilckStorage();
        }
        else if(guiE == guiBeautyAdd)
        {
            guiBeautyAdd.texture = picBeautyAdd;
            //造型大会
            if (Global.i.loc == Locale.Buty)
            {
                //地图的时候
                if (GameUtils.IsByVote)
                {
                    //新版的
                    BabyUI.OpenUI(13);
                }
                else
                {
                    // Hours left until the end of Thursday, with DayOfWeek Sunday as 0. Example:
                    // Monday (1) at 10 gives (4 - 2) * 24 + 24 - 10 = 62. Thursday (4) or later at
                    // 10 gives 24 - 10 + 96 = 110.
                    DateTime now = BaseData.nowServerDateTime;
                    int dayIdx = (int)now.DayOfWeek;
                    int hourCnt = 0;
                    //现在的时间
                    if (dayIdx < 4)
                    {
                        hourCnt = (4 - (dayIdx + 1)) * 24 + 24 - now.Hour;
                    }
                    else
                    {
                        hourCnt = 24 - now.Hour + 96;
                    }
                    MsgProp prop=MsgManager.GetMsgProp("10229");
                    string msg = string.Format(LocalLang.HOURS_CAN_ADD_BEAUTY, hourCnt);
                    if (prop != null)
                    {
                        msg = prop.Content + msg;
                    }
                    TipDlg.i.AlertMsg(msg);
                }
            }
            //造型成品展厅
            else if (Global.i.loc == Locale.BeautyPark)
            {
                if (GameUtils.IsByVote)
                {
                    MsgProp prop = MsgManager.GetMsgProp("10213");
                    // Keeps the message text before the first '【', or all of it if there is none.
                    // It then adds 20 and the bone label, and 20 matches the allRMB check in
                    // ConfirmBeautyAdd.
                    string[] msgArr = prop.Content.Split('【');
                    // The prompt's OK button calls ConfirmBeautyAdd; cancel does nothing.
                    string msg = msgArr[0]+ 20 + LocalLang.CommConst.STR_BONE+ LocalLang.TipsConst.TIPS_BUTY_ADD+ "?";
                    TipDlg.i.AlertMsg(
                        LocalLang.CommConst.STR_PROMPT,
                        msg,
                        LocalLang.OK, LocalLang.UITxtConst.BTNCANCEL,
                        ConfirmBeautyAdd, null
                        );
                }
                else
                {
                    // Same hour count as in the Buty branch above.
                    DateTime now = BaseData.nowServerDateTime;
                    int dayIdx = (int)now.DayOfWeek;
                    int hourCnt = 0;
                    //现在的时间
                    if (dayIdx < 4)
                    {
                        hourCnt = (4 - (dayIdx + 1)) * 24 + 24 - now.Hour;
                    }
                    else
                    {
                        hourCnt = 24 - now.Hour + 96;
                    }
                    MsgProp prop = MsgManager.GetMsgProp("10229");
                    string msg = string.Format(LocalLang.HOURS_CAN_ADD_BEAUTY, hourCnt);
                    if (prop != null)
                    {
                        msg = prop.Content + msg;
                    }
                    TipDlg.i.AlertMsg(msg);
                }
            }
        }
        else if (guiE == guiBeautyDetail)
        {
            // The Buty locale shows a fixed alert; the beauty park shows a titled tip when its
            // message is found.
            guiBeautyDetail.texture = picBeautyDetail;
            //造型大会
            if (Global.i.loc == Locale.Buty)
            {
                MsgConfirmUI.i.Alert("10224");
            }
            else if (Global.i.loc == Locale.BeautyPark)
            {
                MsgProp prop = MsgManager.GetMsgProp("10369");
                if (prop != null)
                {
                    NewTipUI.ShowContent(prop.Title, prop.Content);
                }
            }
        }
        else if (guiE == guiRobot)
        {
            RobotUI.OpenUI();
        }
        else if (guiE == guiExpRate)
        {
            // Shows the exp card rate and expiry from own user data.
            MsgConfirmUI.i.Alert("10257",
                DataFactory.MyUserData.cardExpRate.ToString(),
                DataFactory.MyUserData.cardExpExpire
                );
        }
        else if (guiE == guiMarket)
        {
            guiMarket.texture = picMarket;
            Debug.Log("Click market");
            MarketUI.OpenUI();
        }
        else if (guiE == guiNewPackage)
        {
            PackageUI.OpenUI();
        }
    }
    /// <summary>
    /// 大赛确认添加人气
    /// </summary>
    /// <param name="o"></param>
    void ConfirmBeautyAdd(object o)
    {
        if (BeautyParkMgr.i.IsMyHasSign())
        {
            TipDlg.i.AlertMsg(LocalLang.CANNOT_RESIGN);
            return;
        }
        if (DataFactory.MyUserData.level < 30)
        {
            TipDlg.i.AlertMsg(String.Format(LocalLang.REQUIRE_LEVEL_FOR_BEAUTY_PARK, 30));
            return;
        }
        if (DataFactory.MyUserData.allRMB < 20)
        {
            TipDlg.i.AlertMsg(LocalLang.LACK_OF_RMB_FOR_BEAUTY_PARK);
            return;
        }
        //添加人气
        JSONObject data = new JSONObject();
        data.Add("m", "bty_house");
        data.Add("cmd", "4");
        GameUtils.SendMsg(data);
    }
    /// <summary>
    /// Own room only: sets the name and picks the head, with a custom head first, then boy or girl.
    /// </summary>
    public void UpdateNameAndHead(UserData userData) 
    {
        if (Global.i.IsMyRoom)
        {
            userName.text = userData.NickName;

            ImgData myImg = HeadImgManager.MyImgData;
            if (myImg.HeadTt == null)
            {
                if (userData.IsBoy)
                {
                    userHead.texture = ResRef.i.boyIcon;
                }
                else
                {
                    userHead.texture = ResRef.i.girlIcon;
                }
            }
            else
            {
                userHead.texture = myImg.HeadTt;
            }
        }
    }
    /// <summary>
    /// Own room: fills money, name, head and level and places buttons for the own panel. Otherwise
    /// it loads the visited user's data and head, places buttons for a visitor, and fills name,
    /// level, exp text, family and the exp bar.
    /// </summary>
    private void UpdateData() 
    {
        UserData ud = null;
        if (Global.i.IsMyRoom)
        {
            ud = DataFactory.MyUserData;
            UpdateGameMoney(ud);
            UpdateNameAndHead(ud);
            UpdateTxtLvl(ud);
            ShowVisible(true);
        }
        else
        {
            ud = DataFactory.GetData<UserData>(DataFactory.VisitUserId);
            ImgData ido = HeadImgManager.GetImgData(DataFactory.VisitUserId);
            // With no custom head, the NPC id gets the NPC icon, otherwise boy or girl from the
            // user data.
            if (ido.HeadTt == null)
            {
                if (DataFactory.VisitNId == Constants.NPC_NID)
                {
                    guiOHead.texture = ResRef.i.npcIcon;
                }
                else if (ud.IsBoy)
                {
                    guiOHead.texture = ResRef.i.boyIcon;
                }
                else
                {
                    guiOHead.texture = ResRef.i.girlIcon;
                }
            }
            else
            {
                guiOHead.texture = ido.HeadTt;
            }
            ShowVisible(false);
            txtOName.text = ud.NickName;
            txtOLvl.text = ud.level.ToString();
            txtOExp.text = ud.exp + "/" + ud.levelExp;
            txtCMoney.text = "0";
            txtOFamilyName.text = ud.familyName;
            // Float fraction of exp; above 1 is clamped by the oExpPer setter.
            oExpPer = ((float)ud.exp) / ud.levelExp;
            // The family sign and name show only when familyName is not the empty string.
            Tool.ActComp(!Global.i.IsMyRoom && ud.familyName != string.Empty, oFamilySignGUI, txtOFamilyName);
        }
    }

    /// <summary>
    /// allMoney is the running total shown in txtCMoney, and nowUserId is the visited user it
    /// belongs to.
    /// </summary>
    int allMoney;
    string nowUserId;
    /// <summary>
    /// Restarts the total when the visited user changes. Example: visiting A, adding 5 then 3 shows
    /// 8; switching to B and adding 2 shows 2.
    /// </summary>
    public void FreshTxtCMoney(int addMoney)
    {
        if (CommonUtils.IsEmpty(nowUserId) || nowUserId != DataFactory.VisitUserId)
        {
            allMoney = 0;
        }
        allMoney += addMoney;
        nowUserId = DataFactory.VisitUserId;
        txtCMoney.text = allMoney.ToString();
    }
    //更新信息
    public void UpdateGameMoney(UserData userData)
    {
        if (userData.ID != DataFactory.MyUserId)
        {
            return;
        }
        txtMoney.text = userData.sGameMoney;
        txtBoneNum.text = userData.sRMBMoney;
        m_txtBindBone.text = userData.bindRMB.ToString();
    }

    /// <summary>
    /// Skipped while the power fill is inactive. Otherwise it adds a floating background and a
    /// number picture, loaded from "other/fbx/Textures/" plus the power value, to the list
    /// FreshGuiPowerList moves each frame.
    /// </summary>
    public void AddPowerSub(int power)
    {
        if (!bgPowerLine.gameObject.active)
        {
            return;
        }
        PowerGUI pg = new PowerGUI();
        pg.guiPowerBg = Tool.BldGuiTt(picPowerSub, 405, Constants.gameHeight - powerInfo.v - 8, this, "Scene/UiRes/User/sub_power");
        pg.guiPowerNum = Tool.BldGuiTt(Store.i.GetRes<Texture>("other/fbx/Textures/" + power), 460, Constants.gameHeight - powerInfo.v + 10, this, "Resources/other/fbx/Textures/0");
        pg.Visible = true;
        guiPowerList.Add(pg);
    }
    /// <summary>
    /// Walks backwards so RemoveAt does not shift entries not yet visited. An entry is dropped once
    /// its ChgPos returns false.
    /// </summary>
    private void FreshGuiPowerList()
    {
        if (guiPowerList == null)
        {
            return;
        }
        int cnt = guiPowerList.Count;
        if (cnt <= 0)
        {
            return;
        }
        for (int i = cnt - 1; i >= 0; i--)
        {
            PowerGUI pg = guiPowerList[i];

            if (!pg.ChgPos())
            {
                guiPowerList.RemoveAt(i);
            }
        }
    }
    private List<PowerGUI> guiPowerList;
    private Vector3 initGuiPowerSubPos;
    /// <summary>
    /// 检查是否在规定活动范围内
    /// </summary>
    private void CheckActivity()
    {
        if (CommonUtils.IsEmpty(BaseData.actLimitStartTime))
        {
            isInActivity = false;
            return;
        }
        DateTime actStart = CommonUtils.DateParse(BaseData.actLimitStartTime);
        var actStartPreDate = actStart.AddDays(-3);
        if (BaseData.nowServerDateTime >= actStartPreDate && BaseData.nowServerDateTime <= CommonUtils.DateParse(BaseData.actLimitEndTime))
        {
            isInActivity = true;
        }
        else
        {
            isInActivity = false;
        }
    }
    #endregion
}
