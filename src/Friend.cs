/*
 * A Unity panel that shows either the friend list or the blacklist as a sideways-scrolling strip
 * of cells, with page arrows, invite, family, visit and delete buttons. Static wrappers forward to
 * the instance in i and do nothing while none exists. SetShowType picks the list and runs
 * StartFunc, whose first run builds the drag state, the render layering and a cloned neighbour
 * unit, then asks ParkMgr to load friends with Init as the callback. Mouse events and TurnPage add
 * distance to dragVal, and Update eases it off through StartDrag, which moves the visible unit and
 * swaps it with nbUnit as it passes halfway.
 */
using UnityEngine;

public class Friend : MouseGo
{
	public const int FRIEND_LIST = 1;
	public const int BLACK_LIST = 2;
	
	/// <summary>
	/// Active instance. Awake leaves it unset when the stored locale differs from the global one.
	/// </summary>
	public static Friend i;
	/// <summary>
	/// Locale the panel was opened for. OnDestroy resets it to None, which lets Act load the level
	/// again.
	/// </summary>
	private static Locale loc;
	
	/// <summary>
	/// Render-queue base taken once from prev's shared material plus 2. It is static, so later
	/// instances reuse it; -1 means not yet read.
	/// </summary>
	private static int baseQ = -1;
	
	/// <summary>
	/// Total scroll offset. It is static, so it survives a reload, is rescaled in AddInCam and is
	/// cleared by LogoutGC.
	/// </summary>
	private static float currDragVal;
	private static float scale;
	/// <summary>
	/// Friend count treated as an empty list by Update: 0 on the platform SwithPlat checks,
	/// otherwise 1.
	/// </summary>
	private int emptyFriendsListLen = 0;
	public int m_nCurType;
	public FrdUnit currUnit;
	public FrdUnit m_blacklistUnit;
	
	public Transform bg;
	public Transform prev;
	public Transform prevAll;
	public Transform prevBg;
	public Transform next;
	public Transform nextAll;
	public Transform nextBg;
	public Transform invite;
	public Transform tfFamily;
	public Transform visit;
	public TextMesh m_textVisit;
	public Texture2D m_picVisit, m_picVisitDown,m_picInvite,m_picInviteDown, m_picDelete, m_picDeleteDown;
	public Transform m_friendBtn, m_blacklistBtn;
	public TextMesh m_friendBtnTxt, m_blacklistBtnTxt;
	public Transform del;
	public Texture2D prevTt, prevOnTt, prevAllTt, prevAllOnTt, nextTt, nextOnTt, nextAllTt, nextAllOnTt,
			 inviteTt, inviteOnTt, familyTt, familyOnTt, delTt, delOnTt, m_friendTt, m_friendDownTt;
	/// <summary>
	/// Clone of the visible unit, kept one unitH to one side of it so cells fill the gap while
	/// scrolling. SwapUnit exchanges the two.
	/// </summary>
	public FrdUnit nbUnit;
	/// <summary>
	/// eachH is one scaled cell step, unitH the local width of a whole unit, halfH its half, and
	/// pageH five cells plus minDragVal.
	/// </summary>
	public float eachH;
	public float unitH;
	public float halfH;
	public float pageH;
	/// <summary>
	/// The three lists are keyed by the pressed transform and hold its last position, whether it
	/// has moved past the threshold, and the pressed cell.
	/// </summary>
	public KvList<Transform, Vector3> dragPosis;
	public KvList<Transform, bool> isMoves;
	public KvList<Transform, FrdCell> tarCells;
	public bool isDrag;
	public float mouseScale;
	/// <summary>
	/// Distance still to ease. extDragVal is the overscroll allowed while dragging, and
	/// maxValOffset is extra room past the last cell.
	/// </summary>
	public float dragVal;
	public float extDragVal;
	public float minDragVal;
	public float maxDragVal;
	public float maxValOffset;
	public float dragTime;
	public float dragSpeed;
	
	public User frd;
	
	public bool isInit;
	public bool isGc;
	/// <summary>
	/// Set by TurnPage so StartDrag refreshes all pictures once the scroll settles.
	/// </summary>
	public bool isDelayPic;
	
