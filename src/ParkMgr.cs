using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the users the player meets: friends and blacklist, the neighbours of the park street
/// (by house number) and the players of the beauty street (by seat number), pages them from the
/// server as the dog walks, and visits their homes. Handles the replies of the "u" messages.
/// </summary>
public class ParkMgr : AbstractBaseAction
{
	/// <summary>
	/// BeFrd refuses to send a request once allFrds holds this many users.
	/// </summary>
	public static int MaxFriendCount = 500;
	/// <summary>
	/// Also the margin for reuse and paging: InitNb keeps its cache only if the window reaches
	/// NB_LEN past the entry house on both sides, and UpdPrevNb/UpdNextNb fetch once the walker is
	/// within NB_LEN of an edge.
	/// </summary>
	const int NB_LEN = 30;                              // 一次取的邻居数 (10 个三房单元)
	/// <summary>
	/// The margin UpdPrevPy/UpdNextPy use; InitPy uses CatParkUnit.B_ROOM_CNT as its margin
	/// instead.
	/// </summary>
	const int PY_LEN = 36;                              // 一次取的美容院座位数 (4 个九座单元)
	/// <summary>
	/// Grid cells per arrow press in MoveSlt.
	/// </summary>
	const int MOVE_STEP = 1;                            // 小屋装饰一步

	/// <summary>
	/// Ids visited this session; AddVstNb adds to it and VisitUser sends the result as the "vr"
	/// flag. It is static, so only LogoutGC clears it.
	/// </summary>
	private static HashSet<string> vstNbs = new HashSet<string>();
	/// <summary>
	/// Ids already asked to be friends this session, so BeFrd sends one request per id; _AddFrd
	/// takes an id out once it becomes a friend.
	/// </summary>
	private static HashSet<string> beFrds = new HashSet<string>();
	/// <summary>
	/// The player's own house in the neighbour pages and own seat in the seat pages; me stays null
	/// until a page or DoLive supplies it, and ReqLive sends me != null as "lt".
	/// </summary>
	public User me, bMe;
	/// <summary>
	/// isMin/isMax mark that the street's first/last house is inside the window; the b-prefixed
	/// fields do the same for seats.
	/// </summary>
	public bool isMin, isMax, bIsMin, bIsMax;
	/// <summary>
	/// Inclusive bounds of the loaded house (minId/maxId) and seat (bMinId/bMaxId) windows, as
	/// tested by HasNb and HasPy.
	/// </summary>
	public int minId, maxId, bMinId, bMaxId;
	/// <summary>
	/// Each flag, while set, makes the next matching prev/next page reply call NoticeUi.Unact and
	/// clear it.
	/// </summary>
	public bool isPrevBan, isNextBan, bIsPrevBan, bIsNextBan;
	/// <summary>
	/// Ids from the "ps" list of each neighbour page, queued in arrival order.
	/// </summary>
	public Queue<string> passers = new Queue<string>();

	/// <summary>
	/// Every loaded house by number, including closed or empty ones; later pages overwrite the same
	/// numbers.
	/// </summary>
	private Dictionary<int, User> num_nbs = new Dictionary<int, User>();
	/// <summary>
	/// Only houses in UserState.Live with a non-empty sId, so GetNbById finds inhabited houses
	/// only.
	/// </summary>
	private Dictionary<string, User> id_nbs = new Dictionary<string, User>();
	/// <summary>
	/// Time of the last full neighbour page; negative infinity makes the first freshness check in
	/// InitNb fail.
	/// </summary>
	private float prevNbTime = float.NegativeInfinity;
	private Dictionary<int, User> bNum_nbs = new Dictionary<int, User>();
	private float prevPyTime = float.NegativeInfinity;
	/// <summary>
	/// Half page lengths, 15 and 18, used to centre the first page on the entry house: for house
	/// 100, ReqNb asks from 86, giving 86..115.
	/// </summary>
	private int nbHLen = NB_LEN / 2, pyHLen = PY_LEN / 2;
	/// <summary>
	/// Seat range taken from UID_MIN/UID_MAX of a current-page reply; both start at 0, so IsValidPy
	/// accepts only 0 until such a reply arrives.
	/// </summary>
	private int bMinFindId, bMaxFindId;
	/// <summary>
	/// Set while a prev/next page request is out, so walking does not send it twice; the reply
	/// clears it.
	/// </summary>
	private bool isPrevNb, isNextNb, bIsPrevNb, bIsNextNb;

	/// <summary>
	/// allFrds holds every friend, sorted; filterFrds holds the in-game subset; currFrds points at
	/// one of them or is null.
	/// </summary>
	private List<User> allFrds = new List<User>();
	private List<User> filterFrds = new List<User>();
	private List<User> currFrds;
	/// <summary>
	/// Lookup by game id (sId) and by platform id (platId); _AddFrd and _DelFrd keep both maps in
	/// step with allFrds.
	/// </summary>
	private Dictionary<string, User> yxId_frds = new Dictionary<string, User>();
	private Dictionary<string, User> platId_frds = new Dictionary<string, User>();
	private float prevFrdTime = float.NegativeInfinity;
	/// <summary>
	/// Platform friends saved by DoCheckFrd so DoFrd can merge them again after a later full
	/// reload.
	/// </summary>
	private User[] frdsNotInGame;
	private List<User> m_blackList = new List<User>();

	public BagItem m_selectItem;

	/// <summary>
	/// Set while a visit is pending; VisitUser refuses new visits until RealVst or a failed DoVst
	/// clears it.
	/// </summary>
	private bool isVst;
	/// <summary>
	/// Time of the last successful visit reply per user id.
	/// </summary>
	private Dictionary<string, float> prevVstTimes = new Dictionary<string, float>();

	#region 构造及初始化

	private ParkMgr() { }
	static ParkMgr _i;
	public static ParkMgr i
	{
		get
		{
			// Lazily creates the instance; after LogoutGC the next access builds an empty one.
			if (_i == null) _i = new ParkMgr();
			return _i;
		}
	}
	public static void LogoutGC()
	{
		// The static sets outlive the instance, so they are cleared by hand here.
		_i = null;
		vstNbs.Clear();
		beFrds.Clear();
	}

	/// <summary>Friends shown, plus the invite slot off the 91 platform.</summary>
	public int frdCnt
	{
		get
		{
			// Example: 3 friends shown gives 3 on the 91 platform and 4 elsewhere; HasFrd accepts
			// index 3 there while GetFrd returns null for it.
			int n = currFrds == null ? 0 : currFrds.Count;
			return SwithPlat.Is91Plat() ? n : n + 1;
		}
	}

