/*
 * Fixed on-screen button layer for the house scenes. Start builds every GUITexture button from the
 * inspector textures, attaches MsgRecvr tooltips and then leaves visibility to the per-location
 * refresh methods. The On* methods show or hide sets of buttons and retarget the roomYard tooltip;
 * other code calls them, and Game2Yard also calls OnYard. Input arrives through the MouseUi
 * overrides: MouseDown swaps in pressed textures and plays the click sound, and MouseUp restores
 * textures and acts, from location changes through House and Park to farm tool selection in
 * FarmManager. Update periodically shows the prev/next arrows depending on where the dog sits in
 * the camera view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//房间固定ui
public class FixUi : MouseUi
{
	/// <summary>
	/// Minimum user level for the stairs button to switch floors: in MouseUp a level of 29 raises
	/// alert 10274, while 30 passes on to House.i.SwitchStairs.
	/// </summary>
	public const int SECONDFLOOR_LEVEL = 30;

	//textures
	public Texture2D roomTt;
	public Texture2D roomOnTt;
	public Texture2D yardTt;
	public Texture2D yardOnTt;
	public Texture2D picFarm;
	public Texture2D picFarmDown;
	public Texture2D picFarmCreation;
	public Texture2D picFarmCreationDown;

	public Texture2D picAct1;
	public Texture2D picAct1Down;
	public Texture2D picAct2;
	public Texture2D picAct2Down;
	public Texture2D picAct3;
	public Texture2D picAct3Down;
	public Texture2D picAct4;
	public Texture2D picAct4Down;
	public Texture2D picAct5;
	public Texture2D picAct5Down;
	public Texture2D picAct6;
	public Texture2D picAct6Down;
	public Texture2D picActBg;

	public Texture2D parkTt;
	public Texture2D parkOnTt;
	public Texture2D homeTt;
	public Texture2D homeOnTt;
	public Texture2D optTt;
	public Texture2D optOnTt;
	public Texture2D bangdingTt;
	public Texture2D bangdingOnTt;
	public Texture2D prevTt;
	public Texture2D prevOnTt;
	public Texture2D nextTt;
	public Texture2D nextOnTt;
	// 直播间
	public Texture2D picStar;
	public Texture2D picStarDown;
	public Texture2D picCharts;
	public Texture2D picChartsDown;
	public Texture2D picLottery;
	public Texture2D picLotteryDown;

	public Texture2D picStairs;
	public Texture2D picStairsDown;
	public Texture2D picGuild;//邀请好友
	public Texture2D picGuildDown;
	public Texture2D butyTt;
	public Texture2D butyOnTt;
	public Texture2D picBgLove;
	public Texture2D picIconLove;

	public Texture2D picMenuParkClose;
	public Texture2D picMenuParkOpen;
	GUITexture guiMenuPark;

	public Texture2D picCity;
	public Texture2D picCityDown;
	GUITexture guiCity;

	public Texture2D picSport;
	public Texture2D picSportDown;
	GUITexture guiSport;

	GUITexture guiBgLove;
	GUITexture guiIconLove;

	/// <summary>
	/// Set in Awake; IsOpen and the static FreshTxtLove test it, so they do nothing until an
	/// instance has woken.
	/// </summary>
	public static FixUi i;

	//button
	GUITexture roomYard;
	GUITexture park;
	GUITexture opt;
	GUITexture bangding;
	GUITexture prev;
	GUITexture next;

	/// <summary>
	/// Frames counted by DirectDog; the arrows are re-checked only when it reaches 60, and then it
	/// goes back to zero.
	/// </summary>
	int camCheckCnt;

	/// <summary>
	/// Reused as a scratch reference while Start adds tooltips. The last assignment there is
	/// roomYard's receiver, so the later writes to ryRecvr.tipTxt in OnRoom, OnYard, OnPark and the
	/// other refreshes change the roomYard tooltip. Adding an assignment after that one would
	/// retarget those writes.
	/// </summary>
	MsgRecvr ryRecvr;

	GUITexture guiAct1;
	GUITexture guiAct3;
	GUITexture guiAct4;
	GUITexture guiAct5;
	GUITexture guiAct6;
	GUITexture guiActBg;
	GUITexture guiExitFarm;
	GUITexture farmCreation;
	GUITexture guiStar;
	GUITexture guiCharts;
	GUITexture guiLottery;
	GUITexture guiStairs;
	GUITexture butyRank;
	GUITexture buty;
	GUIText txtLove;

	// action
	public Texture2D m_taskSign;
	public Texture2D m_taskSignPressed;
	GUITexture m_taskGUI;
	public Texture2D m_taskNum;
	public Texture2D m_taskNumPressed;
	GUITexture m_taskNumGUI;
	GUIText m_txtTaskNum;

	// right menu.
	public Texture2D picMenuParkOpenPressed;
	public Texture2D picMenuParkClosePressed;
	// horizontal menu.
	public Texture2D m_menuBackgroundH;
	GUITexture m_menuHGUI;
	// vertical menu.
	public Texture2D m_menuBackgroundV;
	GUITexture m_menuVGUI;

	public Transform parentTransform;

	/// <summary>
	/// Size record of the backyard picture; its h and v values set the spacing of the right-side
	/// column and menu in Start.
	/// </summary>
	ResInfo iconInfo;

	/// <summary>
	/// True while the park menu is expanded. OnClickParkMenu flips it, MouseDown reads it to pick
	/// the pressed texture, and OnPark and OnStreetAuction reset it to false.
	/// </summary>
	public bool menuParkVisible;
	/// <summary>
	/// Base y for the left column: roomYard at 350, park at 285, star at 220 and stairs at 224.
	/// OnRoom, OnYard and OnButy move park relative to it.
	/// </summary>
	private int menuY = 350;

	public void Awake()
	{
		// Setting i here makes the instance reachable through FixUi.i and IsOpen before Start has
		// built the buttons; anything that touches a button field in that window finds it null.
		transform.parent = Global.i.transform;
		i = this;
	}

	public void Start()
	{
		iconInfo = ResInfoMgr.i.GetPic("Scene/UiRes/Fix/backyard");
		// Negative of the icon height, added to some right-column y values below.
		float addY = -iconInfo.v;

		// Love display: no refresh method here ever shows guiIconLove, while every one that
		// touches it hides it.
		guiBgLove = Tool.BldGuiTt(picBgLove, 5, 513, this, "Scene/UiRes/Fix/bg_love");
		guiIconLove = Tool.BldGuiTt(picIconLove, 0, 505, this, "Scene/UiRes/Fix/icon_love");
		// task.
		m_taskGUI = Tool.BldGuiTt(m_taskSign, 8, 430, parentTransform, "Scene/UiRes/Fix/backyard");
		m_taskNumGUI = Tool.BldGuiTt(m_taskNum, 45, 430, parentTransform, "Scene/UiRes/Fix/tasknum");

		roomYard = Tool.BldGuiTt(yardTt, 8, menuY, this, "Scene/UiRes/Fix/backyard");
		park = Tool.BldGuiTt(parkTt, 8, menuY - 65, this, "Scene/UiRes/Fix/neighbour");
		guiStairs = Tool.BldGuiTt(picStairs, 8, menuY - 130 + 4, this, "Scene/UiRes/Fix/backyard");
		guiStar = Tool.BldGuiTt(picStar, 8, menuY - 130, this, "Scene/UiRes/Fix/backyard");

		opt = Tool.BldGuiTt(optTt, 892, 575, this, "Scene/UiRes/Fix/option");
		bangding = Tool.BldGuiTt(bangdingTt, 892, 510, this, "Scene/UiRes/Fix/option");

		prev = Tool.BldGuiTt(prevTt, 80, 402, this, "Scene/UiRes/Fix/go_l");
		// next gets no position here; its y is set to 402 later in Start and its x by OnRMenu.
		next = Tool.BldGuiTt(nextTt, this, "Scene/UiRes/Fix/go_r");

		guiAct1 = Tool.BldGuiTt(picAct1, 280, 10, this, "Scene/UiRes/Fix/action1");
		guiAct3 = Tool.BldGuiTt(picAct3, 350, 10, this, "Scene/UiRes/Fix/action3");
		guiAct4 = Tool.BldGuiTt(picAct4, 420, 10, this, "Scene/UiRes/Fix/action4");
		guiAct5 = Tool.BldGuiTt(picAct5, 490, 10, this, "Scene/UiRes/Fix/action5");
		guiAct6 = Tool.BldGuiTt(picAct6, 560, 10, this, "Scene/UiRes/Fix/action6");
		guiActBg = Tool.BldGuiTt(picActBg, 255, 5, this, "Scene/UiRes/Fix/ActionBg");

		guiExitFarm = Tool.BldGuiTt(yardTt, 890, 0, this, "Scene/UiRes/Fix/backyard");
		farmCreation = Tool.BldGuiTt(picFarmCreation, 890, 450, this, "Scene/UiRes/Fix/huashu");

		// right menu.
		buty = Tool.BldGuiTt(butyTt, 960 - iconInfo.h, 640 - 5 * iconInfo.h + 145 + addY, this);
		guiCharts = Tool.BldGuiTt(picCharts, 960 - (3 * iconInfo.h) + 5, 550, this, "Scene/UiRes/Fix/backyard");
		// butyRank is made from guiCharts through Tool.Inst and then moved to the corner given by
		// the broadcast picture size. The mouse handlers give it the same picCharts and
		// picChartsDown textures as guiCharts.
		butyRank = Tool.Inst<GUITexture>(guiCharts);
		string broadcastRes = "Scene/UiRes/User/broadcast";
		ResInfo broadcastInfo = ResInfoMgr.i.GetPic(broadcastRes);
		Tool.GuiEHV(butyRank, 960 - broadcastInfo.h, 640 - broadcastInfo.v * 3);

		guiLottery = Tool.BldGuiTt(picLottery, 960 - iconInfo.h, 640 - 6 * iconInfo.h + addY + 135, this, "Scene/UiRes/Fix/backyard");
		guiMenuPark = Tool.BldGuiTt(picMenuParkOpen, 960 - iconInfo.h, 550, this, "Scene/UiRes/Fix/backyard");

		m_menuHGUI = Tool.BldGuiTt(m_menuBackgroundH, 660, 550, this, "Scene/UiRes/Fix/menuh");
		m_menuVGUI = Tool.BldGuiTt(m_menuBackgroundV, 960 - iconInfo.h, 220, this, "Scene/UiRes/Fix/menuv");
		guiCity = Tool.BldGuiTt(picCity, 960 - iconInfo.h * 4, 550, this, "Scene/UiRes/Fix/backyard");
		MsgRecvr recvr = guiCity.gameObject.AddComponent<MsgRecvr>();
		recvr.tipDir = Dir.L;
		recvr.tipTxt = LocalLang.TipsConst.TIPS_CITY_MSG;

		guiSport = Tool.BldGuiTt(picSport, 960 - iconInfo.h, 640 - iconInfo.v * 4 + 150 + addY, this, "Scene/UiRes/Fix/backyard");
		recvr = guiSport.gameObject.AddComponent<MsgRecvr>();
		recvr.tipDir = Dir.L;
		recvr.tipTxt = LocalLang.TipsConst.TIPS_SPORT_MSG;

		//爱心值
		txtLove = GameUtils.GetGUIText(transform, "txtLove", CustomColor.COLOR_ORG, TextAnchor.MiddleCenter);
		Tool.GuiEHV(txtLove, 60, 526);
		// FreshTxtLove and RefreshTaskNum need the texts created just above, so these calls must
		// stay after them.
		FreshTxtLove();

		m_txtTaskNum = GameUtils.GetGUIText(transform, "txtTaskNum", CustomColor.COLOR_WHITE, TextAnchor.MiddleCenter);
		Tool.GuiEHV(m_txtTaskNum, 60, 445);
		RefreshTaskNum();

		Tool.GuiEV(next, 402);
		next.gameObject.AddComponent<MsgRecvr>();
		prev.gameObject.AddComponent<MsgRecvr>();

		ryRecvr = buty.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.L;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_buty;

		ryRecvr = guiCharts.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.L;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_charts;

		ryRecvr = guiLottery.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.L;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_lottery;

		ryRecvr = butyRank.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.L;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_buty_rank;

		ryRecvr = opt.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.L;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_opt;

		ryRecvr = bangding.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.L;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_bangding;

		// task.
		ryRecvr = m_taskGUI.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.R;
		ryRecvr.isParent = true;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_task;
		ryRecvr = m_taskNumGUI.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.R;
		ryRecvr.isParent = true;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_task;

		ryRecvr = park.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.R;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_park;

		ryRecvr = guiAct1.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.U;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_action1;

		ryRecvr = guiAct3.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.U;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_action3;

		ryRecvr = guiAct4.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.U;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_action4;

		ryRecvr = guiAct5.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.U;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_action5;

		ryRecvr = guiAct6.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.U;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_action6;

		ryRecvr = guiExitFarm.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.L;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_exitFarm;

		ryRecvr = farmCreation.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.L;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_exitFarm;

		ryRecvr = guiStairs.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.R;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_upstairs;

		// This must remain the final ryRecvr assignment. roomYard's tooltip text is not set here;
		// whichever On* refresh runs fills it in, for example tip_yard from OnRoom.
		ryRecvr = roomYard.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.R;

		Tool.DepthComp(8000f,
					   roomYard,
					   m_taskGUI,
					   m_taskNumGUI,
					   m_txtTaskNum,
					   park,
					   guiBgLove,
					   guiIconLove,
					   txtLove,
					   guiStar,
					   m_menuHGUI,
					   m_menuVGUI,
					   guiCharts,
					   guiLottery,
					   butyRank,
					   buty,
					   opt,
					   prev,
					   next,
					   guiStairs,
					   guiMenuPark,
					   guiCity,
					   guiSport,
					   guiActBg,
					   guiAct1,
					   guiAct3,
					   guiAct4,
					   guiAct5,
					   guiAct6,
					   guiExitFarm,
					   farmCreation);

		// Places next at x 880, its position when the right menu is not active.
		OnRMenu(false);

		// With a non-empty uId the binding button is hidden at startup. MouseUp on bangding
		// likewise acts only when uId is empty.
		if (!string.IsNullOrEmpty(LoadMgr.i.uId))
		{
			Tool.ActComp(false, bangding);
		}
	}

	public static bool IsOpen
	{
		get
		{
			// i is a UnityEngine.Object, so this comparison also reads false once the component
			// has been destroyed, even though nothing here clears i.
			return i != null;
		}
	}

	public static void FreshTxtLove()
	{
		if (IsOpen)
		{
			i.txtLove.text = DataFactory.MyUserData.love.ToString();
		}
	}

	//工具栏，
	public void ShowBar(bool b)
	{
		// The bar shows only when it is requested and FarmManager is in plant mode. Example: b
		// true in plant mode while visiting another user's room shows the background, guiAct1 and
		// guiAct3; the inner call then hides guiAct4 to guiAct6.
		bool visible = b && FarmManager.i.PlantMode;

		// action.
		Tool.ActComp(visible,
			guiActBg,
			guiAct1,
			guiAct3,
			guiAct4,
			guiAct5,
			guiAct6);
		// only dog can.
		if (visible)
		{
			Tool.ActComp(Global.i.IsMyRoom,
				guiAct4,
				guiAct5,
				guiAct6);
		}
	}

	public void ResetBar()
	{
		// Clears the selected farm tool and puts every tool button back to its unpressed picture.
		// OnExitPlant calls this before hiding the bar.
		FarmManager.i.FarmOptionState = FarmOption.NONE;
		guiAct1.texture = picAct1;
		guiAct3.texture = picAct3;
		guiAct4.texture = picAct4;
		guiAct5.texture = picAct5;
		guiAct6.texture = picAct6;
	}

	public void Update()
	{

		// Dog arrows are checked only in the room and the yard; elsewhere prev and next keep
		// whatever the last refresh set.
		if (Locale.Room == Global.i.loc || Locale.Yard == Global.i.loc)
		{
			//狗导航
			DirectDog();
		}
	}

	//按下效果，恢复状态
	public override void MouseDown(GUIElement guiE, Vector3 posi)
	{
		// While the shop is open no button reacts to presses; MouseUp applies the same guard.
		if (CatShopUI.IsOpen)
		{
			return;
		}

		// The farm tool buttons only swap to the pressed picture here. The tool itself is chosen
		// in MouseUp, which also decides whether the picture stays pressed.
		if (guiE == guiAct1)
		{
			guiAct1.texture = picAct1Down;
			return;
		}
		else if (guiE == guiAct3)
		{
			guiAct3.texture = picAct3Down;
			return;
		}
		else if (guiE == guiAct4)
		{
			guiAct4.texture = picAct4Down;
			return;
		}
		else if (guiE == guiAct5)
		{
			guiAct5.texture = picAct5Down;
			return;
		}
		else if (guiE == guiAct6)
		{
			guiAct6.texture = picAct6Down;
			return;
		}
		else if (guiE == guiExitFarm)
		{
			// This branch and the ones for farmCreation, guiStar, guiCharts, guiLottery, butyRank,
			// guiCity and guiSport do not return and play no click sound. Control falls through to
			// the guiMenuPark test below, which does not match them.
			guiExitFarm.texture = yardOnTt;
		}
		else if (guiE == farmCreation)
		{
			farmCreation.texture = picFarmCreationDown;
		}
		else if (guiE == buty)
		{
			buty.texture = butyOnTt;
			SoundManager.ClickBtn();
			return;
		}
		else if (guiE == roomYard)
		{
			// The pressed picture shows the destination: from the room it highlights the yard,
			// from the yard the room, and from either park the home. Any other location keeps the
			// current picture but still plays the click.
			switch (Global.i.loc)
			{
				case Locale.Room:
					roomYard.texture = yardOnTt;
					break;
				case Locale.Yard:
					roomYard.texture = roomOnTt;
					break;
				case Locale.Park:
				case Locale.BeautyPark:
					roomYard.texture = homeOnTt;
					break;
			}

			SoundManager.ClickBtn();
			return;
		}
		else if (guiE == guiStairs)
		{
			guiStairs.texture = picStairsDown;
			SoundManager.ClickBtn();
			return;
		}
		else if (guiE == m_taskGUI || guiE == m_taskNumGUI)
		{
			m_taskGUI.texture = m_taskSignPressed;
			m_taskNumGUI.texture = m_taskNumPressed;

			SoundManager.ClickBtn();
			return;
		}
		else if (guiE == park)
		{
			park.texture = parkOnTt;

			SoundManager.ClickBtn();
			return;
		}
		else if (guiE == opt)
		{
			opt.texture = optOnTt;

			SoundManager.ClickBtn();
			return;
		}
		else if (guiE == bangding)
		{
			bangding.texture = bangdingOnTt;

			SoundManager.ClickBtn();
			return;
		}
		else if (guiE == prev)
		{
			prev.texture = prevOnTt;

			SoundManager.ClickBtn();
			return;
		}
		else if (guiE == next)
		{
			next.texture = nextOnTt;

			SoundManager.ClickBtn();
			return;
		}
		else if (guiE == guiStar)
		{
			guiStar.texture = picStarDown;
		}
		else if (guiE == guiCharts)
		{
			guiCharts.texture = picChartsDown;
		}
		else if (guiE == guiLottery)
		{
			guiLottery.texture = picLotteryDown;
		}
		else if (guiE == butyRank)
		{
			butyRank.texture = picChartsDown;
		}
		else if (guiE == guiCity)
		{
			guiCity.texture = picCityDown;
		}
		else if (guiE == guiSport)
		{
			guiSport.texture = picSportDown;
		}

		// The pressed picture follows the menu state: while the menu is expanded it shows the
		// pressed close icon, otherwise the pressed open icon. OnClickParkMenu in MouseUp sets the
		// matching unpressed one.
		if (guiE == guiMenuPark)
		{
			if (menuParkVisible)
			{
				guiMenuPark.texture = picMenuParkClosePressed;
			}
			else
			{
				guiMenuPark.texture = picMenuParkOpenPressed;
			}
		}

	}

	/// <summary>
	/// Restores only roomYard and park. MouseUp calls it when an open panel blocks the click, so
	/// other buttons pressed in MouseDown keep their pressed picture on those paths.
	/// </summary>
	private void ReSetRoomParkYardTexture()
	{
		switch (Global.i.loc)
		{
			case Locale.Room:
				roomYard.texture = yardTt;
				break;
			case Locale.Yard:
				roomYard.texture = roomTt;
				break;
			case Locale.Park:
			case Locale.BeautyPark:
			case Locale.TowerOutSide://这是刚好处于场景转换时会出现的情况，特殊处理下，会有些困扰，保留下来，做为一个提示
				roomYard.texture = homeTt;
				break;
		}
		park.texture = parkTt;
	}

	public override void MouseUp(GUIElement guiE, Vector3 posi)
	{
		if (CatShopUI.IsOpen)
		{
			ReSetRoomParkYardTexture();
			return;
		}

		// Each open panel checked here blocks every button, and the checks run in this order; a
		// null instance counts as closed.
		if (CPhbUI.i != null && CPhbUI.i.IsAct)
		{
			ReSetRoomParkYardTexture();
			return;
		}

		if (FamilyHomePageUI.i != null && FamilyHomePageUI.i.isAct)
		{
			ReSetRoomParkYardTexture();
			return;
		}

		if (StorageUI.i != null && StorageUI.i.isAct)
		{
			ReSetRoomParkYardTexture();
			return;
		}

		//当处在抽一抽界面时，不能跳转界面
		if (null != LotteryPanelCtrl.i)
		{
			ReSetRoomParkYardTexture();
			return;
		}

		if (guiE == buty)
		{
			buty.texture = butyTt;
			Park.Act(Locale.Buty);
			return;
		}
		else if (guiE == roomYard)
		{
			// Each location sets House.optType before starting its transition and, in the user's
			// own room, DogMgr.outOptType as well. A location not listed does nothing, but the
			// branch still returns.
			switch (Global.i.loc)
			{
				case Locale.Room:
					House.optType = 3;
					if (Global.i.IsMyRoom)
					{
						DogMgr.outOptType = 3;
					}
					roomYard.texture = yardTt;
					// The room-to-yard move passes House.i.ActCam as the callback together with
					// the yard camera; the task check with 36 runs right after the move starts.
					House.i.Room2Yard(new OkFunction(House.i.ActCam), House.i.yardCam);

					//任务完成结果检查(进庭院)
					TaskManager.OptFunc(36);
					break;

				case Locale.Yard:
					//庭院到房间
					House.optType = 2;
					if (Global.i.IsMyRoom)
					{
						DogMgr.outOptType = 2;
					}
					roomYard.texture = roomTt;

					House.i.Yard2Room(new OkFunction(House.i.ActCam), House.i.roomCam);
					// Leaving the yard for the room also ends plant mode if it is on.
					if (FarmManager.i.PlantMode)
					{
						FarmManager.i.ExitPlantMode();
					}
					break;

				case Locale.Park:
				case Locale.BeautyPark:
					roomYard.texture = homeTt;
					//用于窃取房间菜地检测
					House.optType = 2;
					//进入房间处理穿饰品
					if (Global.i.IsMyRoom)
					{
						DogMgr.outOptType = 2;
					}
					House.i.Enter();
					break;
				case Locale.AuctionStreet:
					House.optType = 4;
					Park.Act(Locale.Park);
					break;
				case Locale.Game:
					Game2Yard();
					break;
				//野外
				case Locale.TowerOutSide:
					roomYard.texture = roomTt;
					House.optType = 2;
					House.i.Battle2Room();
					break;
			}

			return;
		}
		else if (guiE == guiStairs)
		{
			guiStairs.texture = picStairs;

			// The floor checks use the owner of the house being viewed: the player's own data in
			// their own room, and the visited user's data otherwise.
			UserData userData = null;
			if (Global.i.IsMyRoom)
			{
				userData = DataFactory.MyUserData;
			}
			else
			{
				userData = DataFactory.OUserData;
			}

			// A one-floor house is rejected before the level test, so it gets alert 10276 whatever
			// its level.
			if (userData.OnlyOneFloor)
			{
				MsgConfirmUI.i.Alert("10276");
				return;
			}

			if (userData.level < SECONDFLOOR_LEVEL)
			{
				MsgConfirmUI.i.Alert("10274");
				return;
			}

			House.i.SwitchStairs();
			TaskManager.TaskExecute(37);
			return;
		}
		else if (guiE == park)
		{
			park.texture = parkTt;

			//城市活动判断
			if (Sport.iIsRun)
			{
				// While a city event runs, leaving asks for confirmation, and only the OK callback
				// calls Park.Act with Locale.Park; the dog checks below are skipped.
				MsgConfirmUI.i.Alert(true, new OkFunction(Park.Act), Locale.Park, null, null, "10077");//是否中断任务, 回邻居家中
			}
			//带狗状况判断
			else if (DogMgr.i.IsNoDog)
			{
				// Without a dog, the player's own house opens the baby panel with 14. When
				// visiting, the player is asked about bringing the guarded dog home only if the
				// visited user has cared dogs; otherwise nothing happens.
				if (Global.i.IsMyRoom)
				{
					BabyUI.OpenUI(14);
				}
				else
				{
					if (DogMgr.i.GetCareDogCnt(DataFactory.VisitUserId) > 0)
					{
						MsgConfirmUI.i.Alert(true, new OkFunction(DogBack), DataFactory.VisitUserId, new CancelFunction(BackCancel), null, "10226");//是否把守护的小狗带回家
					}
				}
			}
			else
			{
				//狗切换
				DogMgr.i.CalcLeadDogCount();
				// In the own room with no dog on the current floor, the first dog on this floor
				// becomes the active and selected dog in all three DogMgr names before leaving. An
				// empty name stops the move.
				if ((Locale.Room == Global.i.loc && Global.i.IsMyRoom) && !DogMgr.i.HasCurFloorDog)
				{
					//获取当前楼层第一只狗
					string dogName = DogMgr.i.GetDogNowFloorFirst();
					DogMgr.myNowActName = dogName;
					DogMgr.mySltName = DogMgr.myNowActName;
					DogMgr.nowSltName = DogMgr.myNowActName;

					if (CommonUtils.IsEmpty(DogMgr.myNowActName))
					{
						//10275	提示信息 该层已无宠物，请切换楼层
						MsgConfirmUI.i.Alert("10275");
					}
					else
					{
						// The beauty-park flag is cleared as it is used, so it redirects only one
						// departure and the next one goes to the park.
						if (BeautyPark.isVisitFromBeautyPark)
						{
							BeautyPark.isVisitFromBeautyPark = false;
							House.optType = 7;
							BeautyPark.Act(Locale.BeautyPark);
						}
						else
						{
							House.optType = 4;
							Park.Act(Locale.Park);
						}
						FarmManager.i.LevelHouse();
					}
				}
				else
				{
					if (BeautyPark.isVisitFromBeautyPark)
					{
						BeautyPark.isVisitFromBeautyPark = false;
						House.optType = 7;
						BeautyPark.Act(Locale.BeautyPark);
					}
					else
					{
						House.optType = 4;
						Park.Act(Locale.Park);
					}
					FarmManager.i.LevelHouse();
				}
			}

			//离开室内种地
			if (FarmManager.i.PlantMode)
			{
				FarmManager.i.ExitPlantMode();
			}

			return;
		}
		else if (guiE == opt)
		{
			opt.texture = optTt;

			OptUI.ToggleUI("OptUI");
			return;
		}
		else if (guiE == bangding)
		{
			bangding.texture = bangdingTt;

			// Only a session without a uId can start binding. The OK callback, BindLogout, sets
			// LoginUi.isBind and then logs out through Native.
			if (string.IsNullOrEmpty(LoadMgr.i.uId))
			{
				MsgConfirmUI.i.Alert(false, new OkFunction(BindLogout), null, "10287");//游戏内登录不处理此操作
			}

			return;
		}
		else if (guiE == m_taskGUI || guiE == m_taskNumGUI)
		{
			m_taskGUI.texture = m_taskSign;
			m_taskNumGUI.texture = m_taskNum;

			TaskUI.OpenUI();
			return;
		}
		else if (guiE == prev)
		{
			prev.texture = prevTt;

			// Both arrows compute the same target from the dog transform through Tool.CompX, so
			// the arrow pressed does not change where the camera moves.
			float val = Tool.CompX(DogMgr.i.iDog);

			Global.i.actBaseCam.MoveX2(val);

			return;
		}
		else if (guiE == next)
		{
			next.texture = nextTt;

			float val = Tool.CompX(DogMgr.i.iDog);

			Global.i.actBaseCam.MoveX2(val);

			return;
		}
		else if (guiE == guiMenuPark)
		{
			OnClickParkMenu();
		}
		else if (guiE == guiStar)//幸运星
		{
			guiStar.texture = picStar;
			MsgConfirmUI.i.Alert(true, new OkFunction(StarFunc), null, "10156");
		}
		else if (guiE == guiCharts)//热度排行榜
		{
			guiCharts.texture = picCharts;

			// Shows the menu entries through the coroutine without changing menuParkVisible or the
			// toggle picture. The ranking panel opens with today's weekday as an int, which in
			// .NET runs from 0 for Sunday to 6 for Saturday.
			Global.i.StartCoroutine(ClickMenuPark(true));//当点击的时候切换菜单的开启和关闭状态
			CPhbDataMgr.i.OpenPhbUI((int)BaseData.nowServerDateTime.DayOfWeek);
		}
		else if (guiE == guiLottery)//梦想号码
		{
			guiLottery.texture = picLottery;

			NActivity.OpenUI();
		}
		else if (guiE == butyRank)//美女排行榜
		{
			butyRank.texture = picCharts;

			// Only the beauty salon and the beauty park open a beauty ranking; elsewhere the click
			// only restores the picture.
			if (Global.i.loc == Locale.Buty)
			{
				CPhbDataMgr.i.OpenBeautyPHBUI();
			}
			else if (Global.i.loc == Locale.BeautyPark)
			{
				CPhbUI.OpenBeautyParkPHB(0);
			}
		}
		else if (guiE == guiCity)//公告
		{
			guiCity.texture = picCity;

			//直接解析后，再打开城市公告界面
			NewsUI.ReqNoticeMsg(6);
			NewsUI.OpenUI(6);
			Global.i.StartCoroutine(ClickMenuPark(true));//当点击的时候切换菜单的开启和关闭状态

		}
		else if (guiE == guiSport)//活动
		{
			guiSport.texture = picSport;

			GameData gameData = DataFactory.GetData<GameData>(DogMgr.myNowActName);
			// The active dog's babyTime must exceed 4320: a value of exactly 4320 raises alert
			// 10149, while 4321 starts the activity.
			if (gameData.babyTime <= 4320)
			{
				MsgConfirmUI.i.Alert("10149");
				return;
			}

			Sport.Act();
		}
		else if (guiE == guiExitFarm)
		{
			guiExitFarm.texture = yardTt;
			FarmManager.i.ExitPlantMode();
			FarmManager.i.canShowIcon = true;//退出种地状态重置可点击状态
		}
		else if (guiE == farmCreation)
		{
			farmCreation.texture = picFarmCreation;
			FarmCreationUI.OpenUI();
		}
		else if (guiE == guiAct1)//浇水
		{
			// The tool buttons act as a radio group: pressing the selected tool again clears it to
			// NONE, and pressing another selects it and releases the rest. Example: with Water
			// selected, pressing guiAct3 sets Insects, puts picAct1 back up and keeps guiAct3
			// pressed.
			if (FarmManager.i.FarmOptionState == FarmOption.Water)
			{
				FarmManager.i.FarmOptionState = FarmOption.NONE;
				guiAct1.texture = picAct1;
			}
			else
			{
				FarmManager.i.FarmOptionState = FarmOption.Water;
				guiAct1.texture = picAct1Down;
				guiAct3.texture = picAct3;
				guiAct4.texture = picAct4;
				guiAct5.texture = picAct5;
				guiAct6.texture = picAct6;
			}
			return;
		}
		else if (guiE == guiAct3)//灭虫
		{
			if (FarmManager.i.FarmOptionState == FarmOption.Insects)
			{
				FarmManager.i.FarmOptionState = FarmOption.NONE;
				guiAct3.texture = picAct3;
			}
			else
			{
				FarmManager.i.FarmOptionState = FarmOption.Insects;
				guiAct1.texture = picAct1;
				guiAct3.texture = picAct3Down;
				guiAct4.texture = picAct4;
				guiAct5.texture = picAct5;
				guiAct6.texture = picAct6;
			}
			return;
		}
		else if (guiE == guiAct4)//收获
		{
			if (FarmManager.i.FarmOptionState == FarmOption.Harvest)
			{
				FarmManager.i.FarmOptionState = FarmOption.NONE;
				guiAct4.texture = picAct4;
			}
			else
			{
				FarmManager.i.FarmOptionState = FarmOption.Harvest;
				guiAct1.texture = picAct1;
				guiAct3.texture = picAct3;
				guiAct4.texture = picAct4Down;
				guiAct5.texture = picAct5;
				guiAct6.texture = picAct6;
			}
			return;
		}
		else if (guiE == guiAct5)//铲除
		{
			if (FarmManager.i.FarmOptionState == FarmOption.RemoveFlower)
			{
				FarmManager.i.FarmOptionState = FarmOption.NONE;
				guiAct5.texture = picAct5;
			}
			else
			{
				FarmManager.i.FarmOptionState = FarmOption.RemoveFlower;
				guiAct1.texture = picAct1;
				guiAct3.texture = picAct3;
				guiAct4.texture = picAct4;
				guiAct5.texture = picAct5Down;
				guiAct6.texture = picAct6;
			}
			return;
		}
		else if (guiE == guiAct6)//种子
		{
			// The seed button never stays selected. It clears any tool, opens the shop with 3, 1,
			// 3 and hides the bar, and the open shop then blocks the other mouse handlers.
			FarmManager.i.FarmOptionState = FarmOption.NONE;
			guiAct1.texture = picAct1;
			guiAct3.texture = picAct3;
			guiAct4.texture = picAct4;
			guiAct5.texture = picAct5;
			guiAct6.texture = picAct6;

			CatShopUI.OpenUI(3, 1, 3);
			ShowBar(false);
			return;
		}
	}

	public void OnClickParkMenu()
	{
		//隐藏所有菜单按键，方便下次显示
		menuParkVisible = !menuParkVisible;
		// menuParkVisible is flipped first, so the picture shows what the next click will do:
		// close while expanded, open while collapsed.
		if (menuParkVisible)
		{
			guiMenuPark.texture = picMenuParkClose;
		}
		else
		{
			guiMenuPark.texture = picMenuParkOpen;
		}
		// The coroutine runs on Global.i, so its lifetime follows that component rather than this
		// one.
		Global.i.StartCoroutine(ClickMenuPark(menuParkVisible));
	}

	public IEnumerator ClickMenuPark(bool visible)
	{
		//菜单需要明确固定的顺序
		GUITexture[] showV = new GUITexture[]
		{
			guiLottery,buty,guiSport
		};

		GUITexture[] showH = new GUITexture[]
		{
			guiCharts,guiCity
		};

		// Both menu backgrounds switch at once, before the staggered entries.
		Tool.ActComp(visible, m_menuHGUI, m_menuVGUI);
		int nV_Length = showV.Length;
		int nH_Length = showH.Length;
		// The steps run to the length of the longer list. With three vertical and two horizontal
		// entries, opening shows guiCharts with guiLottery, then guiCity with buty, then guiSport
		// alone, 0.02 seconds apart.
		int nCount = nV_Length > nH_Length ? nV_Length : nH_Length;

		if (visible)
		{
			for (int i = 0; i < nCount; i++)
			{
				if (i >= nV_Length && i < nH_Length)
				{
					Tool.ActComp(visible, showH[i]);
				}
				else if (i < nV_Length && i >= nH_Length)
				{
					Tool.ActComp(visible, showV[i]);
				}
				else if (i < nV_Length && i < nH_Length)
				{
					Tool.ActComp(visible, showH[i]);
					Tool.ActComp(visible, showV[i]);
				}
				else
				{
					break;
				}
				yield return new WaitForSeconds(.02f);
			}
		}
		else
		{
			// Closing walks the same steps backwards, so guiSport goes first and guiCharts with
			// guiLottery go last.
			for (int i = nCount - 1; i >= 0; i--)
			{
				if (i >= nV_Length && i < nH_Length)
				{
					Tool.ActComp(visible, showH[i]);
				}
				else if (i < nV_Length && i >= nH_Length)
				{
					Tool.ActComp(visible, showV[i]);
				}
				else if (i < nV_Length && i < nH_Length)
				{
					Tool.ActComp(visible, showH[i]);
					Tool.ActComp(visible, showV[i]);
				}
				else
				{
					break;
				}
				yield return new WaitForSeconds(.02f);
			}
		}
	}




	public void Game2Yard()
	{
		// Leaving a mini game works only while it has not started; a running game, or any other
		// game type, leaves the click without effect. DarkUi is activated before the cleanup and
		// turned off again at the end of OnYard.
		switch (Global.i.m_gameType)
		{
			case GameType.ENUM_CatchFresbee:
				if (!FresbeeMgr.i.IsGameStart())
				{
					DarkUi.i.isAct = true;
					FresbeeMgr.i.GC();
					roomYard.texture = yardTt;
					House.i.Game2Yard();
					OnYard();
				}
				break;
			case GameType.ENUM_BigStomach:
				if (!BigStomachDog.i.IsGameStart())
				{
					DarkUi.i.isAct = true;
					BigStomachDog.i.GC();
					roomYard.texture = yardTt;
					House.i.Game2Yard();
					OnYard();
				}
				break;
		}
	}

	//call back
	//把守护的狗带回家
	void DogBack(object param)
	{
		// param is whatever the confirm dialog passes back, here DataFactory.VisitUserId; a value
		// that is not a string becomes null in the request.
		string dName = param as string;
		object[] oArray = new object[] { "c_all", dName, null };
		ParkMgr.i.ReqCareDog(oArray);
	}

	void BackCancel(object param)
	{
		// Declining to bring the dog home enters the house the same way the park branch of the
		// roomYard button does.
		House.optType = 2;
		if (Global.i.IsMyRoom)
		{
			DogMgr.outOptType = 2;
		}
		House.i.Enter();
	}

	//每日幸运星
	void StarFunc(object param)
	{
		//发送请求每日幸运星数据
		GameUtils.SendMsg("up", "3");

		// A second confirmation follows the request. The native call runs right after this dialog
		// is shown, not from its callback.
		MsgConfirmUI.i.Alert(true, new OkFunction(StarOk), null, "10160");
		//这个方法为了屏蔽其他玩法，只执行该玩法的打开游戏网址。
		Native.i.CallNative("openMarket");
	}

	void StarOk(object param)
	{
		// Storing star 3 makes visibleStar false, since it needs star 2, so later refreshes keep
		// the star hidden.
		Tool.ActComp(false, guiStar);
		DataFactory.MyUserData.star = 3;
		GameUtils.SendMsg("up", "3");
	}

	//界面刷新
	public void OnRoom()
	{
		// Room layout: the stairs and the task items are shown, and park moves to y 295, against
		// 285 in the yard. roomYard shows the yard picture and the yard tooltip, and the whole
		// farm bar is hidden.
		Tool.ActComp(true,
					 roomYard,
					 m_taskGUI,
					 m_taskNumGUI,
					 m_txtTaskNum,
					 park,
					 opt,
					 guiBgLove,
					 txtLove,
					 guiStairs
					 );
		Tool.ActComp(visibleStar, guiStar);
		Tool.ActComp(false,
					 guiIconLove,
					 prev,
					 next,
					 guiCharts,
					 guiLottery,
					 m_menuHGUI,
					 m_menuVGUI,
					 butyRank,
					 buty,
					 guiCity,
					 guiSport,
					 guiMenuPark);
		Tool.GuiEHV(park, 8, menuY - 65 + 10);
		roomYard.texture = yardTt;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_yard;
		Tool.ActComp(false,
					 guiActBg,
					 guiAct1,
					 guiAct3,
					 guiAct4,
					 guiAct5,
					 guiAct6,
					 guiExitFarm,
					 farmCreation);
	}

	public void OnEnterGame()
	{
		// During a mini game only roomYard stays, pictured and tooltipped for the yard; the task
		// items and bangding are left as they were.
		Tool.ActComp(true, roomYard);
		Tool.ActComp(false, park, opt, prev, next, guiStar, guiCharts, guiLottery, butyRank, buty, guiIconLove, txtLove, m_menuHGUI, m_menuVGUI, guiBgLove, guiStairs, guiCity, guiSport, guiMenuPark);
		roomYard.texture = yardTt;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_yard;
		Tool.ActComp(false,
					 guiActBg,
					 guiAct1,
					 guiAct3,
					 guiAct4,
					 guiAct5,
					 guiAct6,
					 guiExitFarm,
					 farmCreation);
	}

	//庭院刷新
	public void OnYard()
	{
		// roomYard gets the room picture and tooltip here. bangding and the task items are not
		// touched, and the final line turns off the DarkUi set by Game2Yard.
		Tool.ActComp(true, roomYard, park, opt, guiBgLove, txtLove);
		Tool.ActComp(visibleStar, guiStar);
		Tool.ActComp(false,
					 prev,
					 next,
					 guiCharts,
					 guiLottery,
					 butyRank,
					 buty,
					 guiIconLove,
					 guiStairs,
					 guiCity,
					 guiSport,
					 guiMenuPark,
					 m_menuHGUI,
					 m_menuVGUI
					 );
		Tool.GuiEHV(park, 8, menuY - 65);
		roomYard.texture = roomTt;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_room;
		Tool.ActComp(false, 
					guiActBg,
					guiAct1,
					guiAct3,
					guiAct4,
					guiAct5,
					guiAct6,
					guiExitFarm,
					farmCreation);
		DarkUi.i.isAct = false;
	}

	public void OnEnterPlant()
	{
		// RMenuUi is hidden while farming and brought back in OnExitPlant.
		Tool.ActComp(true, guiExitFarm, farmCreation);
		ShowBar(true);
		RMenuUi.i.Unact();
	}

	public void OnExitPlant()
	{
		// ResetBar runs before the bar is hidden, so the next plant session starts with no tool
		// selected.
		ResetBar();
		Tool.ActComp(false, guiExitFarm, farmCreation);
		ShowBar(false);
		RMenuUi.i.Revert();
	}

	//游乐园刷新
	public void OnPark()
	{
		menuParkVisible = false;
		// The first call shows a wide set, and the second hides the menu entries again. The net
		// result is roomYard, the love display, the task items and the collapsed menu toggle; the
		// entries appear only when the toggle opens them.
		Tool.ActComp(true, roomYard, guiCharts, guiLottery, buty, guiBgLove, txtLove, guiCity, m_menuHGUI, m_menuVGUI, guiSport, guiMenuPark, m_txtTaskNum, m_taskNumGUI, m_taskGUI);
		Tool.ActComp(false, guiCity, guiSport, guiCharts, buty, guiLottery, guiIconLove, m_menuHGUI, m_menuVGUI);
		guiMenuPark.texture = picMenuParkOpen;
		Tool.ActComp(false,
					guiActBg,
					guiAct1,
					guiAct3,
					guiAct4,
					guiAct5,
					guiAct6,
					guiExitFarm,
					farmCreation);
		Tool.GuiEHV(park, 8, menuY - 65);
		Tool.ActComp(visibleStar, guiStar);
		Tool.ActComp(false, park, opt, prev, next, butyRank, guiStairs, bangding);

		roomYard.texture = homeTt;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_home;
	}

	public void OnStreetAuction()
	{
		menuParkVisible = false;
		// Same pattern as OnPark, but the menu toggle is hidden too, so no menu entries can be
		// opened here. roomYard uses the park picture while its tooltip names home.
		Tool.ActComp(true, roomYard, guiCharts, guiLottery, buty, guiBgLove, txtLove, guiCity, m_menuHGUI, m_menuVGUI, m_txtTaskNum, m_taskNumGUI, m_taskGUI);
		Tool.ActComp(false, guiCity, guiSport, guiCharts, buty, guiLottery, guiIconLove, m_menuHGUI, m_menuVGUI, guiMenuPark, guiSport, bangding);
		Tool.ActComp(false,
					guiActBg,
					guiAct1,
					guiAct3,
					guiAct4,
					guiAct5,
					guiAct6,
					guiExitFarm,
					farmCreation);
		Tool.GuiEHV(park, 8, menuY - 65);
		Tool.ActComp(visibleStar, guiStar);
		Tool.ActComp(false, park, opt, prev, next, butyRank, guiStairs);

		roomYard.texture = parkTt;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_home;
	}

	//女神美容院刷新
	public void OnButy()
	{
		// roomYard is hidden here, so park is the way out, raised to y 354. butyRank is the only
		// ranking shown.
		Tool.ActComp(true, park, txtLove, guiBgLove, butyRank, m_txtTaskNum, m_taskNumGUI, m_taskGUI);
		Tool.ActComp(false,
					roomYard,
					opt,
					prev,
					next,
					guiStar,
					buty,
					guiIconLove,
					guiCharts,
					guiLottery,
					m_menuHGUI,
					m_menuVGUI,
					guiStairs,
					guiCity,
					guiSport,
					guiMenuPark,
					guiActBg,
					guiAct1,
					guiAct3,
					guiAct4,
					guiAct5,
					guiAct6,
					guiExitFarm,
					farmCreation);
		Tool.GuiEHV(park, 8, menuY + 4);
	}

	//运动刷新
	public void OnSport()
	{
		// Only park remains, placed at y 576; every other button, text and the farm bar are
		// hidden.
		Tool.ActComp(true, park);
		Tool.ActComp(false,
					roomYard,
					 opt,
					 prev,
					 next,
					 guiStar,
					 guiCharts,
					 guiLottery,
					 butyRank,
					 buty,
					 guiIconLove,
					 txtLove,
					 m_menuHGUI,
					 m_menuVGUI,
					 guiBgLove,
					 guiStairs,
					 guiCity,
					 guiSport,
					 guiMenuPark,
					 m_taskGUI,
					 m_taskNumGUI,
					 m_txtTaskNum,
					 guiActBg,
					 guiAct1,
					 guiAct3,
					 guiAct4,
					 guiAct5,
					 guiAct6,
					 guiExitFarm,
					 farmCreation);
		Tool.GuiEHV(park, 8, 576);
	}

	//战斗刷新
	public void OnBattle()
	{
		// The farm bar and bangding are not changed here. roomYard is pictured and tooltipped for
		// the room.
		Tool.ActComp(true, txtLove, guiBgLove, roomYard, park, m_taskGUI, m_taskNumGUI, m_txtTaskNum);
		Tool.ActComp(false, guiIconLove, prev, next, guiStar, guiCharts, guiLottery, opt, butyRank, buty, m_menuHGUI, m_menuVGUI, guiStairs, guiCity, guiSport, guiMenuPark);
		roomYard.texture = roomTt;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_room;
	}

	//PVP
	public void OnPvp()
	{
		// Hides every location button and the love and task displays; bangding and the farm bar
		// are left as they are.
		Tool.ActComp(false, 
			guiIconLove, txtLove, guiBgLove, opt, 
			roomYard, park, 
			m_taskGUI, m_taskNumGUI, m_txtTaskNum, 
			prev, next, guiStar, guiCharts, guiLottery, butyRank, 
			buty, 
			m_menuHGUI, m_menuVGUI, 
			guiStairs, guiCity, guiSport, guiMenuPark
			);
	}

	//出战选择界面
	public void OnChoose()
	{
	}

	//战斗中背包
	public void OnBattleBag()
	{
		// Same set as OnPvp: bangding and the farm bar keep their state.
		Tool.ActComp(false, 
			guiIconLove, txtLove, guiBgLove, opt, 
			roomYard, park, 
			m_taskGUI, m_taskNumGUI, m_txtTaskNum, 
			prev, next, guiStar, guiCharts, guiLottery, butyRank, 
			buty, 
			m_menuHGUI, m_menuVGUI, 
			guiStairs, guiCity, guiSport, guiMenuPark
			);
	}

	public void OnRMenu(bool isAct)
	{
		// Example: OnRMenu(true) moves next to x 762, and OnRMenu(false) moves it to 880; the y of
		// 402 set in Start is not changed.
		Tool.GuiEH(next, isAct ? 762 : 880);
	}

	private bool visibleStar
	{
		get
		{
			// The star shows only while the user's star value is 2 and SwithPlat.IsComment()
			// returns true. StarOk sets the value to 3.
			return DataFactory.MyUserData.star == 2 && SwithPlat.IsComment();
		}
	}

	//恢复场景key的显示
	public void RevertLocaleBtn()
	{
		// Undoes UnactLocaleBtn for the current location. In the parks it shows the menu entries
		// and the toggle directly, without guiLottery and regardless of menuParkVisible. Locations
		// not listed stay hidden.
		switch (Global.i.loc)
		{
			case Locale.Room:
				{
					Tool.ActComp(true, roomYard, park, guiBgLove, txtLove, guiStairs);
					Tool.ActComp(false, guiIconLove);
					Tool.ActComp(visibleStar, guiStar);
					break;
				}
			case Locale.Yard:
				{
					Tool.ActComp(true, roomYard, park, guiBgLove, txtLove);
					Tool.ActComp(false, guiIconLove);
					Tool.ActComp(visibleStar, guiStar);
					break;
				}
			case Locale.Park:
			case Locale.BeautyPark:
				{
					Tool.ActComp(true, roomYard, guiCharts, buty, guiBgLove, txtLove, guiCity, m_menuHGUI, m_menuVGUI, guiSport, guiMenuPark);
					Tool.ActComp(false, guiIconLove);
					Tool.ActComp(visibleStar, guiStar);
					break;
				}
			case Locale.Buty:
				{
					Tool.ActComp(true, park, butyRank);
					break;
				}
			case Locale.Sport:
				{
					Tool.ActComp(true, park);
					break;
				}
			case Locale.TowerOutSide:
				{
					//跳过楼梯处理
					Tool.ActComp(false, guiStairs);
					break;
				}
		}
	}

	//购物时，取消场景的按键显示
	public void UnactLocaleBtn()
	{
		// Hides every location button, the menu and the love display. The task items, opt, prev,
		// next and the farm bar are not touched.
		Tool.ActComp(false, roomYard, park, guiCharts, guiLottery, butyRank, buty, guiStar, guiBgLove, guiIconLove, m_menuHGUI, m_menuVGUI, txtLove, guiStairs, guiCity, guiSport, guiMenuPark);
	}

	//狗导航
	private void DirectDog()
	{
		// Example: Update calls this every frame in the room or yard, so the check happens on
		// every 60th frame. A dog at viewport x -0.2 shows prev and hides next; a dog at 0.5 hides
		// both.
		camCheckCnt++;

		if (camCheckCnt < 60)
		{
			return;
		}

		camCheckCnt = 0;

		// With no dog, the arrows keep their current state.
		if (DogMgr.i.iDog != null)
		{
			Vector3 vt = Global.i.actCamera.GetComponent<Camera>().WorldToViewportPoint(DogMgr.i.iDog.position);
			Tool.ActComp(vt.x < 0, prev);
			Tool.ActComp(vt.x > 1, next);
		}

	}

	public void RefreshTaskNum()
	{
		// Needs m_txtTaskNum from Start; a call made before Start has run would find it null.
		m_txtTaskNum.text = TaskManager.GetTaskCount().ToString();
	}


	private void BindLogout(object param)
	{
		LoginUi.isBind = true;
		Native.i.Logout(true);
	}

	public void UpdateUpStairsTip(string tip)
	{
		// Null or empty text leaves the current tooltip unchanged.
		if (tip == null || tip.Length <= 0)
		{
			return;
		}
		// This local shadows the ryRecvr field, so updating the stairs tooltip does not retarget
		// the roomYard tooltip writes. The receiver added in Start is reused if it is present.
		MsgRecvr ryRecvr = guiStairs.gameObject.GetComponent<MsgRecvr>();
		if (ryRecvr == null)
		{
			ryRecvr = guiStairs.gameObject.AddComponent<MsgRecvr>();
		}
		ryRecvr.tipDir = Dir.R;
		ryRecvr.tipTxt = tip;
	}
}