	public static bool iVisitAct
	{
		set{
			if (i == null) {return;}
			i.visitAct = value;
		}
	}
	
	
	public static void iUpdFrd()
	{
		if (i == null) {return;}
		i.UpdMaxH();
		i.UpdUnit();
	}
	
	public static void UpdateBlackList()
	{
		if (i == null) {return;}
		i.UpdMaxH();
		i.UpdUnit();
	}
	
	/// <summary>
	/// The chosen tab gets m_friendTt and the other m_friendDownTt. The old neighbour is destroyed
	/// and the newly shown unit is cloned, so nbUnit always copies the list on screen.
	/// </summary>
	public void SetShowType(int type)
	{
		Debug.Log("111111111111111111111111111111111111111111111111111111111  " + type);
		m_nCurType = type;
		StartFunc();
		if(nbUnit != null){
			GameObject.Destroy(nbUnit.gameObject);
		}
		switch(type){
			case FRIEND_LIST:
				m_friendBtn.GetComponent<Renderer>().material.mainTexture = m_friendTt;
				m_blacklistBtn.GetComponent<Renderer>().material.mainTexture = m_friendDownTt;
				NGUITools.SetActive(currUnit.gameObject, true);
				NGUITools.SetActive(m_blacklistUnit.gameObject, false);
				nbUnit = Tool.Inst<FrdUnit>(currUnit);
				visit.GetComponent<Renderer>().material.mainTexture = m_picVisit;
				iUpdFrd();
				break;
			case BLACK_LIST:
				m_blacklistBtn.GetComponent<Renderer>().material.mainTexture = m_friendTt;
				m_friendBtn.GetComponent<Renderer>().material.mainTexture = m_friendDownTt;
				NGUITools.SetActive(currUnit.gameObject, false);
				NGUITools.SetActive(m_blacklistUnit.gameObject, true);
				nbUnit = Tool.Inst<FrdUnit>(m_blacklistUnit);
				visit.GetComponent<Renderer>().material.mainTexture = m_picDelete;
				UpdateBlackList();
				break;
			default:
				break;
		}
	}
	
	public static void iUpdMyPic(Texture2D tt)
	{
		if (i == null) {return;}
		i.UpdMyPic(tt);
	}
	
	
	public static void iGo2TarById(int id)
	{
		if (i == null) {return;}
		i.Go2TarById(id);
	}
	
	
	/// <summary>
	/// With no instance, the level is loaded only while loc is None, and the global locale is
	/// recorded so the new instance's Awake accepts itself. With an instance and a changed locale,
	/// OnUnact runs for the old locale before Start rebuilds for the new one.
	/// </summary>
	public static void Act()
	{
		if (i == null) {
			if (loc == Locale.None) {
				Native.i.LoadLv("Friend");
			}
			loc = Global.i.loc;
			return;
		}
		if (loc != Global.i.loc) {
			i.OnUnact();
			loc = Global.i.loc;
			i.Start();
		}
	}
	
	
	public static void Unact()
	{
		if (i == null) {return;}
		i.Gc();
		i.OnUnact();
	}
	
	
	public static void LogoutGC()
	{
		currDragVal = 0;
		scale = 0;
	}
	
	
	/// <summary>
	/// Setting true needs frd set first. In the friend list, an in-game friend gets the visit
	/// picture plus delete, and anyone else gets invite. In the blacklist, the visit button shows
	/// the delete picture. Setting false hides both buttons and clears frd.
	/// </summary>
	bool visitAct
	{
		set{
			if (value) {
				if (m_nCurType == FRIEND_LIST) {
					if (frd.isInGame) {
						visit.GetComponent<Renderer>().sharedMaterial.mainTexture = m_picVisit;
						del.gameObject.active = true;
					} else {
						visit.GetComponent<Renderer>().sharedMaterial.mainTexture = m_picInvite;
					}
					visit.gameObject.active = true;
				} else if (m_nCurType == BLACK_LIST) {
					visit.GetComponent<Renderer>().sharedMaterial.mainTexture = m_picDelete;
					visit.gameObject.active = true;
					del.gameObject.active = false;
				}
			} else {
				del.gameObject.active = false;
				visit.gameObject.active = false;
				frd = null;
			}
		}
	}
	
