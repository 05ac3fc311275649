/*
 * Runs the house scene as a singleton component with a two-floor room and a yard. Floor changes
 * swap the shared references (room, roomCam, wall, door, doorGift, curtain, floor) between the
 * first- and second-floor sets, then rebuild movement bounds and textures. Moving from room to
 * yard, and the reverse, animates the door in coroutines while isCaming blocks a second
 * transition. The static optType records the last transition and later decides which dogs are
 * collected on leaving. Awake must set i before other code uses House.i, and Start creates the
 * drag maps before any mouse handler reads them.
 */
using System;
using UnityEngine;
using System.Collections;
using Random = System.Random;

public class House:MouseGo
{
	/// <summary>
	/// Local z given to view on the second floor; the ground floor and the yard set view's z to 0
	/// directly.
	/// </summary>
	public const int VIEW_DISTANCE_UP = 800;
	public const int VIEW_DISTANCE_DOWN = 0;
	/// <summary>
	/// Local y of the message box on the ground floor; EnterUpStairs adds 180, the same step as
	/// FLOOR_Y_2.
	/// </summary>
	public const int MSG_BOX_Y = 90;
	public const int FLOOR_1 = 1;
	public const int FLOOR_2 = 2;
	
	public const int FLOOR_Y_1 = 0; //一楼狗的Y坐标
	public const int FLOOR_Y_2 = 180; //二楼狗的Y坐标
	/// <summary>
	/// Written by EnterDownStairs, EnterUpStairs and a door drag. Read by Enter, Battle2Room,
	/// LeaveRoom and LeaveYard to choose which dogs to collect. Being static, it outlives this
	/// instance.
	/// </summary>
	public static int optType = OPT_NONE;
	public const int OPT_NONE = 0; 
	public const int OPT_UP_STAIR = 1;
	public const int OPT_DOWN_STAIR = 2;
	public const int OPT_ENTER_YARD = 3;
	public const int OPT_ENTER_PARK = 4;
	public const int OPT_ENTER_BTY = 5;//走路回家
	public const int OPT_ENTER_PVP = 6; //走路回PVP
	public const int OPT_ENTER_BEAUTY_PARK = 7;//对战进美容店
	/// <summary>
	/// Holds FLOOR_1 or FLOOR_2 and indexes picDors as m_nCurFloor - 1, so picDors needs an entry
	/// for each floor.
	/// </summary>
	public int m_nCurFloor;
	public Transform m_downStairs;
	public Transform m_upStairs;
	public Transform room;
	public Transform m_firstCamera;
	public Transform m_secondCamera;
	public Transform roomCam;
	public Transform m_firstWall;
	public Transform m_secondWall;
	public Transform wall;

	public Transform m_firstDoor;
	public Transform m_secondDoor;
	public Transform door;

	public Transform m_firstDoorGift;
	public Transform m_secondDoorGift;
	public Transform doorGift;

	public Transform m_firstMenlian;
	public Transform m_secondMenlian;
	public Transform menlian;

	public Transform msgBox;

	public Transform m_firstCurtain;
	public Transform m_secondCurtain;
	public Transform curtain;

	public Transform m_firstFloor;
	public Transform m_secondFloor;

	public Transform floor;

	public Material paintMat;
	public Material expireMat;
	public Transform paintTier;
	public Transform yard;
	public Transform yardCam;

	public Transform ground;
	public Transform fence;
	public Transform plant;

	public Transform view;

	public Transform house1;
	public Transform house2;
	public Transform tree_a01;
	public Transform tree_a02;
	public Transform tree_a03;
	public Transform tree_b01;
	public Transform tree_c01;
	public Transform tree_c04;
	public Transform tree_d01;
	public Transform cloud_a01;
	public Transform cloud_a02;
	public Transform cloud_b01;
	public Transform cloud_c01;
	public Transform cloud_d01;
	public Transform[] cloudss;
	public Transform sky;

	public Texture2D groundTt;
	public Texture2D groundTtN;
	public Texture2D fenceTt;
	public Texture2D fenceTtN;
	public Texture2D plantTt;
	public Texture2D plantTtN;
	public Texture2D house1Tt;
	public Texture2D house1TtN;
	public Texture2D house2Tt;
	public Texture2D house2TtN;
	public Texture2D tree_a01Tt;
	public Texture2D tree_a01TtN;
	public Texture2D tree_a02Tt;
	public Texture2D tree_a02TtN;
	public Texture2D tree_a03Tt;
	public Texture2D tree_a03TtN;
	public Texture2D tree_b01Tt;
	public Texture2D tree_b01TtN;
	public Texture2D tree_c01Tt;
	public Texture2D tree_c01TtN;
	public Texture2D tree_c04Tt;
	public Texture2D tree_c04TtN;
	public Texture2D tree_d01Tt;
	public Texture2D tree_d01TtN;
	public Texture2D cloud_a01Tt;
	public Texture2D cloud_a01TtN;
	public Texture2D cloud_a02Tt;
	public Texture2D cloud_a02TtN;
	public Texture2D cloud_b01Tt;
	public Texture2D cloud_b01TtN;
	public Texture2D cloud_c01Tt;
	public Texture2D cloud_c01TtN;
	public Texture2D cloud_d01Tt;
	public Texture2D cloud_d01TtN;
	public Texture2D skyTt;
	public Texture2D skyTtN;