	/// <summary>Blacklisted users, plus one slot.</summary>
	public int blacklistLength
	{
		// GetBlacklist returns null for the last index, which HasBlackList still accepts.
		get { return m_blackList.Count + 1; }
	}

	#endregion

	#region 判定

	public bool HasNb(int id)
	{
		return minId <= id && id <= maxId;
	}

	public bool HasPy(int id)
	{
		return bMinId <= id && id <= bMaxId;
	}

	/// <summary>A seat number the beauty street has.</summary>
	public bool IsValidPy(int id)
	{
		return bMinFindId <= id && id <= bMaxFindId;
	}

	public User GetNbByNum(string num)
	{
		// Returns null when CommonUtils.IsEmpty or CommonUtils.StrContainChar says so; other text
		// goes to Int32.Parse, which throws on text it cannot read or on overflow.
		if (CommonUtils.IsEmpty(num) || CommonUtils.StrContainChar(num)) return null;
		return GetNbByNum(Int32.Parse(num));
	}
	public User GetPyByNum(string num)
	{
		if (CommonUtils.IsEmpty(num) || CommonUtils.StrContainChar(num)) return null;
		return GetPyByNum(Int32.Parse(num));
	}
	public User GetNbByNum(int num)
	{
		return num_nbs.ContainsKey(num) ? num_nbs[num] : null;
	}
	public User GetPyByNum(int num)
	{
		return bNum_nbs.ContainsKey(num) ? bNum_nbs[num] : null;
	}

	public User GetNbById(string id)
	{
		// Only inhabited houses are in id_nbs, so the owner of a closed house is not found here.
		return id != null && id_nbs.ContainsKey(id) ? id_nbs[id] : null;
	}

	/// <summary>The neighbour with house number sNum runs a gacha box.</summary>
	public bool hasBox(string sNum)
	{
		User u = GetNbByNum(sNum);
		return u != null && !CommonUtils.IsEmpty(u.boxId);
	}

	/// <summary>
	/// Returns true only on the first visit to id this session, and only then raises popu on the
	/// cached neighbour, so repeat visits don't count twice locally.
	/// </summary>
	private bool AddVstNb(string id)
	{
		bool b = vstNbs.Add(id);
		if (b)
		{
			User user = GetNbById(id);
			if (user != null) ++user.popu;
		}
		return b;
	}

	public bool HasFrd(int idx)
	{
		return -1 < idx && idx < frdCnt;
	}

	public bool HasBlackList(int idx)
	{
		return -1 < idx && idx < blacklistLength;
	}

	private bool IsInBlackList(string strID)
	{
		return GetUserFromBlacklistByID(strID) != null;
	}

	public bool HasFrdByYxId(string id)
	{
		// Null and empty ids count as no friend, so GetFrdByYxId returns null for them.
		return !String.IsNullOrEmpty(id) && yxId_frds.ContainsKey(id);
	}
	private bool HasFrdByPlatId(string id)
	{
		return id != null && platId_frds.ContainsKey(id);
	}

	#endregion

	#region 获取

	public User GetFrd(int idx)
	{
		// Out-of-range indexes, including the extra slot frdCnt counts, return null.
		return currFrds != null && -1 < idx && idx < currFrds.Count ? currFrds[idx] : null;
	}

	public User GetBlacklist(int idx)
	{
		return -1 < idx && idx < m_blackList.Count ? m_blackList[idx] : null;
	}

	public User GetFrdByYxId(string id)
	{
		return HasFrdByYxId(id) ? yxId_frds[id] : null;
	}
	private User GetFrdByPlatId(string id)
	{
		return HasFrdByPlatId(id) ? platId_frds[id] : null;
	}
	/// <summary>
	/// Linear scan by numeric id over the shown list; -1 when no list is chosen or no match.
	/// </summary>
	public int GetFrdIdx(int id)
	{
		if (currFrds == null) return -1;
		for (int k = 0; k < currFrds.Count; k++)
		{
			if (currFrds[k].nId == id) return k;
		}
		return -1;
	}

	public User GetUserFromBlacklistByID(string strID)
	{
		foreach (User u in m_blackList)
		{
			if (u.sId == strID) return u;
		}
		return null;
	}

	public User GetUser(string id)
	{
		// Friends win over neighbours when both hold the same id.
		return GetFrdByYxId(id) ?? GetNbById(id);
	}

	#endregion

	#region 好友相关

	private void AddFrd(JSONObject jo)
	{
		AddFrd(ParseUsers(jo));
	}
	private static User[] ParseUsers(JSONObject jo)
	{
		// A reply without "d" gives an empty array, so AddFrd and AddBlackList return early.
		ArrayList userArr = jo.GetRecd<ArrayList>("d");
		if (userArr == null) return new User[0];
		User[] us = new User[userArr.Count];
		for (int k = 0; k < userArr.Count; k++) us[k] = new User(userArr[k]);
		return us;
	}
	private void AddFrd(params User[] us)
	{
		// Each user leaves the blacklist as it becomes a friend; sorting and the UI refresh happen
		// once per batch.
		if (us == null || us.Length == 0) return;
		foreach (User u in us)
		{
			_AddFrd(u);
			_DelFromBlacklist(u);
		}
		allFrds.Sort();
		UpdFrd();
	}
	private void _AddFrd(User u)
	{
		// A friend already held under u's platform id is replaced by u, unless u is keyed by its
		// own platform id (sId equals platId).
		User uPlatched = GetFrdByPlatId(u.platId);
		if (uPlatched != null)
		{
			if (u.sId == u.platId) return;              // 不然会一直提示增加好友
			_DelFrd(uPlatched);
		}
		// A duplicate game id is ignored with a warning, and its id stays in beFrds.
		if (HasFrdByYxId(u.sId))
		{
			Debug.LogWarning(String.Format("[ParkMgr._AddFrd] Existing. id: {0}, nick: {1}", u.sId, u.uNick));
			return;
		}
		allFrds.Add(u);
		if (u.sId != null) yxId_frds[u.sId] = u;
		if (!String.IsNullOrEmpty(u.platId))
		{
			platId_frds[u.platId] = u;
			// Once a platform friend is an in-game friend, its platform id goes to
			// PlatData.DelFrd.
			IPlatform.IPlat.PlatData.DelFrd(u.platId);
		}
		// Lets BeFrd ask for this id again after a later unfriend.
		if (u.sId != null) beFrds.Remove(u.sId);
	}

	private void _DelFromBlacklist(User u)
	{
		User blacker = GetUserFromBlacklistByID(u.sId);
		if (blacker == null) return;
		m_blackList.Remove(blacker);
		UpdateBlackList();
	}