	public void Awake()
	{
		// An instance created without Act having set a matching locale is marked isGc, and
		// StartFunc then destroys it.
		if (loc == Global.i.loc) {
			i = this;
		} else {
			isGc = true;
		}
		
		m_blacklistUnit.tag = "Blacklist";
		currUnit.tag = "Friend";
		m_nCurType = FRIEND_LIST;
		//获取 平台类型
		emptyFriendsListLen = SwithPlat.Is91Plat() ? 0 : 1;
	}
	
	
	public void Start()
	{
		//Default FRIEND_LIST
		SetShowType(FRIEND_LIST);
	}
	
	
	/// <summary>
	/// Later runs call Init directly. The first run waits for ParkMgr to load friends and call Init
	/// back.
	/// </summary>
	void StartFunc()
	{
		if (isGc) {
			Gc();
			return;
		}
		
		StartEvery();
		if (isInit) {
			Init();
		} else {
			isInit = true;
			StartOnce();
			ParkMgr.i.InitFrd(Init);
		}
		OnAct();
	}
	
	
	void StartEvery()
	{
		// AddInCam must run before the heights below, because they all scale by scale. For
		// example, with scale 1 and six cells, eachH is 15.8, unitH 94.8, halfH 47.4 and pageH 5 ×
		// 15.8 + 0.2 = 79.2.
		StopDrag();
		AddInCam();
		switch (loc) {
		case Locale.Park:
			ParkMgr.i.SwitchFilterFrd(false);
			break;
		case Locale.Sport:
			ParkMgr.i.SwitchFilterFrd(true);
			break;
		}
		if(m_nCurType == FRIEND_LIST)
		{
			unitH = 15.8f;
			eachH = scale * unitH;
			unitH *= currUnit.cells.Length;
			extDragVal = scale * 18f;
			minDragVal = scale * 0.2f;
			pageH = 5f * eachH + minDragVal;
			halfH = unitH / 2;
		}else if(m_nCurType == BLACK_LIST)
		{
			unitH = 15.8f;
			eachH = scale * unitH;
			unitH *= m_blacklistUnit.cells.Length;
			extDragVal = scale * 18f;
			minDragVal = scale * 0.2f;
			pageH = 5f * eachH + minDragVal;
			halfH = unitH / 2;
		}
		
		Tool.InitTextMesh(m_blacklistBtnTxt, Global.i.btnFont, Global.i.btnMat, LocalLang.UITxtConst.BLACKLIST);
		Tool.InitTextMesh(m_friendBtnTxt, Global.i.btnFont, Global.i.btnMat, LocalLang.UITxtConst.BTNHAOYOU);
	}
	
	
	void StartOnce()
	{
		dragPosis = new KvList<Transform, Vector3>();
		isMoves = new KvList<Transform, bool>();
		tarCells = new KvList<Transform, FrdCell>();
		
		Tool.InitTextMesh(m_textVisit, Global.i.btnFont, Global.i.btnMat, LocalLang.UITxtConst.BTNVISIT);
		
		// Layering: del and both units sit at baseQ-1, the visit and tab buttons at +1, tab text
		// at +2, arrow backgrounds at +3, arrows at +4, and invite and family at +5.
		if (baseQ < 0) {
			baseQ = prev.GetComponent<Renderer>().sharedMaterial.renderQueue + 2;
		}
		
		prev.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ + 4;
		prevAll.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ + 4;
		prevBg.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ + 3;
		next.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ + 4;
		nextAll.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ + 4;
		nextBg.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ + 3;
		invite.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ + 5;
		tfFamily.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ + 5;
		m_blacklistBtn.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ + 1;
		m_blacklistBtnTxt.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ + 2;
		visit.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ + 1;
		m_friendBtn.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ + 1;
		m_friendBtnTxt.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ + 2;
		del.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ -1;
		currUnit._Start(baseQ - 1);
		m_blacklistUnit._Start(baseQ - 1);
		
		if(nbUnit != null){
			GameObject.Destroy(nbUnit.gameObject);
		}
		if(m_nCurType == FRIEND_LIST)
		{
			nbUnit = Tool.Inst<FrdUnit>(currUnit);
			Tool.ActComp(true,currUnit.gameObject);
			Tool.ActComp(false,m_blacklistUnit.gameObject);
		}else if(m_nCurType == BLACK_LIST)
		{
			nbUnit = Tool.Inst<FrdUnit>(m_blacklistUnit);
			Tool.ActComp(false,currUnit.gameObject);
			Tool.ActComp(true,m_blacklistUnit.gameObject);
		}
		// The neighbour starts one unit width to the right of the visible unit.
		Tool.CompLocalX(nbUnit, unitH);
		nbUnit.gameObject.active = true;
	}
	