	public Texture2D giftTt;
	public Texture2D giftOnTt;
	public Texture2D msgTt;
	public Texture2D msgOnTt;
	public Texture2D msgTt_new;
	
	public Texture2D[] picDors;

	/// <summary>
	/// Each scope is {minX, maxX, minZ, maxZ}. actScope points at roomScope or yardScope, and is
	/// null between a Leave* call and the next Enter*.
	/// </summary>
	public int[] roomScope;
	public int[] yardScope;
	public int[] actScope;

	/// <summary>
	/// Velocity passed by ref to SmoothDampAngle; each door animation resets it to 0 when it
	/// finishes, so the next one starts from rest.
	/// </summary>
	public float doorSpeed;
	/// <summary>
	/// True while Room2Yard or Yard2Room is in progress; both return early while it is set.
	/// </summary>
	public bool isCaming;

	public static House i;
	public Vector3 dogDressRoomPos;
	public Vector3 dogDressYardPos;
	
	public Vector3 dogRoomPosi;
	public Vector3 dogYardPosi;

	public int[] cloudSpeeds;
	/// <summary>
	/// Last pointer position per pressed transform: MouseDown adds an entry, MouseMove updates it,
	/// MouseUp deletes it.
	/// </summary>
	public KvList<Transform, Vector3> scrnDragPosis;
	public KvList<Transform, Vector3> doorDragPosis;

	/// <summary>
	/// One-shot callback that EnterRoom runs with bridgeParam and then clears. While it is set on
	/// entry, EnterRoom leaves DarkUi active.
	/// </summary>
	public OkFunction BridgeCall;
	public object bridgeParam;

	public bool doorGiftAct {
		get { return Tool.CompAct(doorGift); }
		set { Tool.ActComp(value, doorGift); }
	}

	/// <summary>
	/// This is the shared material, so a texture change shows on every renderer that uses it.
	/// </summary>
	public Material doorGiftMat {
		get { return doorGift.GetComponent<Renderer>().sharedMaterial; }
	}

	public void Awake()
	{
		// Reparents under Global's transform and publishes the singleton before any Start runs.
		this.transform.parent = Global.i.transform;
		i = this;
	}

	public void Start()
	{
		// Raises the render queue of the wall's second material by one so it draws after materials
		// left at the original queue. wall here is the inspector value, since EnterDownStairs has
		// not run yet.
		var backTop = wall.GetComponent<Renderer>().sharedMaterials[1];
		backTop.renderQueue += 1;
		// UpdCloud indexes cloudSpeeds in parallel with cloudss, so both must have the same
		// length.
		cloudSpeeds = new int[cloudss.Length];
		scrnDragPosis = new KvList<Transform, Vector3>();
		doorDragPosis = new KvList<Transform, Vector3>();
		Checker.i.HouseOk();
		// Runs after the drag maps exist so a later press cannot hit a null map. It also assigns
		// the ground-floor references and bounds.
		EnterDownStairs();

		// Loads the RobotUI scene additively when energy, remaining time and a care type are all
		// present, and no CareRobotMgr.i exists yet.
		if (DataFactory.MyUserData.prop.m_nCareMachineEnergy > 0 &&
		    DataFactory.MyUserData.prop.m_fLeftTime > 0 &&
		    DataFactory.MyUserData.prop.m_strCareType != string.Empty &&
		    CareRobotMgr.i == null) {
			Application.LoadLevelAdditive("RobotUI");
		}
		if (BaseData.isSnowing) {
			CreatYardSnow();
		}
	}

	void InitPosi()
	{
		// Insets the floor's half extents by 28 on x and 18 on z, truncated to int. For example,
		// extents x 500.7 gives 472, so x spans -472..472, while z spans -houseFlagZ..0. floor and
		// door must already point at the active floor.
		Vector3 houseV=floor.GetComponent<Renderer>().bounds.extents;
		int houseFlagX = (int)houseV.x - 28;
		int houseFlagZ = (int)houseV.z - 18;
		roomScope=new int[]{-houseFlagX,houseFlagX,-houseFlagZ,0};

	    //房间
	    dogRoomPosi = door.position + new Vector3(-40, 0, 60);
	    //院子
	    dogYardPosi = yard.position + new Vector3(0, 0, 50);
        //换装室
        dogDressRoomPos = door.position + new Vector3(0, 0, 60);
	    dogDressYardPos = yard.position + new Vector3(100, 0, -100);


		Vector3 yardV=ground.GetComponent<Renderer>().bounds.extents;
		int yardFlagX=(int)yardV.x-68;
		int yardFlagZ=(int)yardV.z-28;

		// x is symmetric with a 68 inset. z runs from ground's z minus (extent z - 28) up to
		// yard's z plus 70. For example, ground z 0 with extent z 300 gives a minimum of -272.
		yardScope=new int[]{-yardFlagX,yardFlagX,(int)Tool.CompZ(ground)-yardFlagZ,(int)Tool.CompZ(yard)+70 };
	}