	private void AddBlackList(User[] us)
	{
		// Users already listed (same sId) are skipped; both the blacklist and the friend views are
		// refreshed.
		if (us.Length == 0) return;
		foreach (User u in us)
		{
			if (!IsInBlackList(u.sId)) m_blackList.Add(u);
		}
		m_blackList.Sort();
		UpdateBlackList();
		UpdFrd();
	}

	public void DelFrd(object param)
	{
		// Takes an object so it can be a UI callback; the friend is removed locally at once,
		// without waiting for the server.
		User u = param as User;
		ReqDelFrd(u.sId);
		_DelFrd(u);
		UpdFrd();
	}

	public void DelFromBlackListt(object param)
	{
		// Removed locally at once; when DealDelBlackListRS later looks the id up it finds nothing
		// and returns.
		User u = param as User;
		SendDelBlackListRQ(u.sId);
		m_blackList.Remove(u);
		UpdateBlackList();
	}

	private void _DelFrd(User u)
	{
		// Matches by sId, so another User object for the same id is removed too.
		allFrds.RemoveAll(x => x.sId == u.sId);
		filterFrds.RemoveAll(x => x.sId == u.sId);
		if (u.sId != null) yxId_frds.Remove(u.sId);
		if (!String.IsNullOrEmpty(u.platId)) platId_frds.Remove(u.platId);
	}
	private void UpdFrd()
	{
		NbInfo.iUpdFrd();
		Friend.iUpdFrd();
	}

	private void UpdateBlackList()
	{
		Friend.UpdateBlackList();
	}

	public void FilterFrdByInGame()
	{
		// Rebuilds the in-game subset but leaves currFrds alone; SwitchFilterFrd(true) is needed
		// to show it. AddFrd does not add to this list.
		filterFrds.Clear();
		foreach (User u in allFrds)
		{
			if (u.isInGame) filterFrds.Add(u);
		}
		Debug.Log("[ParkMgr.FilterFrdByInGame] Filter count: " + filterFrds.Count);
	}
	public void ClearFilterFrd()
	{
		filterFrds.Clear();
		// With currFrds null, frdCnt counts only the extra slot off the 91 platform.
		currFrds = null;
	}
	public void SwitchFilterFrd(bool isFilter)
	{
		currFrds = isFilter ? filterFrds : allFrds;
	}

	/// <summary>Asks for the friend list and the blacklist, unless the list is fresh.</summary>
	public void InitFrd(SimpleCall Callback)
	{
		// Within Constants.frdUpdTime the callback runs at once and nothing is sent.
		if (Time.time < prevFrdTime + Constants.frdUpdTime)
		{
			if (Callback != null) Callback();
			return;
		}
		prevFrdTime = Time.time;                        // 请求中的列表也算新的, 不重复请求
		// Both requests carry the same Callback, and only page 1 of each list passes it on, so it
		// runs twice: once per list.
		ReqFrd(1, Callback);
		SendBlackListRQ(1, Callback);
	}
	public void BeFrd(string id)
	{
		if (allFrds.Count >= MaxFriendCount)
		{
			TipDlg.i.AlertMsg(string.Format(LocalLang.FRIEND_COUNT_REACH_MAX, MaxFriendCount));
			return;
		}
		// The notice appears on every call, even for an id already requested.
		NoticeUi.iNote(LocalLang.Park.beFrd);
		// 每个id一次会话只请求一次
		if (beFrds.Add(id))
		{
			// The request and the TaskManager progress happen only on the first call for an id.
			ReqBeFrd(id);
			TaskManager.TaskExecute(22, 1);
		}
	}

	#endregion

	#region 邻居及美容院

	/// <summary>Loads the neighbours around the park's entry house, then enters the park.</summary>
	public void InitNb()
	{
		if (Park.initRoomId < 1)
		{
			// Falls back to the player's own house number, or 1 without one.
			Park.initRoomId = DataFactory.MyUserData.plate > 0 ? DataFactory.MyUserData.plate : 1;
		}
		int id = Park.initRoomId;
		// Reuse needs a window wider than one page: after load at 100 (86..115), one prev page and
		// one next page widen it to 56..145, which covers 70..130.
		if (minId <= id - NB_LEN && id + NB_LEN <= maxId && Time.time < prevNbTime + Constants.pyUpdTime)
		{
			Park.iEnterPark();
			return;
		}
		// The window shrinks to the entry house and the caches empty before the page is asked for,
		// so the reply rebuilds them.
		minId = maxId = id;
		isMin = isMax = false;
		num_nbs.Clear();
		id_nbs.Clear();
		DarkUi.i.isAct = true;
		ReqNb(id - nbHLen + 1, ProtocolConstants.UserData.NB_CURR);
	}

	/// <summary>Loads the seats around the beauty street's entry seat, then enters it.</summary>
	public void InitPy()
	{
		if (Park.bInitRoomId < 1)
		{
			// FixPyPosi gets the player's own seat or 1, and bInitRoomId is read after it.
			Park.FixPyPosi(DataFactory.MyUserData.butyNum > 0 ? DataFactory.MyUserData.butyNum : 1);
		}
		InitPy(Park.bInitRoomId);
	}

	private void InitPy(int id)
	{
		// Same reuse rule as InitNb, with CatParkUnit.B_ROOM_CNT as the margin and
		// Constants.pyUpdTime as the freshness time.
		if (bMinId <= id - CatParkUnit.B_ROOM_CNT && id + CatParkUnit.B_ROOM_CNT <= bMaxId && Time.time < prevPyTime + Constants.pyUpdTime)
		{
			Park.iEnterButy();
			return;
		}
		bMinId = bMaxId = id;
		bIsMin = bIsMax = false;
		bNum_nbs.Clear();
		DarkUi.i.isAct = true;
		ReqPy(id - pyHLen + 1, ProtocolConstants.UserData.NB_CURR);
	}

	/// <summary>Goes to a seat of the beauty street.</summary>
	public void FindPy(int id)
	{
		Park.FixPyPosi(id);
		// Inside the beauty street the seats reload around id; elsewhere Park.Act switches to it.
		if (Park.i != null && Park.loc == Locale.Buty) InitPy(id);
		else Park.Act(Locale.Buty);
	}