	void Init()
	{
		switch (loc) {
		case Locale.Sport:
			ParkMgr.i.FilterFrdByInGame();
			break;
		}
		// Resets both units to 0 and the neighbour to unitH, then replays the saved scroll through
		// Go2Curr.
		Tool.CompLocalX(currUnit, 0);
		Tool.CompLocalX(m_blacklistUnit , 0);
		Tool.CompLocalX(nbUnit, unitH);
		
		currUnit.Init();
		m_blacklistUnit.Init();
		nbUnit.UpdType(NbType.None);
		
		UpdMaxH();
		Go2Curr();
	}
	
	
	public void Update()
	{
		if (isDrag) {
			StartDrag();
		}
		
		// While slot 1 has no user, the count equals the empty length, or that user has neither
		// sId nor sNum, friends are re-requested on every frame.
		User user = ParkMgr.i.GetFrd(1);
		if (user == null || (ParkMgr.i.frdCnt == emptyFriendsListLen || (user != null && user.sId == null && user.sNum==null))) {
			ParkMgr.i.InitFrd(null);
		}
	}
	
	
	public void OnDestroy()
	{
		if(nbUnit != null){
			nbUnit.Gc();
		}
		currUnit.Gc();
		m_blacklistUnit.Gc();
		StopDrag();
		loc = Locale.None;
		ParkMgr.i.ClearFilterFrd();
	}
	
	
	public override void MouseDown(Transform tf, Vector3 posi)
	{
		switch (loc) {
		case Locale.Park:
			// In the Park, the visit texture turns to visit-down. Any other texture becomes
			// delete-down when m_picDelete is assigned, otherwise invite-down when m_picInvite is.
			bool isVisit = tf == visit;
			if(isVisit){
				if(visit.GetComponent<Renderer>().sharedMaterial.mainTexture == m_picVisit){
					visit.GetComponent<Renderer>().sharedMaterial.mainTexture = m_picVisitDown;
				}else{
					Texture onTex = m_picDelete;
					visit.GetComponent<Renderer>().sharedMaterial.mainTexture = onTex;
					if(onTex)
					{
						visit.GetComponent<Renderer>().sharedMaterial.mainTexture = m_picDeleteDown;
					}else{
						onTex = m_picInvite;
						visit.GetComponent<Renderer>().sharedMaterial.mainTexture = onTex;
						if(onTex)
						{
							visit.GetComponent<Renderer>().sharedMaterial.mainTexture = m_picInviteDown;
						}
					}
				}
				
				return;
			}
			if(tf == del){
				del.GetComponent<Renderer>().sharedMaterial.mainTexture = delOnTt;
				return;
			}
			// Any other press in the Park hides the visit and delete buttons and turns off ParkUi.
			visitAct = false;
			ParkUi.i.isAct = false;
			break;
		}
		// Cells on the item layer and the background both start a drag. A cell also shows its
		// highlight until it moves.
		bool isUnit = tf.gameObject.layer == (int)Constants.LAYER_ITEM;
		if (isUnit || tf == bg) {
			dragPosis.Add(tf, posi);
			isMoves.Add(tf, false);
			if (isUnit) {
				FrdCell tarCell = tf.parent.GetComponent<FrdCell>();
				Tool.ActComp(true, tarCell.on);
				tarCells.Add(tf, tarCell);
			}
			return;
		}
		if (tf == prev) {
			prev.GetComponent<Renderer>().sharedMaterial.mainTexture = prevOnTt;
			return;
		}
		if (tf == prevAll) {
			prevAll.GetComponent<Renderer>().sharedMaterial.mainTexture = prevAllOnTt;
			return;
		}
		if (tf == next) {
			next.GetComponent<Renderer>().sharedMaterial.mainTexture = nextOnTt;
			return;
		}
		if (tf == nextAll) {
			nextAll.GetComponent<Renderer>().sharedMaterial.mainTexture = nextAllOnTt;
			return;
		}
		if (tf == invite) {
			invite.GetComponent<Renderer>().sharedMaterial.mainTexture = inviteOnTt;
			return;
		}
		if (tf == tfFamily) {
			tfFamily.GetComponent<Renderer>().sharedMaterial.mainTexture = familyOnTt;
			return;
		}
	}
	
	
	public override void MouseMove(Transform tf, Vector3 posi)
	{
		bool isUnit = tf.gameObject.layer == (int)Constants.LAYER_ITEM;
		if (isUnit || tf == bg) {
			float delta = dragPosis[tf].x - posi.x;
			// Until the first move, shifts smaller than Cons.moveH are ignored so a tap is not
			// read as a drag. Moving left gives a positive delta, which scrolls forward.
			if (!isMoves[tf] && Mathf.Abs(delta) < Cons.moveH) {return;}
			delta = mouseScale * Tool.UnPxH(delta);
			dragVal += delta;
			currDragVal += delta;
			// Overscroll up to extDragVal is allowed while the finger is down.
			ValidDragVal(extDragVal);
			dragTime = 0.1f;
			isDrag = true;
			dragPosis[tf] = posi;
			isMoves[tf] = true;
			if (isUnit) {
				tarCells[tf].on.gameObject.active = false;
			}
			return;
		}
	}
	
	
	public override void MouseUp(Transform tf, Vector3 posi)
	{
		bool isUnit = tf.gameObject.layer == (int)Constants.LAYER_ITEM;
		if (isUnit || tf == bg) {
			float pureX = posi.x;
			float disX = Mathf.Abs(pureX - dragPosis[tf].x);
			// A final move is applied when the release point differs enough from the last
			// position.
			if (disX > Cons.moveH || (isMoves[tf] && disX > 0)) {
				MouseMove(tf, posi);
			}
			FrdCell tarCell = tarCells.Del(tf);
			dragPosis.Del(tf);
			// After a drag, any overscroll is pulled back inside the range with a 0.2 s ease, and
			// the press is not treated as a tap.
			if (isMoves.Del(tf)) {
				if (ValidDragVal(0)) {
					dragTime = 0.2f;
					isDrag = true;
				}
				return;
			}
			if (isUnit) {
				//点击方框之外（为空）
				if(CommonUtils.StrContainChar(tarCell.name))
				{
					Debug.Log("friend list is enpty , request friendList and fresh ui!");
					//如果点击的地方为空，则重新请求数据，刷新界面
					ParkMgr.i.InitFrd(null);
					SetShowType(1);
					return;
				}
				
				// Cell names hold numeric ids. Your own id opens your house in the Park or a note
				// in Sport, and a negative id opens the invite screen.
				long nId = long.Parse(tarCell.name);
				Tool.ActComp(false, tarCell.on);
				if (nId == DataFactory.MyUserNId) {
					switch (loc) {
					case Locale.Park:
						House.optType = 2;
						DogMgr.outOptType = 2;
						House.i.Enter();
						break;
					case Locale.Sport:
						NoticeUi.iNote(LocalLang.Sport.myCard);
						break;
					}
					return;
				}
				if (nId < 0) {
					Native.i.InviteFrd("MailDemoViewController", InviteCallBack);
					return;
				}
				
				User tmpFrd = null;
				if(m_nCurType == FRIEND_LIST)
				{
					tmpFrd = ParkMgr.i.GetFrdByYxId(tarCell.name);
				}else if(m_nCurType == BLACK_LIST)
				{
					tmpFrd = ParkMgr.i.GetUserFromBlacklistByID(tarCell.name);
				}
				
				if (tmpFrd == null) {
					Debug.LogWarning("this is no player in the list");
					return;
				}
				switch (loc) {
				case Locale.Park:
					// Visit and delete are placed relative to the tapped cell's X, at 9.5 and 13
					// units left of it.
					float dragX = Tool.CompX(tarCell);
					Tool.CompX(visit, dragX - 9.5f);
					Tool.CompX(del, dragX - 13);
					frd = tmpFrd;
					visitAct = true;
					break;
				case Locale.Sport:
					SportOutUi.i.SetCard(tmpFrd, true);
					break;
				}
			}
			return;
		}
		if (tf == prev) {
			prev.GetComponent<Renderer>().sharedMaterial.mainTexture = prevTt;
			TurnPage(-pageH);
			return;
		}
		if (tf == prevAll) {
			prevAll.GetComponent<Renderer>().sharedMaterial.mainTexture = prevAllTt;
			TurnPage(-maxDragVal);
			return;
		}
		if (tf == next) {
			next.GetComponent<Renderer>().sharedMaterial.mainTexture = nextTt;
			TurnPage(pageH);
			return;
		}
		if (tf == nextAll) {
			nextAll.GetComponent<Renderer>().sharedMaterial.mainTexture = nextAllTt;
			TurnPage(maxDragVal);
			return;
		}
		if (tf == invite) {
			invite.GetComponent<Renderer>().sharedMaterial.mainTexture = inviteTt;
			Native.i.InviteFrd("MailDemoViewController", InviteCallBack);
			return;
		}
		if (tf == tfFamily) {
			tfFamily.GetComponent<Renderer>().sharedMaterial.mainTexture = familyTt;
			// With no families, or an empty list under the " " key, the end flag is cleared and a
			// list request goes out with the current s_index count, which is then incremented.
			if (FamilyMgr.i.familiesDic.Count == 0 || FamilyMgr.i.familiesDic[" "].Count == 0)
			{
				if (FamilyMgr.i.familiesEndDic.ContainsKey(" "))
					FamilyMgr.i.familiesEndDic[" "] = false;
				GameUtils.SendMsg("familylist", "1", new object[] { "idx", FamilyMgr.i.familiesCountDic[FamilyMgr.i.s_index]++ });
			}
			FamilyHomePageUI.OpenUI();
			return;
		}
		if(tf == visit){
			if(m_nCurType == FRIEND_LIST)
			{
				switch (loc) {
				case Locale.Park:
					// The visit-down texture left by MouseDown means a visit. Otherwise frd is
					// passed to the native invite.
					if(visit.GetComponent<Renderer>().sharedMaterial.mainTexture == m_picVisitDown){
						visit.GetComponent<Renderer>().sharedMaterial.mainTexture = m_picVisit;
						ParkMgr.i.VisitUser(frd.sId);
					}else{
						visit.GetComponent<Renderer>().sharedMaterial.mainTexture = m_picDelete;
						Native.i.InviteFrd(frd);
					}
					break;
				}
			}else if(m_nCurType == BLACK_LIST)
			{
				MsgConfirmUI.i.Alert(false,ParkMgr.i.DelFromBlackListt,frd,null,null,"10258",new string[]{frd.uNick});
			}
			visitAct = false;
			return;
		}
		if (tf == del) {
			switch (loc) {
			case Locale.Park:
				del.GetComponent<Renderer>().sharedMaterial.mainTexture = delTt;
				if (m_nCurType == FRIEND_LIST) {
					MsgConfirmUI.i.Alert(false,ParkMgr.i.DelFrd,frd,null,null,"10085",new string[]{frd.uNick});
				} else if (m_nCurType == BLACK_LIST) {
					MsgConfirmUI.i.Alert(false,ParkMgr.i.DelFromBlackListt,frd,null,null,"10258",new string[]{frd.uNick});
				}
				visitAct = false;
				break;
			}
			return;
		}
		
		// 点击好友列表按钮  或者  点击按钮头顶的文字按钮
		if (tf == m_friendBtn || tf == m_friendBtnTxt) {
			SetShowType(FRIEND_LIST);
		}
		// 点击黑名单列表按钮   或者   点击按钮头顶的文字按钮
		else if (tf == m_blacklistBtn || tf == m_blacklistBtnTxt) {
			SetShowType(BLACK_LIST);
		}
	}
	