	public void Update()
	{
		// Clouds drift only while the locale is Yard.
		if (Global.i.loc == Locale.Yard)
		{
			UpdCloud();
		}
	}

	void RdmCloudSpeed()
	{
		for (int i = 0; i < cloudSpeeds.Length; i++)
		{
			// Each cloud gets a speed from Tool.Rdm(2, 20); these are rerolled on every EnterYard.
			cloudSpeeds[i] = Tool.Rdm(2, 20);
		}
	}

	void UpdCloud()
	{
		for (int i = 0; i < cloudss.Length; i++)
		{
			Transform cl = cloudss[i];
			// Moves the cloud left by speed times frame time. Once the returned x drops below
			// -1800, the cloud is placed at 1800, so it wraps across a 3600-unit band.
			float posx = Tool.CompDeltaX(cl, -cloudSpeeds[i] * Time.deltaTime);
			if (posx < -1800)
			{
				Tool.CompX(cl, 1800f);
			}
		}
	}

	/// <summary>
	/// When param is the current roomCam, the whole ground floor is rebuilt through
	/// EnterDownStairs, which also resets optType. Otherwise param simply becomes the active
	/// camera.
	/// </summary>
	public void ActCam(object param)
	{
		Transform cam = param as Transform ;
		if (i.roomCam == param)
		{
			EnterDownStairs();
		}
		else
		{
			Global.i.actCamera = param as Transform;
		}
	}

	/// <summary>
	/// Ignored when already in the yard or mid-transition. From the ground floor the door opens
	/// first and Callback runs afterwards. From the second floor Callback runs at once with no door
	/// animation. Both paths end on FLOOR_1.
	/// </summary>
	public void Room2Yard(OkFunction Callback, object param)
	{
		if (Global.i.loc == Locale.Yard  || isCaming) return;
		isCaming = true;
		if (m_nCurFloor != FLOOR_2)
		{
			m_nCurFloor = FLOOR_1;
			StartCoroutine(OpenDoor(Callback, param));
		}
		else
		{
            m_nCurFloor = FLOOR_1;
            Callback(param);
			isCaming = false;
		}
	}
    /// <summary>
    /// 换装一出用
    /// </summary>
    public void Game2Yard()
	{
        // Switches camera, locale and floor directly, without the door animation or the work done
        // in EnterYard.
        Global.i.actCamera = yardCam;
        Global.i.loc = Locale.Yard;
        m_nCurFloor = FLOOR_1;
    }

	/// <summary>
	/// Steps one frame at a time, easing the door's Y angle toward 60 over about 0.16s. It stops
	/// once within 1 degree (for example 59.2 stops), then runs Callback and clears isCaming.
	/// </summary>
	IEnumerator OpenDoor(OkFunction Callback,object param)
	{
		
		SoundManager.Instance.PlaySound("open_door", false);
		
		while(true)
		{
			yield return 0;
			float euler = Tool.CompEY(door);
			if (60f - euler < 1)
			{
				doorSpeed = 0;
				break;
			}
			float lerp = Mathf.SmoothDampAngle(euler, 60f, ref doorSpeed, 0.16f);
			Tool.CompEY(door, lerp);
		}
        if (Callback != null)
        {
            Callback(param);
        }
        isCaming = false;
	}

	public void Yard2Room(OkFunction Callback,object param)
	{
		// isReal is true only when Callback is a delegate to this instance's ActCam. By operator
		// precedence the guard reads (isReal && in Room) || isCaming, so other callbacks still run
		// while in the room.
		bool isReal = Callback==ActCam;
		if (isReal && Global.i.loc == Locale.Room || isCaming) return;
		isCaming = true;
		// For the ActCam case the camera switches before the door closes; for other callbacks
		// CloseDoor runs them after it shuts.
		if (isReal && Callback!=null)
			Callback(param);
		StartCoroutine(CloseDoor(isReal, Callback, param));
	}

	IEnumerator CloseDoor(bool isReal, OkFunction Callback, object param)
	{
		// For ActCam the door is first snapped open to 60 so the close animation is visible.
		if(isReal)
			Tool.CompEY(door,60f);
		// Waits half a second, then eases the angle toward 0 over about 0.18s and stops below 1
		// degree.
		yield return new WaitForSeconds(0.5f);
		while(true)
		{
			yield return 0;
			float euler = Tool.CompEY(door);
			if (euler < 1)
			{
				doorSpeed = 0;
				break;
			}
			float lerp = Mathf.SmoothDampAngle(euler, 0, ref doorSpeed,0.18f);
			Tool.CompEY(door, lerp);
		}
		if (!isReal && Callback!=null)
			Callback(param);
		isCaming = false;
	}