	public void UpdPrevNbPy(int id)
	{
		// Locales other than Park and Buty do nothing.
		switch (Park.loc)
		{
			case Locale.Park: UpdPrevNb(id); break;
			case Locale.Buty: UpdPrevPy(id); break;
		}
	}
	private void UpdPrevNb(int id)
	{
		// Example: with minId 86, id 120 returns (86 < 90) but id 110 asks for the page from 56
		// (86 - 30).
		if (isPrevNb || isMin || minId < id - NB_LEN) return;
		isPrevNb = true;
		ReqNb(minId - NB_LEN, ProtocolConstants.UserData.NB_PREV);
	}
	private void UpdPrevPy(int id)
	{
		// Same rule as UpdPrevNb with PY_LEN seats.
		if (bIsPrevNb || bIsMin || bMinId < id - PY_LEN) return;
		bIsPrevNb = true;
		ReqPy(bMinId - PY_LEN, ProtocolConstants.UserData.NB_PREV);
	}

	public void UpdNextNbPy(int id)
	{
		switch (Park.loc)
		{
			case Locale.Park: UpdNextNb(id); break;
			case Locale.Buty: UpdNextPy(id); break;
		}
	}
	private void UpdNextNb(int id)
	{
		// Example: with maxId 115, id 80 returns (115 > 110) but id 90 asks for the page from 116.
		if (isNextNb || isMax || maxId > id + NB_LEN) return;
		isNextNb = true;
		ReqNb(maxId + 1, ProtocolConstants.UserData.NB_NEXT);
	}
	private void UpdNextPy(int id)
	{
		// Same rule as UpdNextNb with PY_LEN seats.
		if (bIsNextNb || bIsMax || bMaxId > id + PY_LEN) return;
		bIsNextNb = true;
		ReqPy(bMaxId + 1, ProtocolConstants.UserData.NB_NEXT);
	}

	/// <summary>The player's own house changed to another room type.</summary>
	public void UpdMyRoom(int room)
	{
		if (me == null) return;
		me.room = room;
		Park.iUpdUnit();
	}
	public void UpdIInter(int delta)
	{
		if (me == null) return;
		me.inter += delta;
	}

	/// <summary>Spends one ticket on the beauty seat of u.</summary>
	public void VoteButy(User u, Transform room)
	{
		// Level gate first, then tickets; the ticket check is skipped when BaseData.IsBtyNew is
		// set.
		if (DataFactory.MyUserData.level < Constants.butyVoteLv)
		{
			MsgConfirmUI.i.Alert("10216", Constants.butyVoteLv.ToString());
			return;
		}
		if (!BaseData.IsBtyNew && DataFactory.MyUserData.beautyCnt <= 0)
		{
			TipDlg.i.AlertMsg(LocalLang.LACK_OF_TICKETS_FOR_BEAUTY_HOUSE);
			return;
		}
		ReqVoteButy(u, room);
	}

	#endregion

	#region 小屋装饰 (公园中自己的小屋)

	public void MoveLeft() { MoveSlt(-MOVE_STEP, 0); }
	public void MoveRight() { MoveSlt(MOVE_STEP, 0); }
	/// <summary>
	/// Up raises v and down lowers it.
	/// </summary>
	public void MoveUp() { MoveSlt(0, MOVE_STEP); }
	public void MoveDown() { MoveSlt(0, -MOVE_STEP); }

	/// <summary>h is the column, v the row of the selected decoration.</summary>
	private void MoveSlt(int dh, int dv)
	{
		if (m_selectItem == null || Park.i == null) return;
		// Coordinates are clamped at 0 only; the bag is updated before the house is redrawn.
		m_selectItem.h = Math.Max(0, m_selectItem.h + dh);
		m_selectItem.v = Math.Max(0, m_selectItem.v + dv);
		BagMgr.i.PlaceItem(m_selectItem);
		Park.i.DecorateMyHouse(m_selectItem);
	}

	#endregion

	#region 来访

	private void RealVst(string id, object param)
	{
		UserData uData = DataFactory.GetData<UserData>(id);
		// Called as the VisitCall from DoVst, or straight from VisitUser for a recent visit; the
		// view moves to the visited user's house number first.
		Park.FixNbPosi(uData.plate);
		Global.i.IsMyRoom = false;
		DataFactory.VisitUserId = id;
		Global.i.isForceCam = true;
		House.i.EnterDownStairs();
		// Ends the pending visit that VisitUser started.
		isVst = false;
		AchieveManager.SendGetMsg(id);

		InterData inData = InterMng.Instance.GetInterData(DataFactory.MyUserId, id);
		// When the InterData for this pair has no dbData, a "tu" message is sent for it.
		if (!inData.dbData)
		{
			InterMng.Instance.SendMsg("9", "tu", id);
		}
	}

	/// <summary>Goes to the home of user id; false when a visit is running or going out is forbidden.</summary>
	public bool VisitUser(string id)
	{
		if (isVst || Global.i.IsForbidOut()) return false;
		// Blocked both ways: the user is in the player's blacklist, or the last visit reply set
		// black to "1".
		if (IsInBlackList(id))
		{
			MsgConfirmUI.i.Alert("10261");
			return false;
		}
		UserData userData = DataFactory.GetData<UserData>(id);
		if (userData != null && userData.black == "1")
		{
			MsgConfirmUI.i.Alert("10261");
			return false;
		}
		// Set before either path; the direct path clears it again right away through RealVst.
		isVst = true;
		// 刚拜访过的用户直接进入
		if (prevVstTimes.ContainsKey(id) && Time.time - prevVstTimes[id] < Constants.vstUpdTime)
		{
			// Uses the UserData cached by the last visit reply instead of asking again.
			RealVst(id, id);
			SettleMgr.ReqSettleTime(id);
			return true;
		}
		// AddVstNb runs before the request, so the local popu bump happens even if the visit then
		// fails.
		ReqVst(id, AddVstNb(id), RealVst, id);
		DarkUi.i.isAct = true;
		if (ScreenShot.InScreenShot()) ScreenShot.Hide();
		AchieveData.AddValAndSendMsg("1", 1);
		return true;
	}