	void InviteCallBack(object param){
	}
	
	
	void StartDrag()
	{
		// Only the unit of the current list type scrolls.
		FrdUnit unit = null;
		if(m_nCurType == FRIEND_LIST)
		{
			unit = currUnit;
		}else if(m_nCurType == BLACK_LIST)
		{
			unit = m_blacklistUnit;
		}
		
		// Below minDragVal the scroll stops, and pictures are refreshed only after a page turn.
		if (Mathf.Abs(dragVal) < minDragVal) {
			StopDrag();
			if (isDelayPic) {
				isDelayPic = false;
				unit.UpdAllPic();
			}
			return;
		}
		// Each frame SmoothDamp takes part of the remaining dragVal and moves the unit by it. dx
		// is the value Tool.CompLocalDX returns, used as the unit's offset.
		float delta = Mathf.SmoothDamp(0, dragVal, ref dragSpeed, dragTime);
		float dx = Tool.CompLocalDX(unit, delta);
		dragVal -= delta;
		// The neighbour goes one unitH on the side the unit has uncovered. Once it is within halfH
		// of the origin the two swap and the check repeats. Example, unitH 94.8: dx -50 puts the
		// neighbour at 44.8, which is under 47.4, so they swap; the loop then puts the new
		// neighbour at -50 and stops.
		while (true) {
			if (dx < 0) {
				dx += unitH;
				Tool.CompLocalX(nbUnit, dx);
				if (nbUnit.TryUpd(NbType.Prev)) {
					nbUnit.UpdCell(unit.minIdx - 1);
				}
				if (dx < halfH) {
					SwapUnit(NbType.Next);
					continue;
				}
			} else {
				dx -= unitH;
				Tool.CompLocalX(nbUnit, dx);
				if (nbUnit.TryUpd(NbType.Next)) {
					nbUnit.UpdCell(unit.maxIdx + 1);
				}
				if (dx > -halfH) {
					SwapUnit(NbType.Prev);
					continue;
				}
			}
			break;
		}
	}
	
	
	void StopDrag()
	{
		isDrag = false;
		dragSpeed = 0;
		// Takes off the distance not yet travelled, so currDragVal matches where the strip
		// actually is.
		currDragVal -= dragVal;
		dragVal = 0;
	}
	
	
	/// <summary>
	/// Only the field of the current list type is exchanged with nbUnit. The swapped-out unit takes
	/// the given neighbour type.
	/// </summary>
	void SwapUnit(NbType type)
	{
		if(m_nCurType == FRIEND_LIST)
		{
		FrdUnit tmpUnit = currUnit;
		currUnit = nbUnit;
		nbUnit = tmpUnit;
		currUnit.UpdType(NbType.Curr);
		nbUnit.UpdType(type);
		}else if(m_nCurType == BLACK_LIST)
		{
			FrdUnit tmpUnit = m_blacklistUnit;
			m_blacklistUnit = nbUnit;
			nbUnit = tmpUnit;
			m_blacklistUnit.UpdType(NbType.Curr);
			nbUnit.UpdType(type);
		}
	}
	
	
	/// <summary>
	/// Clamps currDragVal to [-delta, maxDragVal + delta] and moves the excess into dragVal so the
	/// ease returns. Example, maxDragVal 100, delta 0: currDragVal 110 with dragVal 30 becomes 100
	/// and 20. Returns true only when it clamps.
	/// </summary>
	bool ValidDragVal(float delta)
	{
		float pureMin = -delta;
		float pureMax = maxDragVal + delta;
		if (currDragVal < pureMin) {
			dragVal += pureMin - currDragVal;
			currDragVal = pureMin;
			return true;
		} else if (pureMax < currDragVal) {
			dragVal -= currDragVal - pureMax;
			currDragVal = pureMax;
			return true;
		}
		return false;
	}
	
	
	void TurnPage(float delta)
	{
		isDelayPic = true;
		dragVal += delta;
		currDragVal += delta;
		ValidDragVal(0);
		dragTime = 0.2f;
		isDrag = true;
		SoundManager.Instance.PlaySound("chg_page", false);
	}
	
	
	/// <summary>
	/// Replays the saved offset from 0 as one page turn, after Init has reset the units.
	/// </summary>
	void Go2Curr()
	{
		if (currDragVal == 0) {return;}
		float delta = currDragVal;
		currDragVal = 0;
		TurnPage(delta);
	}
	
	
	void Go2TarByIdx(int idx)
	{
		// rate is the current cell position plus one. Example, eachH 15.8 and currDragVal 31.6:
		// rate is 3, so idx 5 scrolls 31.6 further.
		float rate = currDragVal / eachH + 1;
		float delta = eachH * (idx - rate);
		TurnPage(delta);
	}
	
	
	void Go2TarById(int id)
	{
		int tarIdx = ParkMgr.i.GetFrdIdx(id);
		if (tarIdx < 0) {return;}
		Go2TarByIdx(tarIdx);
	}
	
	
	void AddInCam()
	{
		float oldScale = scale;
		transform.parent = Global.i.actCamera;
		switch (loc) {
		case Locale.Park:
			bg.localPosition = new Vector3(28f, -0.34f, -1f);
			transform.localEulerAngles =180 * Vector3.up;
			// The value is 1 at a 3:2 screen and grows with wider screens.
			scale = Screen.width * 2f / (Screen.height * 3);
			transform.localPosition = new Vector3(-416 / 10f * scale, -32.14f, 120.2f);
			break;
		case Locale.Sport:
			bg.localPosition = new Vector3(28f, -0.1f, -1f);
			transform.localEulerAngles = 180 * Vector3.up;
			float pureScale = Screen.width * 2f / (Screen.height * 3);
			scale = pureScale * 4.38f;
			transform.localPosition = new Vector3(-181.85f * pureScale, -140.64f, 30f);
			break;
		}
		transform.localScale = scale * Vector3.one;
		maxValOffset = scale * 5f;
		mouseScale = scale / 9.95f;
		// Rescales the saved scroll when the screen factor changes between openings. A 0 old scale
		// means there is nothing to rescale.
		if (oldScale != 0) {
			currDragVal *= scale / oldScale;
		}
	}
	
	
	void UpdMaxH()
	{
		int frdOver = 0;
		if(m_nCurType == FRIEND_LIST)
		{
			frdOver = ParkMgr.i.frdCnt - currUnit.cells.Length;
		}else if(m_nCurType == BLACK_LIST)
		{
			frdOver = ParkMgr.i.blacklistLength - m_blacklistUnit.cells.Length;
		}
		 
		 
		// Example: 20 friends, 6 cells, eachH 15.8 and maxValOffset 5 give 14 × 15.8 + 5 = 226.2.
		// Lists shorter than the unit can still give a negative value, which is clamped to 0.
		maxDragVal = frdOver * eachH + maxValOffset;
		if (maxDragVal < 0) {maxDragVal = 0;}
	}
	
	
	void UpdUnit()
	{
		// The selected friend may no longer be in the list, so the visit buttons are hidden first.
		visitAct = false;
		
		if(m_nCurType == FRIEND_LIST)
		{
			currUnit.UpdCell();
		}else if(m_nCurType == BLACK_LIST)
		{
			m_blacklistUnit.UpdCell();
		}
		nbUnit.UpdCell();
	}
	
	
	void UpdMyPic(Texture2D tt)
	{
		if (tt == null) {
			Debug.LogWarning("[Friend.UpdMyPic] My portrait texture is null.");
			return;
		}
		
		FrdUnit unit = null;
		if(m_nCurType == FRIEND_LIST)
		{
			unit = currUnit;
		}else if(m_nCurType == BLACK_LIST)
		{
			unit = m_blacklistUnit;
		}
		
		// The neighbour is tried only when the visible unit reports it did not take the picture.
		if (unit.UpdMyPic(tt)) {return;}
		nbUnit.UpdMyPic(tt);
	}
	
	
	void Gc()
	{
		// Destroys this component and then calls Tool.MemoryUpDeep.
		Tool.Destroy(this);
		Tool.MemoryUpDeep();
	}
	
	
	void OnAct()
	{
		// Only Sport has extra UI to show or hide with the panel.
		switch (loc) {
		case Locale.Sport:
			SportOutUi.i.FrdAct();
			break;
		}
	}
	
	
	void OnUnact()
	{
		switch (loc) {
		case Locale.Sport:
			SportOutUi.i.FrdUnact();
			break;
		}
	}
	
}