	public Vector3 RdmPosi()
	{
		// Picks an x within 200 of the active camera's x, clamped to the scope, and a random z
		// within the scope. For example, camera x 450 plus 100 gives 550, which clamps to 472 with
		// scope -472..472. actScope must not be null.
		int dist = (int)Tool.CompX(Global.i.actCamera);
		dist += Tool.Rdm(-200, 200);
		dist = Mathf.Clamp(dist, actScope[0], actScope[1]);
		int ry = Tool.Rdm(actScope[2],actScope[3]);
		return new Vector3(dist,0,ry);
	}

	public Vector3 RdmPosiNoScope()
	{
		// Unlike RdmPosi, ignores the camera and draws both axes over the whole active scope.
		int x = Tool.Rdm(actScope[0], actScope[1]);
		int z = Tool.Rdm(actScope[2], actScope[3]);
		Vector3 posi = new Vector3(x,0,z);
		return posi;
	}

	public float ValidScopeX(float tar, int delta)
	{
		// Widens the x scope by delta on both sides. In plant mode the left edge moves in by 250
		// and the right by 650. With scope -472..472 and delta 100 the normal range is -572..572,
		// while plant mode gives -322..-78.
		if (FarmManager.i.PlantMode)
			return Mathf.Clamp(tar, actScope[0] - delta + 250, actScope[1] + delta -650);
		return Mathf.Clamp(tar, actScope[0] - delta, actScope[1] + delta);
	}

	public override void MouseDown(Transform tf, Vector3 posi)
	{
		// Door presses are ignored during the guide and on the second floor. There, MouseUp sends
		// the player downstairs instead.
		if (tf == door)
		{
			if (TaskManager.IsOnGuide)
				return;
			if (m_nCurFloor == FLOOR_2)
				return;
            doorDragPosis.Add(tf, posi);
			SoundManager.ClickBtn();
		}
		else if (tf.gameObject.layer == Constants.LAYER_DRAG || tf.gameObject.layer == Constants.LAYER_FLOOR || tf.gameObject.layer == Constants.LAYER_GROUND || tf.gameObject.layer == Constants.LAYER_BLOCK)
		{
			// Drag layers are blocked only while the guide is on task "10012".
			if (TaskManager.IsOnGuide) {
			    //必须点那个Button
			    if (TaskManager.IsCurrentTask("10012")) {
			        return;
			    }
			}
			scrnDragPosis.Add(tf, posi);
		}
		else if (tf == doorGift)
		{
			// Shows the pressed gift texture; MouseUp restores giftTt.
			doorGiftMat.mainTexture = giftOnTt;
			SoundManager.ClickBtn();
		}
		else if (tf == msgBox)
		{
		    msgBox.GetComponent<Renderer>().sharedMaterial.mainTexture = msgOnTt;
			ItemManager.ShakeItem(msgBox);
			SoundManager.ClickBtn();
		}
	}

	/// <summary>
	/// Movement handling assumes MouseDown stored an entry for tf; both share the same early
	/// returns.
	/// </summary>
	public override void MouseMove(Transform tf, Vector3 posi)
	{
		if (tf == door)
		{
			if (TaskManager.IsOnGuide)
				return;
			if (m_nCurFloor == FLOOR_2)
				return;

			// A leftward move of more than Tool.PxH(18) since the last recorded position starts
			// the walk to the yard. Room2Yard's isCaming guard stops repeated starts while the
			// drag continues.
			if (doorDragPosis[tf].x - posi.x > Tool.PxH(18))
			{
				optType = OPT_ENTER_YARD;
				if (Global.i.IsMyRoom) {
					DogMgr.outOptType = OPT_ENTER_YARD;
				}
				Room2Yard(new OkFunction(ActCam), yardCam);
			}
			doorDragPosis[tf] = posi;
		}
		else if (tf.gameObject.layer == Constants.LAYER_DRAG || tf.gameObject.layer == Constants.LAYER_FLOOR || tf.gameObject.layer == Constants.LAYER_GROUND || tf.gameObject.layer == Constants.LAYER_BLOCK)
		{
			if (TaskManager.IsOnGuide) {
			    //必须点那个Button
			    if (TaskManager.IsCurrentTask("10012")) {
			        return;
			    }
			}
			Vector3 delta = posi - scrnDragPosis[tf];
			// Pixel deltas are converted to world units, divided by 3 and y is inverted. For
			// example, a horizontal delta that converts to 30 units moves the camera 10 on x.
			float dx = Tool.UnPxH(delta.x) / 3f;
			float dy = Tool.UnPxV(delta.y) / -3f;
			Global.i.actBaseCam.MoveX(dx);
			Global.i.actBaseCam.MoveY(dy);
			scrnDragPosis[tf] = posi;
		}
	}