	private string ParseVst(JSONObject jo)
	{
		// The visited id comes from the sent message, not from the reply.
		string id = jo.GetSend<string>("i");
		UserData uData = DataFactory.GetData<UserData>(id);
		// Each reply section is parsed into the cached UserData for id, which RealVst and later
		// visits read.
		UserDataAction.ParseVisitUserData(uData, jo.GetRecd<Hashtable>("d"));
		UserDataAction.ParseUserPropData(uData, jo.GetRecd<Hashtable>("upda"));
		// the visited player's tree (the yard's tree panel shows it)
		UserDataAction.ParseTreeData(uData, jo.GetRecd<Hashtable>("upda"));
		UserDataAction.ParseDogData(uData, jo.GetRecd<ArrayList>("dd"));
		UserDataAction.ParseCareDogData(uData, jo.GetRecd<ArrayList>("dcared"));
		if (jo.RecdHasKey("black"))
			uData.black = jo.GetRecd<string>("black");
		if (jo.RecdHasKey("familyListData"))
		{
			Hashtable familyInfo = jo.GetRecd<Hashtable>("familyListData");
			// The family name arrives Base64 encoded.
			uData.familyName = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(familyInfo, "name"));
		}
		//用visit消息的消息体给背包解析
		BagMgr.i.waitData = jo.GetRecd<ArrayList>("bd");
		// Runs after waitData is set, so it reads this reply's "bd".
		BagMgr.i.ParseData(id);
		return id;
	}

	#endregion

	#region 请求

	private void ReqNb(int id, string type)
	{
		ReqPage(ProtocolConstants.UserData.CMD_NB, id, type);
	}
	private void ReqPy(int id, string type)
	{
		ReqPage(ProtocolConstants.UserData.CMD_BUTY_PY, id, type);
	}
	// a page (type: the current one, the one before or after) of houses (CMD_NB) or beauty seats
	// (CMD_BUTY_PY) from id on
	private void ReqPage(string cmd, int id, string type)
	{
		JSONObject jo = new JSONObject();
		jo.Add("m", ProtocolConstants.UserData.MSG_VAL);
		jo.Add("cmd", cmd);
		// Ids below 1 are sent as 1: asking for the page before minId 20 sends -10, which becomes
		// 1, and DoNb then sets isMin.
		jo.Add("i", Math.Max(1, id));
		jo.Add("nt", type);
		GameUtils.SendMsg(jo);
	}
	private void ReqFrd(int cnt, SimpleCall Callback)
	{
		ReqList(ProtocolConstants.UserData.CMD_FRD, cnt, Callback);
	}
	private void SendBlackListRQ(int cnt, SimpleCall Callback)
	{
		ReqList(ProtocolConstants.UserData.CMD_GET_BLACKLIST, cnt, Callback);
	}
	// page cnt (from 1) of the friend list (CMD_FRD) or the blacklist (CMD_GET_BLACKLIST)
	private void ReqList(string cmd, int cnt, SimpleCall Callback)
	{
		JSONObject jo = new JSONObject();
		jo.Add("m", "u");
		jo.Add("cmd", cmd);
		// "rc" is the 1-based page number, and DoFrd/DealBlackListRS read it back to decide
		// whether to clear the list.
		jo.Add("rc", cnt);
		jo.JustAdd("SimpleCall", Callback);
		GameUtils.SendMsg(jo);
	}
	private void ReqBeFrd(string id)
	{
		GameUtils.SendMsg("u", ProtocolConstants.UserData.CMD_BE_FRD, "i", id);
	}
	private void ReqDelFrd(string id)
	{
		GameUtils.SendMsg("u", ProtocolConstants.UserData.CMD_DEL_FRD, "i", id);
	}
	private void SendDelBlackListRQ(string strID)
	{
		GameUtils.SendMsg("u", ProtocolConstants.UserData.CMD_DEL_BLACKLIST, "i", strID);
	}
	private void ReqVst(string id, bool is1st, VisitCall Callback, object param)
	{
		JSONObject jo = new JSONObject();
		jo.Add("m", "u");
		jo.Add("cmd", ProtocolConstants.UserData.CMD_VST);
		jo.Add("i", id);
		// True only on the first visit to id this session.
		jo.Add("vr", is1st);
		jo.Add("client_flag", "200");
		jo.JustAdd("VisitCall", Callback);
		jo.JustAdd("object", param);
		GameUtils.SendMsg(jo);
	}

	public void ReqNbInfo(string id, SimpleMsgCall Callback)
	{
		JSONObject jo = new JSONObject();
		jo.Add("m", "u");
		jo.Add("cmd", ProtocolConstants.UserData.CMD_NB_INFO);
		jo.Add("i", id);
		// DoNbInfo passes the whole reply to this callback.
		jo.JustAdd("SimpleMsgCall", Callback);
		GameUtils.SendMsg(jo);
	}

	/// <summary>Moves into (or buys) the house of the given User.</summary>
	public void ReqLive(object user)
	{
		User u = user as User;
		JSONObject jo = new JSONObject();
		jo.Add("m", "u");
		jo.Add("cmd", ProtocolConstants.UserData.CMD_LIVE);
		// "i" is the house number as a string; the target User rides along for DoLive.
		jo.Add("i", u.sNum);
		// 已有房子为搬家, 否则为首次入住
		jo.Add("lt", me != null);
		// DoLive reads this User back to swap house entries or to report the owner.
		jo.JustAdd("User", u);
		GameUtils.SendMsg(jo);
	}

	/// <summary>param: { care kind ("c_on", "c_off", "c_all", "c_o_o"), user id, GameData }.</summary>
	public void ReqCareDog(object param)
	{
		object[] arr = param as object[];
		JSONObject jo = new JSONObject();
		jo.Add("m", "u");
		jo.Add("cmd", ProtocolConstants.UserData.CMD_CARE_DOG);
		// Indexes 0..2 follow the summary; GameData rides along so DoCareDog can name the dog and
		// update it.
		jo.Add("c_dog", arr[0]);
		jo.Add("i", arr[1]);
		jo.JustAdd("GameData", arr[2]);
		GameUtils.SendMsg(jo);
	}

	private void ReqVoteButy(User u, Transform room)
	{
		JSONObject jo = new JSONObject();
		jo.Add("m", "u");
		jo.Add("cmd", ProtocolConstants.UserData.CMD_BUTY_VOTE);
		jo.Add("b_k", u.bKey);
		jo.Add("b_n", u.bNum);
		// User and Transform ride along so DoVoteButy can update the seat's ticket count and
		// label.
		jo.JustAdd("User", u);
		jo.JustAdd("UnitRoom", room);
		GameUtils.SendMsg(jo);
	}

	#endregion

	#region 处理

	override public void DoProcess(JSONObject jo)
	{
		// Dispatch uses the sent "cmd"; any other command goes to AbstractBaseAction.DoProcess.
		switch (jo.GetSend<string>("cmd"))
		{
			case ProtocolConstants.UserData.CMD_VST: DoVst(jo); break;
			case ProtocolConstants.UserData.CMD_FRD: DoFrd(jo); break;
			case ProtocolConstants.UserData.CMD_NB: DoNb(jo); break;
			case ProtocolConstants.UserData.CMD_BE_FRD: DoBeFrd(jo); break;
			case ProtocolConstants.UserData.CMD_CHK_FRD: DoCheckFrd(jo); break;
			case ProtocolConstants.UserData.CMD_NB_INFO: DoNbInfo(jo); break;
			case ProtocolConstants.UserData.CMD_LIVE: DoLive(jo); break;
			case ProtocolConstants.UserData.CMD_CARE_DOG: DoCareDog(jo); break;
			case ProtocolConstants.UserData.CMD_BUTY_PY: DoPy(jo); break;
			case ProtocolConstants.UserData.CMD_BUTY_VOTE: DoVoteButy(jo); break;
			case ProtocolConstants.UserData.CMD_BUTY_ADD: DoButyAdd(jo); break;
			case ProtocolConstants.UserData.CMD_GET_BLACKLIST: DealBlackListRS(jo); break;
			case ProtocolConstants.UserData.CMD_DEL_BLACKLIST: DealDelBlackListRS(jo); break;
			default: base.DoProcess(jo); break;
		}
	}

	/// <summary>
	/// A page of neighbours. rm other than "0" means the street ends there: "dir" says on which
	/// side ("l", "r", "lr").
	/// </summary>
	private void DoNb(JSONObject jo)
	{
		string nt = jo.GetSend<string>("nt");
		// "dir" is read only when rm is not "0"; otherwise neither end is marked.
		bool isLR = jo.GetRecd<string>("rm") != "0";
		int usedMinId = 0, usedMaxId = 0;
		ArrayList ds = jo.GetRecd<ArrayList>("d");
		if (ds != null)
		{
			for (int k = 0; k < ds.Count; ++k)
			{
				User u = new User(ds[k]);
				// Entries with house number 0 are skipped.
				if (u.nNum == 0) continue;
				// Only a live house of the player becomes me.
				if (u.nId == DataFactory.MyUserNId && u.state == UserState.Live) me = u;
				// usedMinId/usedMaxId track the numbers actually returned, so an end page can trim
				// the window to them.
				if (usedMinId == 0 || u.nNum < usedMinId) usedMinId = u.nNum;
				if (u.nNum > usedMaxId) usedMaxId = u.nNum;
				num_nbs[u.nNum] = u;
				if (u.state == UserState.Live && !String.IsNullOrEmpty(u.sId)) id_nbs[u.sId] = u;
			}
		}
		string dir = isLR ? jo.GetRecd<string>("dir") : string.Empty;
		bool lEnd = dir == ProtocolConstants.UserData.END_MIN || dir == ProtocolConstants.UserData.END_BOTH;
		bool rEnd = dir == ProtocolConstants.UserData.END_MAX || dir == ProtocolConstants.UserData.END_BOTH;
		if (nt == ProtocolConstants.UserData.NB_CURR)
		{
			int from = Math.Max(1, jo.GetSend<int>("i"));
			// Example: from 86 with no end gives 86..115; if the right end is signalled and the
			// last house is 100, maxId becomes 100 and isMax is set.
			minId = lEnd && usedMinId > 0 ? usedMinId : from;
			maxId = rEnd && usedMaxId > 0 ? usedMaxId : from + NB_LEN - 1;
			// A page starting at 1 also counts as the street's start.
			isMin = lEnd || from == 1;
			isMax = rEnd;
			prevNbTime = Time.time;
			Park.iEnterPark();
		}
		else if (nt == ProtocolConstants.UserData.NB_PREV)
		{
			int from = Math.Max(1, jo.GetSend<int>("i"));
			// A prev page moves only the lower bound.
			minId = lEnd && usedMinId > 0 ? usedMinId : from;
			isMin = lEnd || from == 1;
			if (isPrevBan)
			{
				NoticeUi.Unact();
				isPrevBan = false;
			}
			isPrevNb = false;
		}
		else
		{
			// An end page with no users leaves maxId as it was; otherwise maxId grows by a full
			// NB_LEN.
			if (rEnd) { if (usedMaxId > 0) maxId = usedMaxId; isMax = true; }
			else maxId += NB_LEN;
			if (isNextBan)
			{
				NoticeUi.Unact();
				isNextBan = false;
			}
			isNextNb = false;
		}
		Debug.Log("[ParkMgr.DoNb] minId: " + minId + ", maxId: " + maxId + ", isMin: " + isMin + ", isMax: " + isMax);

		ArrayList psrs = jo.GetRecd<ArrayList>("ps");
		if (psrs != null)
		{
			// Items that aren't strings are queued as null.
			foreach (object str in psrs) passers.Enqueue(str as string);
		}
	}

	/// <summary>A page of beauty seats, same edges as DoNb.</summary>
	private void DoPy(JSONObject jo)
	{
		string nt = jo.GetSend<string>("nt");
		bool isLR = jo.GetRecd<string>("rm") != "0";
		int usedMinId = 0, usedMaxId = 0;
		ArrayList ds = jo.GetRecd<ArrayList>("d");
		string btyTop = jo.RecdHasKey("bty_t") ? jo.GetRecd<string>("bty_t") : null;
		if (ds != null)
		{
			for (int k = 0; k < ds.Count; ++k)
			{
				User u = new User(ds[k]);
				// Entries with seat number 0 or below are skipped.
				if (u.bNum <= 0) continue;
				// 置顶的第一名加一件衣服
				if (btyTop == ProtocolConstants.UserData.BTY_TOP_YES && u.bNum == 1 && u.bDog != null && !CommonUtils.IsEmpty(u.bDog.clothes)
					&& !u.bDog.clothes.Contains("10116003"))
				{
					// The Contains check keeps the item from being appended twice when the same
					// seat page arrives again.
					u.bDog.clothes = u.bDog.clothes + ",10116003";
				}
				// Unlike DoNb, bMe is set without a Live check.
				if (u.nId == DataFactory.MyUserNId) bMe = u;
				if (usedMinId == 0 || u.bNum < usedMinId) usedMinId = u.bNum;
				if (u.bNum > usedMaxId) usedMaxId = u.bNum;
				bNum_nbs[u.bNum] = u;
			}
		}
		string dir = isLR ? jo.GetRecd<string>("dir") : string.Empty;
		bool lEnd = dir == ProtocolConstants.UserData.END_MIN || dir == ProtocolConstants.UserData.END_BOTH;
		bool rEnd = dir == ProtocolConstants.UserData.END_MAX || dir == ProtocolConstants.UserData.END_BOTH;
		int from = Math.Max(1, jo.GetSend<int>("i"));
		if (nt == ProtocolConstants.UserData.NB_CURR)
		{
			bMinId = lEnd && usedMinId > 0 ? usedMinId : from;
			bMaxId = rEnd && usedMaxId > 0 ? usedMaxId : from + PY_LEN - 1;
			bIsMin = lEnd || from == 1;
			bIsMax = rEnd;
			// The seat range for IsValidPy changes only when the reply carries UID_MIN.
			if (jo.RecdHasKey(ProtocolConstants.UserData.UID_MIN))
			{
				bMinFindId = jo.GetRecd<int>(ProtocolConstants.UserData.UID_MIN);
				bMaxFindId = jo.GetRecd<int>(ProtocolConstants.UserData.UID_MAX);
			}
			prevPyTime = Time.time;
			Park.iEnterButy();
		}
		else if (nt == ProtocolConstants.UserData.NB_PREV)
		{
			bMinId = lEnd && usedMinId > 0 ? usedMinId : from;
			bIsMin = lEnd || from == 1;
			if (bIsPrevBan)
			{
				NoticeUi.Unact();
				bIsPrevBan = false;
			}
			bIsPrevNb = false;
		}
		else
		{
			if (rEnd) { if (usedMaxId > 0) bMaxId = usedMaxId; bIsMax = true; }
			else bMaxId = from + PY_LEN - 1;
			if (bIsNextBan)
			{
				NoticeUi.Unact();
				bIsNextBan = false;
			}
			bIsNextNb = false;
		}
		Debug.Log("[ParkMgr.DoPy] bMinId: " + bMinId + ", bMaxId: " + bMaxId + ", bIsMin: " + bIsMin + ", bIsMax: " + bIsMax);
	}

	/// <summary>Friend list pages: rm "0" means another page follows.</summary>
	private void DoFrd(JSONObject jo)
	{
		AchieveManager.ParseSomeTypeAchieve(jo);
		SimpleCall Callback = jo.GetSend<SimpleCall>("SimpleCall");
		int cnt = jo.GetSend<int>("rc");
		string rtn = jo.GetRecd<string>("rm");
		// Page 1 starts the list over; filterFrds is not cleared here.
		if (cnt == 1)
		{
			allFrds.Clear();
			yxId_frds.Clear();
			platId_frds.Clear();
		}
		AddFrd(jo);
		Debug.Log("[ParkMgr.DoFrd] frdUsers.Count: " + allFrds.Count + ", rtn: " + rtn);
		if (rtn == "0")
		{
			// Later pages carry no callback, so only page 1's reply runs it.
			ReqFrd(cnt + 1, null);
		}
		else
		{
			// The time is set only when the last page arrives.
			prevFrdTime = Time.time;
			// 最后一页后并入平台好友
			if (frdsNotInGame == null) IPlatform.IPlat.ChkPlatFrds();
			else AddFrd(frdsNotInGame);
		}
		// For page 1 this runs before later pages arrive, so the caller may see a partial list.
		if (Callback != null) Callback();
	}

	private void DealBlackListRS(JSONObject jo)
	{
		int cnt = jo.GetSend<int>("rc");
		string rtn = jo.GetRecd<string>("rm");
		SimpleCall Callback = jo.GetSend<SimpleCall>("SimpleCall");
		// Page 1 starts the blacklist over; later pages are asked for without a callback.
		if (cnt == 1) m_blackList.Clear();
		AddBlackList(ParseUsers(jo));
		if (rtn == "0") SendBlackListRQ(cnt + 1, null);
		if (Callback != null) Callback();
	}

	private void DealDelBlackListRS(JSONObject json)
	{
		// Removes by the sent id; a user already removed by DelFromBlackListt is not found.
		User u = GetUserFromBlacklistByID(json.GetSend<string>("i"));
		if (u == null) return;
		m_blackList.Remove(u);
		UpdateBlackList();
	}

	private void DoBeFrd(JSONObject jo)
	{
		// Only a success adds the friend and moves the friend view to them.
		if (jo.GetRecd<string>("rm") != "0") return;
		User u = new User(jo);
		AddFrd(u);
		Friend.iGo2TarById(u.nId);
	}

	private void DoCheckFrd(JSONObject jo)
	{
		AddFrd(jo);
		// Kept so DoFrd can add the platform friends again after a later reload.
		frdsNotInGame = IPlatform.IPlat.PlatData.GetFrds();
		AddFrd(frdsNotInGame);
		IPlatform.IPlat.PlatData.Gc();
	}

	private void DoVst(JSONObject jo)
	{
		VisitCall Callback = jo.GetSend<VisitCall>("VisitCall");
		object param = jo.GetSend<object>("object");
		// A blacklist flag in the reply fails the visit just like a non-zero rm.
		bool black = jo.RecdHasKey("black") && jo.GetRecd<string>("black") == ProtocolConstants.UserData.BLACK_YES;
		if (jo.GetRecd<string>("rm") != "0" || black)
		{
			// The overlay and isVst are reset so the player can try again.
			DarkUi.i.isAct = false;
			isVst = false;
			MsgConfirmUI.i.Alert("10259");
			return;
		}
		string id = ParseVst(jo);
		if (CommonUtils.IsEmpty(id)) return;
		// Lets VisitUser skip the request for this id within Constants.vstUpdTime.
		prevVstTimes[id] = Time.time;
		Callback(id, param);
	}

	private void DoNbInfo(JSONObject jo)
	{
		SimpleMsgCall Callback = jo.GetSend<SimpleMsgCall>("SimpleMsgCall");
		if (Callback != null) Callback(jo);
	}

	/// <summary>Moving into a house: the player's house number changes, the old one closes.</summary>
	private void DoLive(JSONObject jo)
	{
		User user = jo.GetSend<User>("User");
		if (jo.GetRecd<string>("rm") == "0")
		{
			// The alert shows the house number bought.
			MsgConfirmUI.i.Alert("10165", user.sNum);
			if (me == null)
			{
				// First house: me is built from the reply and given the bought house's number.
				me = new User(jo);
				me.sNum = user.sNum;                    // 入住所买的门牌
				me.nNum = user.nNum;
				num_nbs[me.nNum] = me;
				if (!CommonUtils.IsEmpty(me.sId)) id_nbs[me.sId] = me;
			}
			else
			{
				// 交换门牌: 新房是我, 旧房关闭
				num_nbs[user.nNum] = me;
				// Example: moving from house 12 to 40 puts me under 40 and the old User object
				// under 12; the old object is then marked Close.
				num_nbs[me.nNum] = user;
				me.Parse(user);
				user.state = UserState.Close;
			}
			// The plate is read after me.Parse(user) and is what InitNb uses as the fallback entry
			// house.
			DataFactory.MyUserData.plate = me.nNum;
			Park.iUpdUnit();
			NbInfo.iUnact();
		}
		else
		{
			Hashtable d = jo.GetRecd<Hashtable>("d");
			if (d == null)
			{
				MsgConfirmUI.i.Alert("10167");
				return;
			}
			// A failure reply with data updates the target house, which is reported as taken by
			// that owner.
			user.Parse(d);
			if (!CommonUtils.IsEmpty(user.sId)) id_nbs[user.sId] = user;
			MsgConfirmUI.i.Alert("10166", user.uNick, user.sNum);
			Park.iUpdUnit();
			NbInfo.iUnact();
		}
	}

	private void DoCareDog(JSONObject jo)
	{
		string type = jo.GetSend<string>("c_dog");
		GameData dData = jo.GetSend<GameData>("GameData");
		if (jo.GetRecd<string>("rm") != "0")
		{
			// Failures alert per kind; CARE_ONLY_ONE has no failure alert.
			switch (type)
			{
				case ProtocolConstants.UserData.CARE_ON: MsgConfirmUI.i.Alert("10196", dData.Name); break;
				case ProtocolConstants.UserData.CARE_OFF: MsgConfirmUI.i.Alert("10198", dData.Name); break;
				case ProtocolConstants.UserData.CARE_ALL: MsgConfirmUI.i.Alert("10200"); break;
			}
			return;
		}
		switch (type)
		{
			case ProtocolConstants.UserData.CARE_ON:
				MsgConfirmUI.i.Alert("10197", dData.Name);
				DataFactory.MyUserData.careDogDict[dData.key] = dData;
				dData.careId = DataFactory.MyUserNId;
				dData.careNm = DataFactory.OUserData.NickName;
				// The care end is written as local time plus 12 hours in the shown format.
				dData.careTime = CommonUtils.GetFormatDate(DateTime.Now.AddHours(12), "yyyy-MM-dd HH:mm:ss");
				Transform dog = DogMgr.i.GetDog(dData.key);
				if (dog != null) ItemFactory.DropExp(dog.position, 2, 3);
				if (jo.RecdHasKey("md"))
				{
					// The money balance is replaced by the reply's "rmb" value when "md" is
					// present.
					DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(jo.GetRecd<Hashtable>("md"), "rmb");
				}
				TaskManager.TaskExecute(43, 1);
				break;
			case ProtocolConstants.UserData.CARE_OFF:
				MsgConfirmUI.i.Alert("10199", dData.Name);
				DataFactory.MyUserData.DelCareGameData(dData.key);
				DataFactory.GetData<GameData>(dData.key).ResetCare();
				// 在狗主人家时保留狗
				if (Global.i.IsMyRoom || dData.UserId != DataFactory.VisitUserId)
				{
					InfoUi.Unact();
					InterUI.UnactAll();
					DogMgr.i.GcDog(dData.key);
				}
				break;
			case ProtocolConstants.UserData.CARE_ALL:
				MsgConfirmUI.i.Alert("10201");
				// The sent "i" is parsed to the numeric care id; each of the player's dogs cared
				// by it is reset, and the selection ends on the last such dog.
				int careNId = CommonUtils.ParseInt(jo.GetSend<string>("i"));
				foreach (GameData d in DataFactory.MyUserData.dogDict.Values)
				{
					if (d.isCared && d.careId == careNId)
					{
						d.ResetCare();
						DogMgr.mySltName = d.key;
						DogMgr.myNowActName = d.key;
					}
				}
				break;
			case ProtocolConstants.UserData.CARE_ONLY_ONE:
				GameData careDog = DataFactory.GetData<GameData>(dData.key);
				// The cached GameData for the key is reset and stored again in dogDict under
				// dData.dogId.
				careDog.ResetCare();
				MsgConfirmUI.i.Alert("10231", careDog.Name);
				DogMgr.mySltName = careDog.key;
				DogMgr.myNowActName = careDog.key;
				DataFactory.MyUserData.dogDict[dData.dogId] = careDog;
				break;
		}
	}

	private void DoVoteButy(JSONObject jo)
	{
		if (jo.GetRecd<string>("rm") != "0")
		{
			// Failure reason "rt" of "2" picks a different alert.
			MsgConfirmUI.i.Alert(jo.RecdHasKey("rt") && jo.GetRecd<string>("rt") == "2" ? "10251" : "10215");
			return;
		}
		User u = jo.GetSend<User>("User");
		Transform room = jo.GetSend<Transform>("UnitRoom");
		string tkt = jo.GetRecd<string>("b_t");
		if (jo.RecdHasKey("md"))
		{
			DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(jo.GetRecd<Hashtable>("md"), "rmb");
		}
		if (jo.RecdHasKey("all_bty_vote_cnt"))
		{
			DataFactory.MyUserData.allBtyVoteCnt = jo.GetRecd<int>("all_bty_vote_cnt");
		}
		u.bTkt = CommonUtils.ParseInt(tkt);
		CatUnitRoom uRoom = room == null ? null : room.GetComponent<CatUnitRoom>();
		// The label changes only if the room still shows the same seat number, since rooms are
		// named by seat.
		if (uRoom != null && uRoom.name == u.bNum.ToString())
		{
			uRoom.tktNum.text = LocalLang.Park.bTkt + tkt;
		}
		if (!BaseData.IsBtyNew)
		{
			// Tickets are counted down only in the old mode, and the alert shows only while the
			// count is not negative.
			DataFactory.MyUserData.beautyCnt--;
			if (DataFactory.MyUserData.beautyCnt >= 0)
			{
				UserUi.i.UpdButyTicket();
				MsgConfirmUI.i.Alert("10214", tkt, DataFactory.MyUserData.beautyCnt.ToString());
			}
		}
		if (DogMgr.i.iDog != null) ItemFactory.DropCoin(DogMgr.i.iDog.position);
	}

	/// <summary>A pet signed up for the contest: the seats are shown anew at the seat the reply gives (b_n).</summary>
	private void DoButyAdd(JSONObject jo)
	{
		if (jo.GetRecd<string>("rm") != "0")
		{
			TipDlg.i.AlertMsg(LocalLang.CONTROL_FAILED);
			return;
		}
		DataFactory.MyUserData.butyNum = jo.GetRecd<int>(ProtocolConstants.UserData.BUTY_NUM);
		// Clearing the time stops InitPy from reusing the old seat window, so FindPy reloads
		// around the new seat.
		prevPyTime = float.NegativeInfinity;
		FindPy(DataFactory.MyUserData.butyNum);
	}

	#endregion
}