	public override void MouseUp(Transform tf, Vector3 posi)
	{
		if (tf == door)
		{
			if (TaskManager.IsOnGuide)
				return;
			if (m_nCurFloor == FLOOR_2)
			{
				SwitchStairs();
				return;
			}
			// Applies any final movement not yet seen by MouseMove before the entry is removed.
			if (posi != doorDragPosis[tf])
				MouseMove(tf, posi);
			doorDragPosis.Del(tf);
		}
		else if (tf.gameObject.layer == Constants.LAYER_DRAG || tf.gameObject.layer == Constants.LAYER_FLOOR || tf.gameObject.layer == Constants.LAYER_GROUND || tf.gameObject.layer == Constants.LAYER_BLOCK)
		{
			if (TaskManager.IsOnGuide) {
			    //必须点那个Button
			    if (TaskManager.IsCurrentTask("10012")) {
			        return;
			    }
			}
			if (posi != scrnDragPosis[tf])
				MouseMove(tf, posi);
			scrnDragPosis.Del(tf);
			// Releasing a drag returns the camera via RevertX and RevertY.
			Global.i.actBaseCam.RevertX();
			Global.i.actBaseCam.RevertY();
		}
		else if (tf == doorGift)
		{
			doorGiftMat.mainTexture=giftTt;
			GiftManager.i.OpenDoor();
		}
		else if (tf == msgBox)
		{
		    msgBox.GetComponent<Renderer>().sharedMaterial.mainTexture = msgTt;
			// In someone else's home the message UI opens only when
			// IsCanLeaveMsgAndGiftInOtherHome allows it; otherwise alert "10367" is shown. In your
			// own home it always opens. Both openings clear HasNewEmailData.
			if (!Global.i.IsMyRoom && IsCanLeaveMsgAndGiftInOtherHome()) {
				EmailMng.i.HasNewEmailData = false;
				NewsUI.OpenUI(EmailType.leaveMsg);
				return;
			}
			if (!Global.i.IsMyRoom && !IsCanLeaveMsgAndGiftInOtherHome()) {
				MsgConfirmUI.i.Alert("10367");
				return;
			}
			EmailMng.i.HasNewEmailData = false;
			NewsUI.OpenUI(EmailType.leaveMsg);
		}
	}
	/// <summary>
	/// 判断是否满足留言的条件(在他人家里留言)
	/// </summary>
	/// <returns></returns>
	public bool IsCanLeaveMsgAndGiftInOtherHome()
	{
		var isCanLeaveMsg = true;
		// Returns false only when the visited user's data exists and its friend card has not
		// expired, and also the visitor is not their friend and mustFriendLeaveMsg is 1. Missing
		// data allows the message.
		if (DataFactory.OUserData != null && !DataFactory.OUserData.isCardFrdExpire)
		{
			if (!ParkMgr.i.HasFrdByYxId(DataFactory.VisitUserId) &&
				DataFactory.OUserData.prop.mustFriendLeaveMsg == 1)
			{
				isCanLeaveMsg = false;
				return isCanLeaveMsg;
			}
		}
		return isCanLeaveMsg;
	}

	public void Dress()
	{
		// Festival textures are loaded from Store by path; otherwise FreshPaint picks day or night
		// textures.
		if (Constants.isFest) {
		    ground.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("house/ground");
            fence.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("house/fence");
            plant.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("house/plant");
            house1.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("house/house1");
            house2.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("house/house2");
            tree_a01.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("house/tree_a01");
            tree_a02.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("house/tree_a02");
            tree_a03.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("house/tree_a03");
            tree_b01.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("house/tree_b01");
            tree_c01.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("house/tree_c01");
            tree_c04.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("house/tree_c04");
            tree_d01.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("house/tree_d01");
			
            cloud_a01.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("house/cloud_a01");
            cloud_a02.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("house/cloud_a02");

		    cloud_b01.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("house/cloud_b01");
		    cloud_c01.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("house/cloud_c01");
		    cloud_d01.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("house/cloud_d01");
		    sky.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("house/sky");
		    msgBox.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("house/msg");
		} else {
            FreshPaint();
		}
	}

    /// <summary>刷新贴图</summary>
	public void FreshPaint()
	{
		// The message box gets msgTt in both day and night, which replaces the new-mail picture.
		if (Global.i.isDay)
		{
		    ground.GetComponent<Renderer>().sharedMaterial.mainTexture = groundTt;
            fence.GetComponent<Renderer>().sharedMaterial.mainTexture = fenceTt;
            plant.GetComponent<Renderer>().sharedMaterial.mainTexture = plantTt;
            house1.GetComponent<Renderer>().sharedMaterial.mainTexture = house1Tt;
            house2.GetComponent<Renderer>().sharedMaterial.mainTexture = house2Tt;
            tree_a01.GetComponent<Renderer>().sharedMaterial.mainTexture = tree_a01Tt;
            tree_a02.GetComponent<Renderer>().sharedMaterial.mainTexture = tree_a02Tt;
            tree_a03.GetComponent<Renderer>().sharedMaterial.mainTexture = tree_a03Tt;
            tree_b01.GetComponent<Renderer>().sharedMaterial.mainTexture = tree_b01Tt;
            tree_c01.GetComponent<Renderer>().sharedMaterial.mainTexture = tree_c01Tt;
            tree_c04.GetComponent<Renderer>().sharedMaterial.mainTexture = tree_c04Tt;
            tree_d01.GetComponent<Renderer>().sharedMaterial.mainTexture = tree_d01Tt;
            cloud_a01.GetComponent<Renderer>().sharedMaterial.mainTexture = cloud_a01Tt;
            cloud_a02.GetComponent<Renderer>().sharedMaterial.mainTexture = cloud_a02Tt;
            cloud_b01.GetComponent<Renderer>().sharedMaterial.mainTexture = cloud_b01Tt;
            cloud_c01.GetComponent<Renderer>().sharedMaterial.mainTexture = cloud_c01Tt;
            cloud_d01.GetComponent<Renderer>().sharedMaterial.mainTexture = cloud_d01Tt;
            sky.GetComponent<Renderer>().sharedMaterial.mainTexture = skyTt;
            msgBox.GetComponent<Renderer>().sharedMaterial.mainTexture = msgTt;
		}
		else
		{
            ground.GetComponent<Renderer>().sharedMaterial.mainTexture = groundTtN;
            fence.GetComponent<Renderer>().sharedMaterial.mainTexture = fenceTtN;
            plant.GetComponent<Renderer>().sharedMaterial.mainTexture = plantTtN;
            house1.GetComponent<Renderer>().sharedMaterial.mainTexture = house1TtN;
            house2.GetComponent<Renderer>().sharedMaterial.mainTexture = house2TtN;
            tree_a01.GetComponent<Renderer>().sharedMaterial.mainTexture = tree_a01TtN;
            tree_a02.GetComponent<Renderer>().sharedMaterial.mainTexture = tree_a02TtN;
            tree_a03.GetComponent<Renderer>().sharedMaterial.mainTexture = tree_a03TtN;
            tree_b01.GetComponent<Renderer>().sharedMaterial.mainTexture = tree_b01TtN;
            tree_c01.GetComponent<Renderer>().sharedMaterial.mainTexture = tree_c01TtN;
            tree_c04.GetComponent<Renderer>().sharedMaterial.mainTexture = tree_c04TtN;
            tree_d01.GetComponent<Renderer>().sharedMaterial.mainTexture = tree_d01TtN;
            cloud_a01.GetComponent<Renderer>().sharedMaterial.mainTexture = cloud_a01TtN;
            cloud_a02.GetComponent<Renderer>().sharedMaterial.mainTexture = cloud_a02TtN;
            cloud_b01.GetComponent<Renderer>().sharedMaterial.mainTexture = cloud_b01TtN;
            cloud_c01.GetComponent<Renderer>().sharedMaterial.mainTexture = cloud_c01TtN;
            cloud_d01.GetComponent<Renderer>().sharedMaterial.mainTexture = cloud_d01TtN;
			sky.GetComponent<Renderer>().sharedMaterial.mainTexture = skyTtN;
			msgBox.GetComponent<Renderer>().sharedMaterial.mainTexture = msgTt;
		}
	}

	public void Enter()
	{
		#region 玩家进入房间要重置访客id
		// Clearing the visitor id makes later code treat the scene as the player's own home.
		DataFactory.VisitUserId = string.Empty;
		#endregion
        Global.i.IsMyRoom = true;
        // Walking home (OPT_ENTER_BTY) keeps the player's dogs; every other entry collects them
        // first.
        switch (optType) {
            case OPT_ENTER_BTY:
                break;
            default:
                DogMgr.i.GcAllMyDog();
                break;
        }
        // Rebuilds the ground floor while keeping optType as it was.
        EnterDownStairsNoSetOptType();
        Park.FixNbPosi(DataFactory.MyUserData.plate, true);
		Friend.Unact();
		if (DarkUi.i.isAct) {
			DarkUi.i.Unact();
		}
	}

	public void Battle2Room()
	{
		// Same as Enter, without Park.FixNbPosi and the DarkUi check.
		DataFactory.VisitUserId = string.Empty;
		Global.i.IsMyRoom = true;
		switch (optType) {
			case OPT_ENTER_BTY:
				break;
			default:
				DogMgr.i.GcAllMyDog();
				break;
		}
		EnterDownStairsNoSetOptType();
		Friend.Unact();
	}

	public void EnterRoom()
	{
		// Activates room, yard and view together, makes the room bounds active and closes the door
		// (Y angle 0).
		Tool.ActComp(true, room, yard, view);
		actScope = roomScope;
		Tool.CompEY(door, 0);
		DogMgr.i.OnHouse(dogRoomPosi);
		BagMgr.i.OnHouse();
		GiftManager.i.OnRoom();
		Global.i.FoldUi();
		Global.i.RevertUi();
		FixUi.i.OnRoom();
		UserUi.i.OnRoom();
		IconViewMng.i.OnRoom();
		if (Global.i.isEnterGame)
		{
			SoundManager.Instance.PlayMusic();
			if (BridgeCall == null)
				DarkUi.i.isAct = false;
		}
		// Own room: refreshes tasks, holiday data, mail and the farm for the player's id. Visited
		// room: counts a friend-visit task and loads the farm for VisitUserId.
		if (Global.i.IsMyRoom)
		{
			TaskManager.OnRoom();
			// the holiday event's data (the candy the Christmas tree's shake spends)
			GameUtils.SendMsg(ProtocolConstants.ChildrenRegisterMsg.MSG_VAL, ProtocolConstants.ChildrenRegisterMsg.CMD_REFRESH);
			EmailMng.i.OnRoom();
			FarmManager.i.EnterHouse(DataFactory.MyUserId);
		}
		else
		{
			TaskManager.TaskExecute((int)EventType.VIEW_MY_FRIEND,1);

			InterMng.OnEnterORoom();
			FarmManager.i.EnterHouse(DataFactory.VisitUserId);
		}

		if (BridgeCall != null)
		{
			BridgeCall(bridgeParam);
			BridgeCall = null;
		}
		Friend.Unact();
	}

	public void EnterYard()
	{
		// The yard always belongs to the ground floor. view's z is reset to 0 because the second
		// floor moves it to VIEW_DISTANCE_UP.
		i.m_nCurFloor = FLOOR_1;
		Tool.ActComp(true, yard, view);
        Vector3 posi = view.transform.localPosition;
        posi.z = 0;
        view.transform.localPosition = posi;
		actScope = yardScope;
		// Each yard entry rerolls cloud speeds before Update starts moving the clouds.
		RdmCloudSpeed();
		DogMgr.i.OnHouse(dogYardPosi);
		ShitManager.OnYard();
		BagMgr.i.OnYard();
		Global.i.FoldUi();
		Global.i.RevertUi();
		FixUi.i.OnYard();
		UserUi.i.OnYard();
		IconViewMng.i.OnYard();
		GiftManager.i.LeaveRoom();
		if (TreeCtrlUI.i != null) TreeCtrlUI.i.ShowPanel();
		
		if(Global.i.isEnterGame)
		{
            DarkUi.i.isAct = false;
		    SoundManager.Instance.PlayMusic();
		}
	}

	public void SwitchStairs()
	{
		// Works only in the Room locale. The current dogs are collected, the player's own or the
		// visited home's, before the floor toggles.
		if (Global.i.loc != Locale.Room)
			return;
		if (Global.i.IsMyRoom)
		{
			DogMgr.i.GcAllMyDog();
		}
		else
		{
			DogMgr.i.GcOAllDog();
		}
		if (m_nCurFloor == FLOOR_1)
			EnterUpStairs();
		else if(m_nCurFloor == FLOOR_2)
			EnterDownStairs();
	}

	public void LeaveRoom()
	{
		InterMng.OutRoom();
		//临时组件销毁
		MoneyManager.Instance.OutRoom();
		PaintMgr.i.Gc();
		ItemManager.GC();
		// Stair moves collect the player's dogs at home or run Gc when visiting. PVP collects the
		// visited dogs when away, then always the player's own. Other cases run Gc.
		switch (optType)
		{
			case OPT_UP_STAIR:
			case OPT_DOWN_STAIR:
				if (Global.i.IsMyRoom)
				{
					DogMgr.i.GcAllMyDog();
				}
				else
				{
					DogMgr.i.Gc();
				}
				break;
			case OPT_ENTER_PVP:
				if (!Global.i.IsMyRoom) {
					DogMgr.i.GcOAllDog();
				}
				DogMgr.i.GcAllMyDog();
				break;
			default:
				DogMgr.i.Gc();
				break;
		}
		GiftManager.i.LeaveRoom();
		Tool.ActComp(false, room, yard, view);
		// actScope stays null until the next EnterRoom or EnterYard, so RdmPosi and ValidScopeX
		// must not run in between.
		actScope = null;
		DogMgr.bedDict.Clear();
	}

	public void LeaveYard()
	{
		InterMng.OutYard();
		PaintMgr.i.Gc();
		ItemManager.GC();
		// Same dog rules as LeaveRoom, without a PVP case and without MoneyManager.
		switch (optType)
		{
			case OPT_UP_STAIR:
			case OPT_DOWN_STAIR:
				if (Global.i.IsMyRoom)
				{
					DogMgr.i.GcAllMyDog();
				}
				else
				{
					DogMgr.i.Gc();
				}
				break;
			default:
				DogMgr.i.Gc();
				break;
		}

		Tool.ActComp(false, yard, view);
		actScope = null;
	}

	public void EnterDownStairsNoSetOptType()
	{
		m_nCurFloor = FLOOR_1;
		
		NGUITools.SetActive(m_downStairs.gameObject,true);
		room = m_downStairs;
		roomCam = m_firstCamera;
		wall = m_firstWall;
		door = m_firstDoor;
		// Renderer.material gives this door its own material instance, so the floor picture
		// picDors[0] does not change other renderers.
		door.GetComponent<Renderer>().material.mainTexture = picDors[m_nCurFloor - 1];
		doorGift = m_firstDoorGift;
        Vector3 posi = msgBox.localPosition;
        posi.y = MSG_BOX_Y;
        msgBox.localPosition = posi;
		curtain = m_firstCurtain;
		floor = m_firstFloor;
		// Must follow the floor and door assignments, because InitPosi reads both.
		InitPosi();
        Vector3 posi2 = view.transform.localPosition;
        posi2.z = 0;
        view.transform.localPosition = posi2;
		Dress();
		// after Dress, which gives the note box its plain picture
		if (Global.i.IsMyRoom && EmailMng.i.HasNewEmailData) {
			ShowNewEmail();
		}
		// Turns off the yard and second-floor cameras and hides the upper floor before making
		// roomCam active.
		Tool.ActComp(false,yardCam,m_secondCamera);
		NGUITools.SetActive(m_upStairs.gameObject, false);
		DogMgr.i.DogStand(DogMgr.i.iDog);
		Global.i.actCamera = roomCam;
		// Hides the door gift, then GiftManager.i.FreshDoorGift decides whether to show it again.
		doorGiftAct = false;
		GiftManager.i.FreshDoorGift();
	}
    /// <summary>房间一楼</summary>
	public void EnterDownStairs()
	{
        // DogMgr.outOptType is updated only in the player's own home.
        optType = OPT_DOWN_STAIR;
		if (Global.i.IsMyRoom) {
			DogMgr.outOptType = OPT_DOWN_STAIR;
		}
	    EnterDownStairsNoSetOptType();
        FixUi.i.UpdateUpStairsTip(LocalLang.FixUi.tip_upstairs);
    }
	/// <summary> 房间二楼 </summary>
	public void EnterUpStairs()
	{
        optType = OPT_UP_STAIR;
		if (Global.i.IsMyRoom) {
			DogMgr.outOptType = OPT_UP_STAIR;
		}
	    m_nCurFloor = FLOOR_2;

	    NGUITools.SetActive(m_upStairs.gameObject, true);
	    room = m_upStairs;
	    roomCam = m_secondCamera;
	    wall = m_secondWall;
	    door = m_secondDoor;
	    door.GetComponent<Renderer>().material.mainTexture = picDors[m_nCurFloor - 1];
	    doorGift = m_secondDoorGift;
        Vector3 posi = msgBox.localPosition;
        // The message box rises by 180 to sit on the second floor.
        posi.y = MSG_BOX_Y + 180;
        msgBox.localPosition = posi;
		curtain = m_secondCurtain;
		floor = m_secondFloor;
		InitPosi();
		Vector3 posi2 = view.transform.localPosition;
        posi2.z = VIEW_DISTANCE_UP;
        view.transform.localPosition = posi2;
		// Unlike the ground floor, no new-mail picture is reapplied after Dress here.
		Dress();
		Tool.ActComp(false, yardCam, m_firstCamera);
		NGUITools.SetActive(m_downStairs.gameObject, false);
		DogMgr.i.DogStand(DogMgr.i.iDog);
		Global.i.actCamera = roomCam;
		doorGiftAct = false;
		GiftManager.i.FreshDoorGift();
        FixUi.i.UpdateUpStairsTip(LocalLang.FixUi.tip_downstairs);
	}

	/// <summary>
	/// Maps floor 1 to 0 and floor 2 to 180; any other value falls back to 0.
	/// </summary>
	public float GetDogYPos() {
        if (m_nCurFloor == FLOOR_1) {
			return FLOOR_Y_1;
		}

	    if (m_nCurFloor == FLOOR_2) {
	        return FLOOR_Y_2;
	    }

	    return FLOOR_Y_1;
	}

    public void ShowNewEmail() {
        msgBox.GetComponent<Renderer>().sharedMaterial.mainTexture = msgTt_new;
    }

    public void HideNewEmail() {
    }

	public void CreatYardSnow()
	{
		// Nothing happens when Store returns null.
		GameObject snow = Store.i.GetGo("other/Snow_NoSplash_Yard");
		if (snow != null) {
			// The parent setter keeps world placement, so the prefab's local position, scale and
			// rotation are saved first and restored after reparenting under yard.
			Vector3 posi = snow.transform.localPosition;
			Vector3 scale = snow.transform.localScale;
			Vector3 euler = snow.transform.localEulerAngles;

			snow.transform.parent = yard;
			snow.transform.localPosition = posi;
			snow.transform.localScale = scale;
			snow.transform.localEulerAngles = euler;
		}
	}
}
