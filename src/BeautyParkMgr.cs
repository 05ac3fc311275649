/*
 * Keeps the client-side state for a set of numbered houses: paged user lists for the nb and py
 * views, the player's friends and blacklist, visits to other users, and house voting. The class is
 * a lazily created singleton reached through i, and LogoutGC drops the instance while the static
 * sets vstNbs and beFrds keep their contents. Public methods build JSONObject requests and send
 * them with GameUtils.SendMsg, attaching callbacks and context objects with JustAdd. The Do and
 * Deal handlers read those values back with GetSend, read the reply fields with GetRecd, and
 * update the caches. Timestamps such as prevFrdTime, prevPyTime and the per-user visit times let
 * repeated calls reuse recent data instead of sending another request.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class BeautyParkMgr : AbstractBaseAction
{
	/// <summary>
	/// BeFrd compares allFrds.Count against this before sending a friend request, and the same
	/// value fills the alert text.
	/// </summary>
	public static int MaxFriendCount = 500;
    /// <summary>
    /// House entries parsed from "bty_data" by DoGetMsg and DoAddMsg, ordered by sign-up id, or by
    /// tickets in IsByRcd mode. The house-index lookups treat positions in this list as 1-based.
    /// </summary>
    private List<BeautyHouseData> btyUserList = new List<BeautyHouseData>();
    /// <summary>
    /// Static, so it survives LogoutGC. AddVstNb uses it so that a user's popu is bumped, and "vr"
    /// is sent true, only on the first real visit to that id.
    /// </summary>
    private static HashSet<string> vstNbs = new HashSet<string>();
    /// <summary>
    /// Static set of ids with a pending friend request. BeFrd sends a request only when Add
    /// succeeds, and _AddFrd removes the id once that user becomes a friend.
    /// </summary>
    private static HashSet<string> beFrds = new HashSet<string>();
    /// <summary>
    /// DoNb stores each reply here under the request's "i" value, stamped with "g_m".
    /// </summary>
    private Dictionary<int, JSONObject> nbDict = new Dictionary<int, JSONObject>();
    /// <summary>
    /// Reply cache for ReqPy, keyed by the rounded id. An entry younger than Constants.pyUpdTime
    /// minutes is replayed through DoPy instead of sending a new request.
    /// </summary>
    private Dictionary<int, JSONObject> pyDict = new Dictionary<int, JSONObject>();
    /// <summary>
    /// Cleared by DoVoteButy when a failed vote reply carries rt "2".
    /// </summary>
    private bool canVote = true;
    public User me, bMe;
    public bool isMin, isMax, bIsMin, bIsMax;
    private int _min;
    public int minId { get { return _min; } set { _min = value; } }
    /// <summary>
    /// minId..maxId is the loaded nb window, inclusive, or 1..btyUserList.Count after a house-list
    /// reply. bMinId..bMaxId is the same window for py.
    /// </summary>
    public int maxId, bMinId, bMaxId;
    /// <summary>
    /// A ban flag is cleared, together with NoticeUi.Unact, when the reply for the matching
    /// previous or next page arrives.
    /// </summary>
    public bool isPrevBan, isNextBan, bIsPrevBan, bIsNextBan;
    /// <summary>
    /// isFind makes FindNb ignore further calls until UnlockOnReNet clears it.
    /// </summary>
    public bool isFind, bIsFind;
    /// <summary>
    /// Receives the strings from the "ps" array of each nb reply, in arrival order.
    /// </summary>
    public Queue<string> passers = new Queue<string>();

    /// <summary>
    /// Nb users keyed by nNum and by sId. DoNb adds an sId entry only for live users with a
    /// non-empty id; DoGetMsg, DoAddMsg and DoLive fill both maps as well.
    /// </summary>
    private Dictionary<int, User> num_nbs = new Dictionary<int, User>();
    private Dictionary<string, User> id_nbs = new Dictionary<string, User>();
    /// <summary>
    /// Time of the last "nc" nb reply. NegativeInfinity means no reply has been received yet.
    /// </summary>
    private float prevNbTime = float.NegativeInfinity;
    /// <summary>
    /// Py users keyed by bNum and by sId, filled by DoPy and cleared by InitPy before a fresh load.
    /// </summary>
    private Dictionary<int, User> bNum_nbs = new Dictionary<int, User>();
    private Dictionary<string, User> bId_nbs = new Dictionary<string, User>();
    /// <summary>
    /// InitPy skips its request while Time.time is within Constants.pyUpdTime of this value and the
    /// needed window is already loaded.
    /// </summary>
    private float prevPyTime = float.NegativeInfinity;
    /// <summary>
    /// Set by InitNbLen and InitPyLen: the page length, the rounding step for ids, and half the
    /// page length. For example, a length of 20 gives an hLen of 10.
    /// </summary>
    private int nbLen, pyLen, nbLenMod, pyLenMod, nbHLen, pyHLen;
    /// <summary>
    /// Range reported by the server in "idi" and "idm" on an "nc" reply. RdmNb picks its id inside
    /// the nb range, and IsValidNb tests against it.
    /// </summary>
    private int minFindId, maxFindId, bMinFindId, bMaxFindId;
    /// <summary>
    /// Last id passed to FindNb, so that FixNbPosi can be told whether the target changed.
    /// </summary>
    private int findId, bFindId;
    /// <summary>
    /// In-flight guards. Each is set when a previous or next page is requested and cleared by the
    /// matching DoNb or DoPy branch or by UnlockOnReNet, so at most one request per direction is
    /// pending.
    /// </summary>
    private bool isPrevNb, isNextNb, bIsPrevNb, bIsNextNb;

    /// <summary>
    /// Every friend, re-sorted after each AddFrd batch.
    /// </summary>
    private List<User> allFrds = new List<User>();
    /// <summary>
    /// The in-game subset of allFrds, rebuilt by FilterFrdByInGame.
    /// </summary>
    private List<User> filterFrds = new List<User>();
    /// <summary>
    /// Points at filterFrds or allFrds after SwitchFilterFrd. The index-based friend getters read
    /// only this list.
    /// </summary>
    private List<User> currFrds;
    /// <summary>
    /// Friend lookup by sId. Each sId maps to the same User object that is held in allFrds.
    /// </summary>
    private Dictionary<string, User> yxId_frds = new Dictionary<string, User>();
    private Dictionary<string, User> platId_frds = new Dictionary<string, User>();
    private float prevFrdTime = float.NegativeInfinity;
    /// <summary>
    /// Platform friends who are not in the game, kept from DoCheckFrd so that DoFrd can add them
    /// again after a later full reload.
    /// </summary>
    private User[] frdsNotInGame;

    public Locale loc;
    /// <summary>
    /// The item the Move methods act on. Each move fetches its scene object again into m_selectObj.
    /// </summary>
    public BagItem m_selectItem;
    private GameObject m_selectObj;
    /// <summary>
    /// Sorted after each AddBlackList. IsInBlackList matches entries by sId, while _AddBlackList
    /// and DealDelBlackListRS rely on User equality through Contains.
    /// </summary>
    private List<User> m_blackList;

    /// <summary>
    /// Set while a visit started by VisitUser is in progress. VisitUser refuses new visits until
    /// RealVst, a failed DoVst or UnlockOnReNet clears it.
    /// </summary>
    private bool isVst;
    /// <summary>
    /// Per-user times of the last visit replies. VisitData reads prevVstTimes for real visits and
    /// prevDataTimes for every other callback.
    /// </summary>
    private Dictionary<string, float> prevDataTimes = new Dictionary<string, float>();
    private Dictionary<string, float> prevVstTimes = new Dictionary<string, float>();

    /// <summary>
    /// Value of "bty_t" from the latest py reply, or null when the reply lacks it.
    /// </summary>
    public string btyTop;

    #region 构造及初始化

    private BeautyParkMgr() { }
    static BeautyParkMgr _i;
    /// <summary>
    /// The first access creates the instance and runs Init once. After LogoutGC, the next access
    /// builds a fresh instance with empty collections.
    /// </summary>
    public static BeautyParkMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new BeautyParkMgr();
                _i.Init();
            }
            return _i;
        }
    }
    /// <summary>
    /// Only the instance is dropped; the static sets vstNbs and beFrds keep their contents.
    /// </summary>
    public static void LogoutGC()
    {
        _i = null;
    }

    public int frdCnt
    {
        // Reads currFrds, so SwitchFilterFrd must have set it first. Unless SwithPlat.Is91Plat()
        // is true, one slot is counted beyond the real friends, so 3 friends give 4.
        get { return SwithPlat.Is91Plat() ? currFrds.Count : currFrds.Count + 1; }
    }
	
	
	// 黑名单总数，包含用场景填充出来的一名玩家
	public int blacklistLength
	{
		// Needs m_blackList to exist, which Init guarantees for an instance obtained through i.
		get{ return m_blackList.Count + 1; }
	}

    /// <summary>
    /// Replaces every collection and resets the throttling times to NegativeInfinity, so the first
    /// InitFrd and the first InitPy time check always send a request.
    /// </summary>
    private void Init()
    {
        // 美少年公园相关
        num_nbs = new Dictionary<int, User>();
        id_nbs = new Dictionary<string, User>();
        prevNbTime = float.NegativeInfinity;
        // 美少年小屋相关
        bNum_nbs = new Dictionary<int, User>();
        bId_nbs = new Dictionary<string, User>();
        prevPyTime = float.NegativeInfinity;
        // 好友列表相关
        allFrds = new List<User>();
        filterFrds = new List<User>();
        yxId_frds = new Dictionary<string, User>();
        platId_frds = new Dictionary<string, User>();
        prevFrdTime = float.NegativeInfinity;
        // 来访相关
        prevDataTimes = new Dictionary<string, float>();
        prevVstTimes = new Dictionary<string, float>();
        // 趣事相关
        passers = new Queue<string>();

        m_blackList = new List<User>();
    }

    #endregion

    #region 判定

    public void InitNbLen(int[] len)
    {
        // len[0] is the page length and len[1] the rounding step; for example, {20, 10} gives
        // nbHLen 10. This must run before any nb paging, because InitNb, UpdPrevNb and DoNb all
        // read these values.
        nbLen = len[0];
        nbLenMod = len[1];
        nbHLen = nbLen / 2;
    }
    public void InitPyLen(int[] len)
    {
        // Same layout as InitNbLen, feeding ModPyIdMust and the py paging in InitPy, UpdPrevPy and
        // DoPy.
        pyLen = len[0];
        pyLenMod = len[1];
        pyHLen = pyLen / 2;
    }

    public bool HasNb(int id)
    {
        // Inclusive test against the loaded window, so an id equal to minId or maxId counts as
        // present.
        return minId <= id && id <= maxId;
    }

    public bool HasPy(int id)
    {
        return bMinId <= id && id <= bMaxId;
    }

    public bool IsValidNb(int id)
    {
        // Inclusive test against the server-reported range from the last "nc" reply.
        return minFindId <= id && id <= maxFindId;
    }

    public bool IsValidPy(int id)
    {
        return minId <= id && id <= maxId;
    }

    public User GetNbByNum(string num)
    {
        // Strings that CommonUtils.StrContainChar flags give null before Int32.Parse is reached.
        // Int32.Parse would otherwise throw on text that is not a number.
        if (CommonUtils.StrContainChar(num)) return null;
        return GetNbByNum(Int32.Parse(num));
    }
    public User GetPyByNum(string num)
    {
        if (CommonUtils.StrContainChar(num)) return null;
        return GetPyByNum(Int32.Parse(num));
    }
    public User GetNbByNum(int num)
    {
        // A missing number yields null rather than a KeyNotFoundException.
        return num_nbs.ContainsKey(num) ? num_nbs[num] : null;
    }
    public User GetPyByNum(int num)
    {
        return bNum_nbs.ContainsKey(num) ? bNum_nbs[num] : null;
    }

    public User GetNbById(string id)
    {
        return id_nbs.ContainsKey(id) ? id_nbs[id] : null;
    }
    private bool AddVstNb(string id)
    {
        // HashSet.Add returns false for an id that is already present, so only the first visit
        // raises popu on the cached user, and the caller learns whether the visit is a first one.
        bool b = vstNbs.Add(id);
        if (b)
        {
            User user = GetNbById(id);
            if (user != null)
                ++user.popu;
        }
        return b;
    }

    public bool HasFrd(int idx)
    {
        // Accepts 0 to frdCnt - 1. On platforms where frdCnt adds an extra slot, the last index
        // passes here even though GetFrd returns null for it.
        return -1 < idx && idx < frdCnt;
    }
	
	public bool HasBlackList(int idx)
	{
		// Includes the extra slot counted in blacklistLength, so the index equal to
		// m_blackList.Count passes here while GetBlacklist returns null for it.
		return -1 < idx && idx < blacklistLength;
	}
	
	public bool IsInBlackList(string strID)
	{
		// A linear scan by sId; an empty list returns false at once.
		if( m_blackList.Count == 0 )
		{
			return false;	
		}
		
		foreach( User u in m_blackList )
		{
			if( u.sId == strID )
			{
				return true;	
			}
		}
		
		return false;
	}
	
	
    public bool HasFrdByYxId(string id)
    {
        // A null or empty id is rejected before the dictionary lookup, which would throw on null.
        return !String.IsNullOrEmpty(id) && yxId_frds.ContainsKey(id);
    }
    public bool IsFrdByYx(string id)
    {
        // Treats the player's own id as a friend as well.
        return id == DataFactory.MyUserId || HasFrdByYxId(id);
    }
    public bool HasFrdByPlatId(string id)
    {
        return id != null && platId_frds.ContainsKey(id);
    }

    #endregion

    #region 获取

    public User GetFrd(int idx)
    {
        // Returns null for any index outside currFrds, including the extra slot counted in frdCnt.
        return -1 < idx && idx < currFrds.Count ? currFrds[idx] : null;
    }
	
	public User GetBlacklist(int idx)
	{
		return  -1 < idx && idx < m_blackList.Count ? m_blackList[idx] : null;
	}

    public User GetFrdByYxId(string id)
    {
        return HasFrdByYxId(id) ? yxId_frds[id] : null;
    }
    private User GetFrdByPlatId(string id)
    {
        return HasFrdByPlatId(id) ? platId_frds[id] : null;
    }
    private int GetFrdIdx(string id)
    {
        // int.Parse throws on text that is not a number. The int overload returns the first
        // position in currFrds whose nId matches, or -1.
        return GetFrdIdx(int.Parse(id));
    }
    public int GetFrdIdx(int id)
    {
        for (int i = 0; i < currFrds.Count; i++)
        {
            User uSearched = currFrds[i];
            if (uSearched.nId == id)
                return i;
        }
        return -1;
    }

    #endregion

    #region 好友相关

    public void AddFrd(JSONObject jo)
    {
        // Builds one User per element of the "d" array. A missing array leaves the friend state
        // unchanged.
        ArrayList userArr = jo.GetRecd<ArrayList>("d");
        if (userArr == null) return;
        User[] us = new User[userArr.Count];
        for (int i = 0; i < userArr.Count; i++)
            us[i] = new User(userArr[i]);
        AddFrd(us);
    }
    private void AddFrd(params User[] us)
    {
        // Each user is added and dropped from the blacklist. The list is sorted and the friend
        // view refreshed once, after the whole batch.
        if (us.Length == 0) return;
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
        // A user who shares a platId with an existing friend replaces that entry. The exception is
        // an incoming sId equal to its platId: the incoming user is then ignored and the existing
        // entry kept.
        User uPlatched = GetFrdByPlatId(u.platId);
        if (uPlatched != null)
        {
            if (u.sId == u.platId) return;//不然会一直提示增加好友
            _DelFrd(uPlatched);
        }
        // Duplicates by sId are logged and skipped, so each sId appears at most once in allFrds
        // and yxId_frds.
        if (HasFrdByYxId(u.sId))
        {
            string strWarn = "[ParkMgr._AddFrd] Existing. id: {0}, nick: {1}";
            Debug.LogWarning(String.Format(strWarn, u.sId, u.uNick));
            return;
        }
        allFrds.Add(u);
        yxId_frds[u.sId] = u;
        // Users with an empty platId are kept only in the sId map. For the others, the
        // platform-side record is removed through PlatData.DelFrd.
        if (!String.IsNullOrEmpty(u.platId))
        {
            platId_frds[u.platId] = u;
            IPlatform.IPlat.PlatData.DelFrd(u.platId);
        }
        // Clears any pending request to this user, so BeFrd can send one again later.
        beFrds.Remove(u.sId);
    }
	
	private void _DelFromBlacklist(User u)
	{
		// Returns right after the first Remove, so the foreach never moves on over the modified
		// list. Any later entry with the same sId stays in the list.
		foreach( User blacker in m_blackList )
		{
			if( blacker.sId == u.sId)
			{
				m_blackList.Remove(blacker);
				UpdateBlackList();
				return;
			}
		}
		
	}
	
	/**************************************************/
	/* 添加黑名单相关															*/
	/*																															*/
	/**************************************************/
	public void AddBlackList(JSONObject jo)
	{
	    // Parses the "d" array into users and passes them to the array overload. A missing array
	    // does nothing.
	    ArrayList userArr = jo.GetRecd<ArrayList>("d");
        if (userArr == null) return;
        User[] us = new User[userArr.Count];
        for (int i = 0; i < userArr.Count; i++)
		{
            us[i] = new User(userArr[i]);
		}
        AddBlackList(us);
	}
	
	public User GetUserFromBlacklistByID(string strID)
	{
		// Returns the first entry with this sId, or null.
		foreach( User u in m_blackList )
		{
			if( u.sId == strID )
			{
				return u;
			}
		}
		
		return null;
	}
	
    public void AddBlackList(User[] us)
    {
        // An empty array returns before the sort and the view refreshes.
        if (us.Length == 0) return;
        foreach (User u in us)
        {
            _AddBlackList(u);
        }
        m_blackList.Sort();
		UpdateBlackList();
        UpdFrd();	
    }
	
    private void _AddBlackList(User u)
    {
		// Skips only users already present by List.Contains, so two different User objects with
		// the same sId can both be added.
		if(m_blackList.Contains(u))
		{
			return;
		}
		
		m_blackList.Add(u);
    }
    public void DelFrd(object param)
    {
        // Sends the delete request and removes the friend locally without waiting for a reply.
        // param must be a User, because a null from the as cast fails at u.sId.
        User u = param as User;
        ReqDelFrd(u.sId);
        _DelFrd(u);
        UpdFrd();
    }
	
	
	public void DelFromBlackListt(object param)
	{
		// The local removal uses List.Remove on the passed object, so it removes an entry only
		// when that entry is equal to param.
		User u = param as User;
		SendDelBlackListRQ(u.sId);
		m_blackList.Remove(u);
		UpdateBlackList();
	}
	
    private void _DelFrd(User u)
    {
        // Walks both lists from the end so that removals never skip an entry. Every entry with the
        // same sId is removed, then the sId and platId lookups are cleared.
        int n;
        n = allFrds.Count;
        for (int j = n - 1; j >= 0; j--)
        {
            User uSearched = allFrds[j];
            if (uSearched.sId == u.sId) allFrds.Remove(uSearched);
        }
        n = filterFrds.Count;
        for (int j = n - 1; j >= 0; j--)
        {
            User uSearched = filterFrds[j];
            if (uSearched.sId == u.sId) filterFrds.Remove(uSearched);
        }
        if (yxId_frds.ContainsKey(u.sId))
            yxId_frds.Remove(u.sId);
        if (!String.IsNullOrEmpty(u.platId))
            platId_frds.Remove(u.platId);
    }
    private void UpdFrd()
    {
        BeautyParkNbInfo.iUpdFrd();
    }

    private void	UpdateBlackList()
	{
		Friend.UpdateBlackList();
	}

    public void FilterFrdByInGame()
    {
        // The same list object is refilled in place, so a currFrds that already points at
        // filterFrds sees the new contents without another SwitchFilterFrd.
        filterFrds.Clear();
        foreach (User uSearched in allFrds)
        {
            if (!uSearched.isInGame) continue;
            filterFrds.Add(uSearched);
        }
        Debug.Log("[ParkMgr.FilterFrdByInGame] Filter count: " + filterFrds.Count);
    }
    public void ClearFilterFrd()
    {
        // Leaves currFrds null, so frdCnt, GetFrd and GetFrdIdx need SwitchFilterFrd again before
        // they are used.
        filterFrds.Clear();
        currFrds = null;
    }
    public void SwitchFilterFrd(bool isFilter)
    {
        currFrds = isFilter ? filterFrds : allFrds;
    }

    #endregion

    #region 小屋及小房间相关

    public User GetUser(string id)
    {
        // Friends take precedence, so a user cached in both places is returned from the friend
        // map.
        return GetFrdByYxId(id) ?? GetNbById(id);
    }

    private int ModNbId(int id)
    {
        // With Constants.userCache on, the id is rounded down to the step; otherwise it passes
        // through unchanged.
        return Constants.userCache ? ModNbIdMust(id) : id;
    }
    private int ModNbIdMust(int id)
    {
        // Integer division truncates, so with a step of 20, 137 becomes 120 and 140 stays 140. A
        // step of 0 throws DivideByZeroException, so InitNbLen must run with a non-zero step
        // first.
        return id / nbLenMod * nbLenMod;
    }
    private int ModPyId(int id)
    {
        return Constants.userCache ? ModPyIdMust(id) : id;
    }
    private int ModPyIdMust(int id)
    {
        // Same rounding with pyLenMod. ReqPy always applies it, so every py request and its pyDict
        // key fall on a multiple of the step.
        return id / pyLenMod * pyLenMod;
    }

    public BeautyHouseData GetBeautyHouseDataBySignUpId(int idx)
    {
        // Linear search for the entry with this sign-up id, or null.
        for (int i = 0; i < btyUserList.Count; ++i)
        {
            BeautyHouseData data = btyUserList[i];
            if (data.signUpId == idx)
                return data;
        }
        return null;
    }
    public BeautyHouseData GetBeautyHouseDataByUserId(string uId)
    {
        for (int i = 0; i < btyUserList.Count; ++i)
        {
            BeautyHouseData data = btyUserList[i];
            // Compares with data.data.sId, so every entry in btyUserList needs a non-null data.
            if (data.data.sId == uId)
                return data;
        }
        return null;
    }
    public BeautyHouseData GetBeautyHouseDataByHouseIdx(int idx)
    {
        // idx is 1-based: 1 returns the first entry, while 0 or Count + 1 returns null.
        if (idx - 1 >= 0 && idx - 1 < btyUserList.Count)
        {
            return btyUserList[idx - 1];
        }
        return null;
    }
    public int GetHouseIdx(BeautyHouseData data)
    {
        // Returns the 1-based position, or 1 when data is not in the list.
        if (btyUserList.Contains(data))
        {
            return btyUserList.IndexOf(data) + 1;
        }
        return 1;
    }

    public void RdmNb()
    {
        // Picks an id inside the server-reported nb range and rounds it the same way as other nb
        // ids before the search starts.
        int id = Tool.Rdm(minFindId, maxFindId);
        id = ModNbId(id);
        FindNb(id);
    }
    public void RdmPy()
    {
        int id = Tool.Rdm(minId, maxId + 1);
        FindPy(id);
    }
    public void FindNb(int id)
    {
        // Ignored while a search is pending. FixNbPosi learns whether id differs from the previous
        // target, but InitNb reloads around BeautyPark.initRoomId.
        if (isFind) return;
        isFind = true;
        Debug.Log("[ParkMgr.FindNb] id: " + id);
        BeautyPark.FixNbPosi(id, findId != id);
        findId = id;
        InitNb(id);
    }
    public void FindPy(int oId)
    {
        BeautyPark.i.GoToFixHouse(oId);
    }

    public void InitNb()
    {
		// A negative initRoomId is treated as unset and replaced with 1 before the load.
		if (BeautyPark.initRoomId < 0)
			BeautyPark.initRoomId = 1;
        InitNb(BeautyPark.initRoomId);
    }
    public void InitPy()
    {
        Debug.LogWarning("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
        // With no room chosen, a positive butyNum gives butyNum - 4 (for example, 10 gives 6).
        // Otherwise a random id below butyMax is rounded by ModPyId and passed to FixPyPosi.
        if (BeautyPark.bInitRoomId < 0)
        {
            if (DataFactory.MyUserData.butyNum > 0)
            {
                BeautyPark.bInitRoomId = DataFactory.MyUserData.butyNum - 4;
            }
            else
            {
                int id = Tool.Rdm(DataFactory.MyUserData.butyMax);
                id = ModPyId(id);
                BeautyPark.FixPyPosi(id);
            }
        }
        // IsByRcd mode overrides any earlier choice and always starts from room 0.
        if (GameUtils.IsByRcd) {
            BeautyPark.bInitRoomId = 0;
        }
        InitPy(BeautyPark.bInitRoomId);
    }

    private void InitNb(int id)
    {
        // Collapses the window to the single id initRoomId and clears the nb caches. The "nc"
        // reply in DoNb widens the bounds again; for example, a room of 50 with nbHLen 10 asks for
        // the page starting at 41.
        minId = BeautyPark.initRoomId;
        maxId = BeautyPark.initRoomId;
        minFindId = BeautyPark.initRoomId;
        maxFindId = BeautyPark.initRoomId;
        isMin = false;
        isMax = false;
        num_nbs.Clear();
        id_nbs.Clear();
        DarkUi.i.isAct = true;
        ReqNb(BeautyPark.initRoomId - nbHLen + 1, "nc");
    }
    private void InitPy(int id)
    {
        // Reuses loaded data when the window covers 9 ids on each side of id and the last load is
        // within Constants.pyUpdTime. For example, id 30 needs bMinId <= 21 and bMaxId >= 39.
        if (bMinId <= id - 9 && id + 9 <= bMaxId && Time.time < prevPyTime + Constants.pyUpdTime)
        {
            BeautyPark.iEnterButy();
            return;
        }
        // Otherwise the window collapses to the chosen room and the page starting pyHLen - 1 below
        // it is requested; for example, room 30 with pyHLen 10 asks for 21.
        bMinId = BeautyPark.bInitRoomId;
        bMaxId = BeautyPark.bInitRoomId;
        bMinFindId = BeautyPark.bInitRoomId;
        bMaxFindId = BeautyPark.bInitRoomId;
        bIsMin = false;
        bIsMax = false;
        bNum_nbs.Clear();
        bId_nbs.Clear();
        DarkUi.i.isAct = true;
        ReqPy(BeautyPark.bInitRoomId - pyHLen + 1, "nc");
    }

    public void UpdPrevNbPy(int id)
    {
        // Routes to the nb or py paging by BeautyPark.loc; any other location does nothing.
        switch (BeautyPark.loc)
        {
            case Locale.BeautyPark: UpdPrevNb(id); break;
            case Locale.Buty: UpdPrevPy(id); break;
        }
    }
    private void UpdPrevNb(int id)
    {
        // Loads the previous page only when none is pending, the lower end is not reached, and
        // minId is within nbLen of id. For example, with minId 41 and nbLen 20, id 55 triggers a
        // request for 21, while id 70 does not.
        if (isPrevNb || isMin || minId < id - nbLen) return;
        isPrevNb = true;
        ReqNb(minId - nbLen, "np");
    }

    private void UpdPrevPy(int id)
    {
        // Same rule for py: no request while bMinId is already more than pyLen below id.
        if (bIsPrevNb || bIsMin || bMinId < id - pyLen) return;
        bIsPrevNb = true;
        ReqPy(bMinId - pyLen, "np");
    }

    public void UpdNextNbPy(int id)
    {
        switch (BeautyPark.loc)
        {
            case Locale.BeautyPark: UpdNextNb(id); break;
            case Locale.Buty: UpdNextPy(id); break;
        }
    }
    private void UpdNextNb(int id)
    {
        // Loads the next page once maxId is no more than nbLen above id; for example, maxId 60
        // with nbLen 20 triggers at id 40 or higher.
        if (isNextNb || isMax || maxId > id + nbLen) return;
        ForceUpdNextNb();
    }
    private void UpdNextPy(int id)
    {
        if (bIsNextNb || bIsMax || bMaxId > id + pyLen) return;
        ForceUpdNextPy();
    }

    public void ForceUpdNextNb()
    {
        // Unlike the Upd form, this skips the range check and only refuses while a next-page
        // request is already pending.
        if (isNextNb) return;
        isNextNb = true;
        ReqNb(maxId + 1, "nn");
    }
    public void ForceUpdNextPy()
    {
        if (bIsNextNb) return;
        bIsNextNb = true;
        ReqPy(bMaxId + 1, "nn");
    }

    #endregion

    #region 其他

    public void InitFrd(SimpleCall Callback)
    {
        // Within Constants.frdUpdTime of the last full friend load, the callback runs immediately
        // with no request.
        if (Time.time < prevFrdTime + Constants.frdUpdTime)
        {
            if (Callback != null) Callback();
            return;
        }
        ReqFrd(1, Callback);
		// Both paged loads start at page 1. DoFrd and DealBlackListRS clear their lists when a
		// reply for page 1 arrives.
		SendBlackListRQ(1, Callback);  /// 在ReqFrd() 之后发送RQ 
    }
    public void BeFrd(string id)
    {
        // The limit counts allFrds, so friends hidden by the in-game filter still count.
        if (allFrds.Count >= MaxFriendCount)
        {
            TipDlg.i.AlertMsg(string.Format(LocalLang.FRIEND_COUNT_REACH_MAX, MaxFriendCount));
            return;
        }
        NoticeUi.iNote(LocalLang.Park.beFrd);
        // The notice is shown on every call, but the request and task progress are sent only when
        // this id has no pending request.
        if (beFrds.Add(id))
        {
            ReqBeFrd(id);
            TaskManager.TaskExecute(22, 1);
        }
    }
    private void RealVst(string id, object param)
    {
        UserData uData = DataFactory.GetData<UserData>(id);
        // Runs as the VisitCall after visit data arrives or is reused. It repositions to the
        // target's plate, enters the other user's house and clears isVst.
        BeautyPark.FixNbPosi(uData.plate);
        Global.i.IsMyRoom = false;
        DataFactory.VisitUserId = id;
        Global.i.isForceCam = true;
        House.i.EnterDownStairs();
        isVst = false;
        AchieveManager.SendGetMsg(id);

        InterData inData = InterMng.Instance.GetInterData(DataFactory.MyUserId, id); ;
        // Interaction data is requested only when the cached entry has no dbData.
        if (!inData.dbData)
        {
            InterMng.Instance.SendMsg("9", "tu", id);
        }
    }
    public bool VisitUser(string id)
    {
        // Refuses while a visit is pending or leaving is forbidden, and refuses blacklisted users
        // both by the local blacklist and by the cached black flag.
        if (isVst || Global.i.IsForbidOut()) return false;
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

		
        isVst = true;
        // A true result means a request was sent, so the UI is darkened and the achievement
        // counted. A false result means cached data was reused and RealVst has already run, so
        // only ReqSettleTime is sent.
        if (VisitData(id, RealVst, id))
        {
            DarkUi.i.isAct = true;
            if (ScreenShot.InScreenShot()) ScreenShot.Hide();

            AchieveData.AddValAndSendMsg("1", 1);
        }
        else SettleMgr.ReqSettleTime(id);
        return true;
    }
    public bool VisitData(string id, VisitCall Callback, object param)
    {
        // Real visits and plain data fetches keep separate timestamps, so fetching data does not
        // make a later real visit reuse the cache.
        bool isRealVst = Callback == RealVst;
        Dictionary<string, float> prevTimes = isRealVst ? prevVstTimes : prevDataTimes;
        // Within Constants.vstUpdTime of the last reply for this id, the callback runs
        // synchronously and false is returned.
        if (prevTimes.ContainsKey(id) && Time.time - prevTimes[id] < Constants.vstUpdTime)
        {
            Callback(id, param);
            return false;
        }
        // "vr" is true only for a real visit to an id not yet seen this session.
        bool is1st = isRealVst && AddVstNb(id);
        ReqVst(id, is1st, Callback, param);
        return true;
    }

    // 获取用户的基本信息
    public UserData GetBaseInfo(string uId, string uName, OkFunction Callback)
    {
        // Returns the data immediately when isDB is set or ConvUserData can fill it from a cached
        // user. Otherwise it returns null, and the callback runs later from DoBaseInfo through the
        // "bcall" value.
        UserData uData = DataFactory.GetData<UserData>(uId);
        uData.NickName = uName;
        if (uData.isDB || ConvUserData(uData))
        {
            Callback(uData);
            return uData;
        }
        ReqBaseInfo(uId, Callback);
        return null;
    }

    private bool ConvUserData(UserData ud)
    {
        // The player's own data counts as converted without any change.
        if (ud.ID == DataFactory.MyUserId) {
            return true;
        }
        // Copies user and dog fields from a cached friend or nb entry into UserData and marks it
        // isDB, so later GetBaseInfo calls skip the request.
        User user = GetUser(ud.ID);
        if (user == null) {
            return false;
        }
        GameData gd = ud.GetGameData(user.dId);
        gd.UserId = ud.ID;
        gd.dogId = user.dId;
        gd.TypeStr = "BorderCollie";
        gd.Name = user.dNick;
        gd.type = user.dType;
        gd.IsBoy = user.dIsBoy;
        ud.level = user.lv;
        ud.NickName = user.uNick;
        ud.IsBoy = user.uIsBoy;
        ud.isDB = true;
        return true;
    }


    public void UpdMyRoom(int room)
    {
        // Does nothing until me has been set by an nb reply or by DoLive.
        if (me == null)
            return;
        me.room = room;

        Dictionary<int, List<BagItem>> testDic = new Dictionary<int, List<BagItem>>();
        BagItem ttt11 = new BagItem();
        List<BagItem> tttt11 = new List<BagItem>();
        ttt11.sId = "70100101";
        tttt11.Add(ttt11);

        BagItem ttt22 = new BagItem();
        List<BagItem> tttt22 = new List<BagItem>();
        ttt22.sId = "70200100";
        tttt22.Add(ttt22);

        BagItem ttt33 = new BagItem();
        List<BagItem> tttt33 = new List<BagItem>();
        ttt33.sId = "70300101";
        tttt33.Add(ttt33);

        BagItem ttt44 = new BagItem();
        ttt44.sId = "70400101";
        List<BagItem> tttt44 = new List<BagItem>();
        tttt44.Add(ttt44);

        BagItem ttt55 = new BagItem();
        List<BagItem> tttt55 = new List<BagItem>();
        ttt55.sId = "70500101";
        tttt55.Add(ttt55);

        BagItem ttt66 = new BagItem();
        List<BagItem> tttt66 = new List<BagItem>();
        ttt66.sId = "70600101";
        tttt66.Add(ttt66);

        BagItem ttt77 = new BagItem();
        List<BagItem> tttt77 = new List<BagItem>();
        ttt77.sId = "70700101";
        tttt77.Add(ttt77);

        BagItem ttt88 = new BagItem();
        List<BagItem> tttt88 = new List<BagItem>();
        ttt88.sId = "70800101";
        tttt88.Add(ttt88);

        testDic.Add(1880096768, tttt11);
        testDic.Add(1881145344, tttt22);
        testDic.Add(1882193920, tttt33);
        testDic.Add(1883242496, tttt44);
        testDic.Add(1884291072, tttt55);
        testDic.Add(1885339648, tttt66);
        testDic.Add(1886388224, tttt77);
        testDic.Add(1887436800, tttt88);

        me.houseInfoDic = testDic;
    }
    public void UpdIInter(int delta)
    {
        // Applies a local change to me's inter; no request is sent.
        if (me == null)
            return;
        me.inter += delta;
    }
    public void UpdIVipLv()
    {
        // Copies the current vipLvl from MyUserData onto me.
        if (me == null)
            return;
        me.vipLv = DataFactory.MyUserData.vipLvl;
    }

    private string ParseVst(JSONObject jo)
    {
        // The target id comes from the request's "i" value, not from the reply. The user, prop,
        // dog and care data are parsed into the cached UserData for that id.
        Hashtable userInfo = jo.GetRecd<Hashtable>("d");
        Hashtable propsData = jo.GetRecd<Hashtable>("upda");
        ArrayList dogsData = jo.GetRecd<ArrayList>("dd");
        ArrayList bagData = jo.GetRecd<ArrayList>("bd");
        ArrayList careArr = jo.GetRecd<ArrayList>("dcared");
        string id = jo.GetSend<string>("i");

        UserData uData = DataFactory.GetData<UserData>(id);
        
        UserDataAction.ParseVisitUserData(uData, userInfo);
        UserDataAction.ParseUserPropData(uData, propsData);
        UserDataAction.ParseDogData(uData, dogsData);
        UserDataAction.ParseCareDogData(uData, careArr);
        // black and familyName are updated only when the reply has those keys, so older values
        // stay otherwise.
        if (jo.RecdHasKey("black"))
            uData.black = jo.GetRecd<string>("black");
        if (jo.RecdHasKey("familyListData"))
        {
            Hashtable familyInfo = jo.GetRecd<Hashtable>("familyListData");
            uData.familyName = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(familyInfo, "name"));
        }
		
        //用visit消息的消息体给背包解析
        BagMgr.i.waitData = bagData;
        // BagMgr needs waitData set before ParseData, so these two lines must stay in this order.
        BagMgr.i.ParseData(id);
        return id;
    }

    public void UnlockOnReNet()
    {
        // Clears every in-flight guard, allowing visits, searches and page requests to start
        // again.
        isVst = false;
        isPrevNb = isNextNb = isFind = false;
        bIsPrevNb = bIsNextNb = bIsFind = false;
    }

    public void ChkFrdLive()
    {
        // Joins all friend sIds with '_', for example "a_b_c". An empty list sends an empty
        // string.
        var sb = new StringBuilder();
        foreach (var u in allFrds)
        {
            if (sb.Length > 0) sb.Append('_');
            sb.Append(u.sId);
        }
        ReqFrdLive(sb.ToString());
    }

    public void VoteButy(BeautyHouseData u, Transform room)
    {
        // Players below Constants.butyVoteLv get an alert and no request.
        if (DataFactory.MyUserData.level < Constants.butyVoteLv) {
            MsgConfirmUI.i.Alert("10216", Constants.butyVoteLv.ToString());
            return;
        }

        if (DataFactory.MyUserData.allBeautyParkTickets > 0)
        {
            // The ticket is taken locally and the display updated before the request is sent.
            DataFactory.MyUserData.allBeautyParkTickets--;
            UserUi.i.UpdButyTicket();
            ReqVoteButy(u, room, false);
        }
        else
        {
            TipDlg.i.AlertMsg(LocalLang.LACK_OF_TICKETS_FOR_BEAUTY_HOUSE);
        }
    }
    #endregion

    #region 请求

    private void ReqUser(string id, UserCall Callback, object param)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", "u");
        jo.Add("cmd", "15");
        jo.Add("i", id);
        // Callback and param travel with the message and are read back by DoUser.
        jo.JustAdd("UserCall", Callback);
        jo.JustAdd("object", param);
        GameUtils.SendMsg(jo);
    }
    private void ReqNb(int id, string type)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", "bty_house");
        jo.Add("cmd", "1");
        GameUtils.SendMsg(jo);
    }
    private void ReqPy(int id, string type)
    {
        // Rounds the id so that cache hits and requests share one key per page.
        id = ModPyIdMust(id);
        JSONObject jo = null;
        if (pyDict.ContainsKey(id))
        {
            jo = pyDict[id];
            if (jo != null && jo.SendHasKey("g_m"))
            {
                DateTime newUpdT = jo.GetSend<DateTime>("g_m");
                // "g_m" is the local time DoPy stamped on the stored reply; a reply younger than
                // Constants.pyUpdTime minutes is replayed without any network traffic.
                if (DateTime.Now.Subtract(newUpdT).TotalMinutes < Constants.pyUpdTime)
                {
                    DoPy(jo);
                    return;
                }
            }
        }
        jo = new JSONObject();
        jo.Add("m", "u");
        jo.Add("cmd", "19");
        jo.Add("i", id);
        jo.Add("nt", type);
        GameUtils.SendMsg(jo);
    }
    private void ReqFrd(int cnt, SimpleCall Callback)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", "u");
        jo.Add("cmd", "2");
        // "rc" is the page number; DoFrd asks for rc + 1 while the reply's "rm" is "0".
        jo.Add("rc", cnt);
        jo.JustAdd("SimpleCall", Callback);
        GameUtils.SendMsg(jo);
    }
	
	private void SendBlackListRQ(int anCount, SimpleCall Callback)
	{
		JSONObject jo = new JSONObject();
        jo.Add("m", "u");
        jo.Add("cmd", "23");
        // Same paging scheme as ReqFrd, continued by DealBlackListRS.
        jo.Add("rc", anCount);
        jo.JustAdd("SimpleCall", Callback);
        GameUtils.SendMsg(jo);
	}
	
    private void ReqBeFrd(string id)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", "u");
        jo.Add("cmd", "5");
        jo.Add("i", id);
        GameUtils.SendMsg(jo);
    }
	
	public void SendAddToBlacklistRQ(object param)
	{
		string strID = param as String;
		// Sends the add request only for ids not already in the local blacklist; param must be a
		// string.
		if( false == IsInBlackList(strID))
		{
			SendAddBlackListRQ(strID);
		}
	}
	
	private void SendAddBlackListRQ(string strID)
	{
		JSONObject jo = new JSONObject();
        jo.Add("m", "u");
        jo.Add("cmd", "24");
        jo.Add("i", strID);
        GameUtils.SendMsg(jo);
		
	}
	
	private void ReqDelFrd(string id)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", "u");
        jo.Add("cmd", "8");
        jo.Add("i", id);
        GameUtils.SendMsg(jo);
    }
	
	
    private void SendDelBlackListRQ(string strID)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", "u");
        jo.Add("cmd", "25");
        jo.Add("i", strID);
        GameUtils.SendMsg(jo);
    }
    private void ReqVst(string id, bool is1st, VisitCall Callback, object param)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", "u");
        jo.Add("cmd", "1");
        jo.Add("i", id);
        // Tells the server whether this is the first real visit, as decided by AddVstNb.
        jo.Add("vr", is1st);
        jo.Add( "client_flag", "200" );
        jo.JustAdd("VisitCall", Callback);
        jo.JustAdd("object", param);
        GameUtils.SendMsg(jo);
    }
    private void ReqBaseInfo(string id, OkFunction Callback)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", "u");
        jo.Add("cmd", "9");
        jo.Add("i", id);
        jo.JustAdd("bcall", Callback);
        GameUtils.SendMsg(jo);
    }

    public void ReqNbInfo(string id, SimpleMsgCall Callback)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", "u");
        jo.Add("cmd", "11");
        jo.Add("i", id);
        jo.JustAdd("SimpleMsgCall", Callback);
        GameUtils.SendMsg(jo);
    }

    public void ReqLive(object user)
    {
        User u = user as User;
        JSONObject jo = new JSONObject();
        jo.Add("m", "u");
        jo.Add("cmd", "14");
        jo.Add("i", u.sNum);
        // "lt" is true when the player already has an entry in me; DoLive handles both cases.
        jo.Add("lt", me != null);
        jo.JustAdd("User", u);
        GameUtils.SendMsg(jo);
    }

    private void ReqFrdLive(string frds)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", "u");
        jo.Add("cmd", "16");
        jo.Add("f_live", frds);
        GameUtils.SendMsg(jo);
    }

    public void ReqCareSwitch(CareType care)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", "u");
        jo.Add("cmd", "17");
        jo.Add("c_swit", (int)care);
        GameUtils.SendMsg(jo);
    }
    public void ReqCareDog(object param)
    {
        // param must be an object array of care type, target id and GameData, in that order;
        // DoCareDog reads back "c_dog" and "GameData".
        object[] arr = param as object[];
        JSONObject jo = new JSONObject();
        jo.Add("m", "u");
        jo.Add("cmd", "18");
        jo.Add("c_dog", arr[0]);
        jo.Add("i", arr[1]);
        jo.JustAdd("GameData", arr[2]);
        GameUtils.SendMsg(jo);
    }
    private void ReqVoteButy(BeautyHouseData u, Transform room, bool buy)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", "bty_house");
        jo.Add("cmd", "5");
        jo.Add("id", u.signUpId);
        // Voting is disabled on the info panel until DoTicketsMsg enables it again.
        if (BeautyParkNbInfo.i != null)
            BeautyParkNbInfo.i.isCanVote = false;
        jo.JustAdd("BeautyHouseData", u);
        jo.JustAdd("UnitRoom", room);
        GameUtils.SendMsg(jo);
    }
    #endregion

    #region 处理

    override public void DoProcess(JSONObject jo)
    {
        // Routes cmd "1", "4" and "5" to the house-list handlers; other values are ignored.
        string cmd = jo.GetSend<string>("cmd");
        switch (cmd)
        {
            case "1":
                DoGetMsg(jo);
                break;
            case "4":
                DoAddMsg(jo);
                break;
            case "5":
                DoTicketsMsg(jo);
                break;
        }
    }
    // Get
    private void DoGetMsg(JSONObject jo)
    {
        // Users from "d" go into num_nbs and id_nbs first, because the house entries below resolve
        // user_id through id_nbs.
        Hashtable data = jo.GetRecd<Hashtable>("d");
        if (data != null)
        {
            foreach (string key in data.Keys)
            {
                Hashtable d = CommonUtils.GetVal<Hashtable>(data, key);
                User u = new User(d);
                num_nbs[u.nNum] = u;
                if (!string.IsNullOrEmpty(u.sId))
                    id_nbs[u.sId] = u;
            }
        }

        Hashtable bty_house_data = jo.GetRecd<Hashtable>("bty_house_data");
        if (bty_house_data != null)
        {
            Hashtable a = CommonUtils.GetVal<Hashtable>(bty_house_data, "bty_house_data_json");
            if (a != null)
            {
                Hashtable bty_data = CommonUtils.GetVal<Hashtable>(a, "bty_data");
                if (bty_data != null)
                {
                    btyUserList.Clear();
                    Dictionary<int, BeautyHouseData> u = new Dictionary<int, BeautyHouseData>();
                    foreach (string id in bty_data.Keys)
                    {
                        BeautyHouseData user = new BeautyHouseData();
                        int idx = CommonUtils.ParseInt(id);
                        user.signUpId = idx;
                        Hashtable ht = CommonUtils.GetVal<Hashtable>(bty_data, id);
                        if (ht != null)
                        {
                            user.tickets = CommonUtils.GetVal<int>(ht, "tickets");
                            string user_id = CommonUtils.GetVal<string>(ht, "user_id");
                            // Entries whose user_id is not cached are logged and left out. An
                            // entry with no table is kept with tickets 0 and no data.
                            if (id_nbs.ContainsKey(user_id))
                                user.data = id_nbs[user_id];
                            else
                            {
                                Debug.LogError("id_nbs is not ContainsKey : "+ user_id);
                                continue;
                            }
                        }
                        u[idx] = user;
                    }
                    // Sorting the keys puts btyUserList in ascending sign-up order; for example,
                    // keys 7, 2, 5 give 2, 5, 7.
                    List<int> ll = new List<int>(u.Keys);
                    ll.Sort();
                    for (int i = 0; i < ll.Count; i++)
                    {
                        btyUserList.Add(u[ll[i]]);
                    }


                    // IsByRcd mode replaces that order with the ticket ranking from
                    // GetSortedBeautyHouseDataList.
                    if (GameUtils.IsByRcd)
                    {
                        List<BeautyHouseData> sortList = GetSortedBeautyHouseDataList();
                        btyUserList = sortList;
                    }

                    // The nb bounds become 1-based house indexes, so HasNb checks positions in
                    // btyUserList.
                    minId = 1;
                    maxId = btyUserList.Count;
                }
            }
        }
        BeautyPark.iEnterPark();
    }
    // Add
    private void DoAddMsg(JSONObject jo)
    {
        // Parsed the same way as DoGetMsg, except that the ticket re-sort is never applied and the
        // units are refreshed instead of entering.
        Hashtable ds = jo.GetRecd<Hashtable>("d");
        if (ds != null)
        {
            foreach (string key in ds.Keys)
            {
                Hashtable hs = CommonUtils.GetVal<Hashtable>(ds, key);
                User u = new User(hs);
                num_nbs[u.nNum] = u;
                if (!string.IsNullOrEmpty(u.sId))
                    id_nbs[u.sId] = u;
            }
        }

        Hashtable bty_house_data = jo.GetRecd<Hashtable>("bty_house_data");
        if (bty_house_data != null)
        {
            
            Hashtable a = CommonUtils.GetVal<Hashtable>(bty_house_data, "bty_house_data_json");
            if (a != null)
            {
                // bty_data is not null-checked here, so a reply with "bty_house_data_json" but no
                // "bty_data" throws at the foreach.
                Hashtable bty_data = CommonUtils.GetVal<Hashtable>(a, "bty_data");
                btyUserList.Clear();
                Dictionary<int, BeautyHouseData> u = new Dictionary<int, BeautyHouseData>();
                foreach (string id in bty_data.Keys)
                {
                    BeautyHouseData user = new BeautyHouseData();
                    int idx = CommonUtils.ParseInt(id);
                    user.signUpId = idx;
                    Hashtable ht = CommonUtils.GetVal<Hashtable>(bty_data, id);
                    if (ht != null)
                    {
                        user.tickets = CommonUtils.GetVal<int>(ht, "tickets");
                        string user_id = CommonUtils.GetVal<string>(ht, "user_id");
                        if (id_nbs.ContainsKey(user_id))
                            user.data = id_nbs[user_id];
                        else
                        {
                            Debug.LogError("id_nbs is not ContainsKey : " + user_id);
                            continue;
                        }
                    }
                    u[idx] = user;
                }
                List<int> ll = new List<int>(u.Keys);
                ll.Sort();
                for (int i = 0; i < ll.Count; i++)
                {
                    btyUserList.Add(u[ll[i]]);
                }
                minId = 1;
                maxId = btyUserList.Count;
            }
        }

        BeautyPark.i.RefreshUnit();
    }

    // Tickets
    private void DoTicketsMsg(JSONObject jo)
    {
        // Enables voting again, then reuses the add path to refresh tickets.
        if (BeautyParkNbInfo.i != null)
            BeautyParkNbInfo.i.isCanVote = true;
        DoAddMsg(jo);
        NoticeUi.iNote(LocalLang.SUCCESS_VOTE);
    }

    private void DoUser(JSONObject jo)
    {
        // Reads the callback and context back from the request built by ReqUser.
        UserCall Callback = jo.GetSend<UserCall>("UserCall");
        object param = jo.GetSend<object>("object");
        User user = new User(jo);
        Callback(user, param);
    }
    private void DoNb(JSONObject jo)
    {
        // usedMinId and usedMaxId stay 0 when the reply has no users, and the bound updates below
        // then skip them.
        int usedMinId = 0;
        int usedMaxId = 0;
        isMin = isMax = false;

        string nt = jo.GetSend<string>("nt");
        string rm = jo.GetRecd<string>("rm");
        // Any "rm" other than "0" marks the reply as having reached an end of the range.
        bool isLR = rm != "0";
        ArrayList ds = jo.GetRecd<ArrayList>("d");
        int id = jo.GetSend<int>("i");
        // The timestamp is added to the stored message itself, matching the "g_m" check ReqPy uses
        // for py.
        jo.Add("g_m", DateTime.Now);
        nbDict[id] = jo;
        if (ds != null)
            for (int i = 0; i < ds.Count; ++i)
            {
                User u = new User(ds[i]);
                // The player's own entry is flagged and kept in me.
                if (u.nId == DataFactory.MyUserNId)
                {
                    u.isNotice = true;
                    me = u;
                }
                if (i == 0)
                    usedMinId = u.nId;
                if (i == ds.Count - 1)
                    usedMaxId = u.nId;
                num_nbs[u.nNum] = u;
                if (u.state == UserState.Live && !String.IsNullOrEmpty(u.sId))
                    id_nbs[u.sId] = u;
            }

        if (nt == "nc")
        {
            // For "nc", the window grows from the single initRoomId. In the plain case, minId
            // drops by nbHLen - 1 and maxId rises by nbLen - nbHLen; for example, 50 with nbLen 20
            // gives 41..60.
            if (isLR)
            {
                string dir = jo.GetRecd<string>("dir");
                switch (dir)
                {
                    // "l" means the lower end was hit: minId moves to the first returned id and
                    // maxId still extends upward.
                    case "l":
                        isMin = true;
                        if (usedMinId > 0)
                            minId = usedMinId;
                        maxId += nbLen - nbHLen;
                        break;
                    // "r" means the upper end was hit: maxId takes the last returned id plus
                    // nbLen, and minId extends downward.
                    case "r":
                        isMax = true;
                        if (usedMaxId > 0)
                            maxId = usedMaxId;
                        maxId += nbLen;
                        minId -= nbHLen - 1;
                        break;
                    case "lr":
                        isMin = isMax = true;
                        if (usedMinId > 0)
                            minId = usedMinId;
                        if (usedMaxId > 0)
                            maxId = usedMaxId;
                        maxId += nbLen;
                        break;
                }
            }
            else
            {
                minId -= nbHLen - 1;
                maxId += nbLen - nbHLen;
            }
            minFindId = jo.GetRecd<int>("idi");
            maxFindId = jo.GetRecd<int>("idm");
            Debug.Log("[ParkMgr.DoNb] minFindId: " + minFindId +
                      ", maxFindId: " + maxFindId);
            prevNbTime = Time.time;
            BeautyPark.iEnterPark();
        }
        else if (nt == "np")
        {
            // For "np", the window extends down by one page; for example, minId 41 becomes 21. At
            // the lower end, minId takes the first returned id.
            if (isLR)
            {
                if (usedMinId > 0)
                    minId = usedMinId;
				else minId = 10000;           // left limited
                isMin = true;
            }
            else
                minId -= nbLen;
            if (isPrevBan)
            {
                NoticeUi.Unact();
                isPrevBan = false;
            }
            isPrevNb = false;
        }
        else
        {
            // For "nn", maxId grows by nbLen in both cases; at the upper end it first takes the
            // last returned id.
            if (isLR)
            {
                if (usedMaxId > 0)
                    maxId = usedMaxId;
                isMax = true;
                maxId += nbLen;
            }
            else
                maxId += nbLen;
            if (isNextBan)
            {
                NoticeUi.Unact();
                isNextBan = false;
            }
            isNextNb = false;
        }

        Debug.Log("[ParkMgr.DoNb] minId: " + minId + ", maxId: " + maxId);
        Debug.Log("[ParkMgr.DoNb] isMin: " + isMin + ", isMax: " + isMax);

        // Each "ps" element is assumed to be a string; the foreach casts every element.
        ArrayList psrs = jo.GetRecd<ArrayList>("ps");
        if (psrs != null)
        {
            foreach (string str in psrs)
                passers.Enqueue(str);
        }
    }

    private void DoPy(JSONObject jo)
    {
        int usedMinId = 0;
        int usedMaxId = 0;
        bIsMin = bIsMax = false;

        string nt = jo.GetSend<string>("nt");
        string rm = jo.GetRecd<string>("rm");
        bool isLR = rm != "0";
        ArrayList ds = jo.GetRecd<ArrayList>("d");
        // Reset on every reply, so a missing "bty_t" leaves btyTop null.
        btyTop = null;
        if (jo.RecdHasKey("bty_t"))
        {
            btyTop = jo.GetRecd<string>("bty_t");
        }
        int id = jo.GetSend<int>("i");
        jo.Add("g_m", DateTime.Now);
        pyDict[id] = jo;
        if (ds != null)
            for (int i = 0; i < ds.Count; ++i)
            {
                User u = new User(ds[i]);
                // When btyTop is "1", the dog of the entry whose bNum is 1 gets one extra clothes
                // id appended, provided it already has clothes.
                if (!CommonUtils.IsEmpty(btyTop) && btyTop == "1" && u.bNum == 1 && u.bDog != null && !CommonUtils.IsEmpty(u.bDog.clothes))
                {
                    u.bDog.clothes = u.bDog.clothes + ",10116003";
                }
                if (u.nId == DataFactory.MyUserNId)
                {
                    bMe = u;
                }
                if (i == 0)
                    usedMinId = u.bNum;
                if (i == ds.Count - 1)
                    usedMaxId = u.bNum;
                bNum_nbs[u.bNum] = u;
                // Every user is keyed by sId here, without the live-state check that DoNb applies.
                bId_nbs[u.sId] = u;
            }

        // Same window rules as DoNb, except that at the ends no extra page length is added to
        // bMaxId.
        if (nt == "nc")
        {
            if (isLR)
            {
                string dir = jo.GetRecd<string>("dir");
                switch (dir)
                {
                    case "l":
                        bIsMin = true;
                        if (usedMinId > 0)
                            bMinId = usedMinId;
                        bMaxId += pyLen - pyHLen;
                        break;
                    case "r":
                        bIsMax = true;
                        if (usedMaxId > 0)
                            bMaxId = usedMaxId;
                        bMinId -= pyHLen - 1;
                        break;
                    case "lr":
                        bIsMin = bIsMax = true;
                        if (usedMinId > 0)
                            bMinId = usedMinId;
                        if (usedMaxId > 0)
                            bMaxId = usedMaxId;
                        break;
                }
            }
            else
            {
                bMinId -= pyHLen - 1;
                bMaxId += pyLen - pyHLen;
            }
            bMinFindId = jo.GetRecd<int>("idi");
            bMaxFindId = jo.GetRecd<int>("idm");
            Debug.Log("[ParkMgr.DoPy] bMinFindId: " + bMinFindId +
                      ", bMaxFindId: " + bMaxFindId);
            prevPyTime = Time.time;
            BeautyPark.iEnterButy();
        }
        else if (nt == "np")
        {
            if (isLR)
            {
                if (usedMinId > 0)
                    bMinId = usedMinId;
                bIsMin = true;
            }
            else
                bMinId -= pyLen;
            if (bIsPrevBan)
            {
                NoticeUi.Unact();
                bIsPrevBan = false;
            }
            bIsPrevNb = false;
        }
        else
        {
            if (isLR)
            {
                if (usedMaxId > 0)
                    bMaxId = usedMaxId;
                bIsMax = true;
            }
            else
                bMaxId += pyLen;
            if (bIsNextBan)
            {
                NoticeUi.Unact();
                bIsNextBan = false;
            }
            bIsNextNb = false;
        }

        Debug.Log("[ParkMgr.DoPy] bMinId: " + bMinId + ", bMaxId: " + bMaxId);
        Debug.Log("[ParkMgr.DoPy] bIsMin: " + bIsMin + ", bIsMax: " + bIsMax);
    }

    /// <summary>
    /// Paged friend load. Page 1 clears all friend state, each page goes through AddFrd, and rm "0"
    /// requests the next page.
    /// </summary>
    private void DoFrd(JSONObject jo)
    {
        AchieveManager.ParseSomeTypeAchieve(jo);
        SimpleCall Callback = jo.GetSend<SimpleCall>("SimpleCall");
        int cnt = jo.GetSend<int>("rc");
        string rtn = jo.GetRecd<string>("rm");
		
        if (cnt == 1)
        {
            allFrds.Clear();
            yxId_frds.Clear();
            platId_frds.Clear();
        }
        AddFrd(jo);
		
        Debug.Log("[ParkMgr.DoFrd] frdUsers.Count: " + allFrds.Count +
                  ", rtn: " + rtn);
        if (rtn == "0")
        {
			
            // The caller's callback fires after page 1, since later pages pass null. It therefore
            // runs before the remaining pages arrive.
            ReqFrd(cnt + 1, null);
            if (Callback != null) Callback();
        }
		
        else
        {
            // On the last page, the load time is recorded, and either the platform friends are
            // checked or the friends kept from DoCheckFrd are added again.
            prevFrdTime = Time.time;
            if (frdsNotInGame == null) IPlatform.IPlat.ChkPlatFrds();
            else AddFrd(frdsNotInGame);
        }
    }
	
	
    private void DealBlackListRS(JSONObject jo)
    {
		// Same paging as DoFrd for the blacklist, which is cleared on page 1.
		int cnt = jo.GetSend<int>("rc");
        string rtn = jo.GetRecd<string>("rm");
		SimpleCall Callback = jo.GetSend<SimpleCall>("SimpleCall");
		
        if (cnt == 1)
        {
            m_blackList.Clear();
        }
		
        AddBlackList(jo);
		
        if (rtn == "0")
        {
			
            SendBlackListRQ(cnt + 1, null);
            if (Callback != null)
			{
				Callback();
			}
        }
    }
	
    private void DealAddBlackListRS(JSONObject  json)
	{
		// The blacklisted user is removed from the friends as well, and both views are refreshed.
		User u = new User(json);
		_AddBlackList(u);
		_DelFrd(u);
		UpdateBlackList();
		UpdFrd();
	}
	
	
	private void DealDelBlackListRS(JSONObject json)
	{
		User u = new User(json);
		// Removal relies on User equality, so a newly constructed User must compare equal to the
		// stored one for anything to be removed.
		if( true == m_blackList.Contains(u))
		{
			m_blackList.Remove(u);
			UpdateBlackList();
		}
	}
	
	
    private void DoBeFrd(JSONObject jo)
    {
        string rtn = jo.GetRecd<string>("rm");
        // Only a reply with rm "0" adds the friend and jumps the friend view to them.
        if (rtn != "0") return;
        User u = new User(jo);
        AddFrd(u);
		_DelFromBlacklist(u);
        Friend.iGo2TarById(u.nId);
    }

    private void DoCheckFrd(JSONObject jo)
    {
        // Adds the checked friends, then the platform friends not in the game, keeping the latter
        // for later reloads, and finally calls PlatData.Gc.
        AddFrd(jo);
        frdsNotInGame = IPlatform.IPlat.PlatData.GetFrds();
        AddFrd(frdsNotInGame);
        IPlatform.IPlat.PlatData.Gc();
    }

    private void DoVst(JSONObject jo)
    {
        string rtn = jo.GetRecd<string>("rm");
        VisitCall Callback = jo.GetSend<VisitCall>("VisitCall");
        object param = jo.GetSend<object>("object");
        // The id is parsed before the result is checked, so the cache is updated even for failed
        // replies.
        string id = ParseVst(jo);
        if (CommonUtils.IsEmpty(id)) return;
        // A non-zero rm ends here for RealVst, with the UI unlocked and an alert shown, and for
        // every callback except GiftManager.i.VisitCallback, which still receives the data.
        if (rtn != "0")
        {
            if (Callback == RealVst)
            {
                DarkUi.i.isAct = false;
                isVst = false;
                MsgConfirmUI.i.Alert("10259");
                return;
            }
            else if (Callback != GiftManager.i.VisitCallback)
            {
                return;
            }
        }

        if (id == null)
            return;
        if (Callback == RealVst)
        {
            if (rtn != "0")
            {
                DarkUi.i.isAct = false;
                isVst = false;
                MsgConfirmUI.i.Alert("10259");
                return;
            }
            // A target flagged "black" aborts the visit the same way as a failed reply.
            if (jo.RecdHasKey("black"))
            {
                string strBlack = jo.GetRecd<string>("black");
                if (strBlack == "1")
                {
                    DarkUi.i.isAct = false;
                    isVst = false;
                    MsgConfirmUI.i.Alert("10259");
                    return;
                }
            }
            // Only successful real visits refresh prevVstTimes; every reply that reaches this
            // point refreshes prevDataTimes.
            prevVstTimes[id] = Time.time;
        }
        prevDataTimes[id] = Time.time;
        Callback(id, param);
    }

    private void DoBaseInfo(JSONObject jo)
    {
        ArrayList ja = jo.GetRecd<ArrayList>("d");
        if (ja == null) return;
        OkFunction Callback = jo.GetSend<OkFunction>("bcall");
        // Each element updates the cached user and the dog at index "di", then invokes the
        // callback once per element.
        foreach (Hashtable se in ja)
        {
            string uId = CommonUtils.GetVal<string>(se, "i");
            int dIdx = CommonUtils.GetVal<int>(se, "di");
            UserData uData = DataFactory.GetData<UserData>(uId);
            GameData dData = uData.GetGameData(dIdx);
            dData.Init(uId);
            UserDataAction.ParseUserBase(uData, se);
            UserDataAction.ParseDogBase(dData, se);
            Callback(uData);
        }
    }

    private void DoNbInfo(JSONObject jo)
    {
        SimpleMsgCall Callback = jo.GetSend<SimpleMsgCall>("SimpleMsgCall");
        Callback(jo);
    }

    private void DoLive(JSONObject jo)
    {
        string rtn = jo.GetRecd<string>("rm");
        User user = jo.GetSend<User>("User");
        // On success with no existing entry, me is built from the reply and registered in both
        // maps.
        if (rtn == "0")
        {
            MsgConfirmUI.i.Alert("10165", user.sNum);
            if (me == null)
            {
                me = new User(jo);
                num_nbs[user.nNum] = me;
                id_nbs[me.sId] = me;

            }
            else
            {
                // Otherwise the two num_nbs slots are swapped before me takes user's data and user
                // is closed. The plate is then set from me.
                num_nbs[user.nNum] = me;
                num_nbs[me.nNum] = user;
                me.Parse(user);
                user.state = UserState.Close;
            }
            DataFactory.MyUserData.plate = me.nNum;
            BeautyPark.iUpdUnit();
            BeautyParkNbInfo.iUnact();
        }
        else
        {
            // On failure, a reply with "d" refreshes the requested user and shows its owner;
            // without "d", only an alert is shown.
            Hashtable d = jo.GetRecd<Hashtable>("d");
            if (d == null)
            {
                MsgConfirmUI.i.Alert("10167");
                return;
            }
            user.Parse(d);
            id_nbs[user.sId] = user;
            MsgConfirmUI.i.Alert("10166", user.uNick, user.sNum);
            BeautyPark.iUpdUnit();
            BeautyParkNbInfo.iUnact();
        }
    }

    private void DoAcceptFrd(JSONObject jo)
    {
        User u = new User(jo);
        AddFrd(u);
    }

    private void DoFrdLive(JSONObject jo)
    {
        Hashtable statHt = jo.GetRecd<Hashtable>("d");
        if (statHt == null)
            return;
        foreach (DictionaryEntry de in statHt)
        {
            // Keys are friend sIds and values are status strings; ids that are not friends are
            // ignored.
            User u = GetFrdByYxId(de.Key as string);
            if (u != null)
                u.isOnline = GameUtils.IsOnline(de.Value as string);
        }
    }

    private void DoCareDog(JSONObject jo)
    {
        string rtn = jo.GetRecd<string>("rm");
        string type = jo.GetSend<string>("c_dog");
        GameData dData = jo.GetSend<GameData>("GameData");
        if (rtn == "0")
        {
            // Each care type has its own success branch; failures only show an alert.
            switch (type)
            {
                case "c_on":
                    MsgConfirmUI.i.Alert("10197", dData.Name);
                    DataFactory.MyUserData.careDogDict[dData.key] = dData;
                    dData.careId = DataFactory.MyUserNId;
                    dData.careNm = DataFactory.OUserData.NickName;
                    // The care end time is set 12 hours after now, formatted as "yyyy-MM-dd
                    // HH:mm:ss".
                    dData.careTime = CommonUtils.GetFormatDate(DateTime.Now.AddHours(12), "yyyy-MM-dd HH:mm:ss");
                    ItemFactory.DropExp(DogMgr.i.GetDog(dData.key).position, 2, 3);
                    if (jo.RecdHasKey("md"))
                    {
                        Hashtable md = jo.GetRecd<Hashtable>("md");
                        DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(md, "rmb");
                    }
                    TaskManager.TaskExecute(43, 1);
                    break;
                case "c_off":
                    MsgConfirmUI.i.Alert("10199", dData.Name);
                    DataFactory.MyUserData.DelCareGameData(dData.key);
                    GameData careData = DataFactory.GetData<GameData>(dData.key);
                    ResetCare(careData);
					
					// The dog object and panels are removed unless the player is in another user's
					// room that belongs to the dog's owner.
					if(!Global.i.IsMyRoom && dData.UserId == DataFactory.VisitUserId)
					{
					}
					else
					{
						InfoUi.Unact();
						InterUI.UnactAll();
						DogMgr.i.GcDog(dData.key);
					}
                    break;
                case "c_all":
                    MsgConfirmUI.i.Alert("10201");
                    // Every cared dog whose careId matches the visited user is reset and becomes
                    // the selected dog; with several, the last one wins.
                    foreach (GameData d in DataFactory.MyUserData.dogDict.Values)
                    {
                        if (d.isCared && d.careId == DataFactory.VisitNId)
                        {
                            ResetCare(d);
                            DogMgr.mySltName = d.key;
                            DogMgr.myNowActName = DogMgr.mySltName;
                        }
                    }
                    break;
                case "c_o_o":
                    GameData careDog = DataFactory.GetData<GameData>(dData.key);
                    ResetCare(careDog);
                    MsgConfirmUI.i.Alert("10231", careDog.Name);
                    DogMgr.mySltName = careDog.key;
                    DogMgr.myNowActName = careDog.key;
                    // The dog taken back is reset and stored again in the player's own dogDict.
                    DataFactory.MyUserData.dogDict[dData.dogId] = careDog;
                    break;
            }
        }
        else
        {
            switch (type)
            {
                case "c_on":
                    MsgConfirmUI.i.Alert("10196", dData.Name);
                    break;
                case "c_off":
                    MsgConfirmUI.i.Alert("10198", dData.Name);
                    break;
                case "c_all":
                    MsgConfirmUI.i.Alert("10200");
                    break;
            }
        }
    }

    public void ResetCare( GameData gameData )
    {
        gameData.ResetCare();
    }

    private void DoVoteButy(JSONObject jo)
    {
        string rtn = jo.GetRecd<string>("rm");
        // rt "2" disables further voting; failures without rt show a general alert.
        if (rtn != "0")
        {
            if (jo.RecdHasKey("rt"))
            {
                string rt = jo.GetRecd<string>("rt");
                switch (rt)
                {
                    case "2":
                        MsgConfirmUI.i.Alert("10251");
                        canVote = false;
                        break;
                }
            }
            else
            {
                MsgConfirmUI.i.Alert("10215");
            }
            return;
        }
        User u = jo.GetSend<User>("User");
        Transform room = jo.GetSend<Transform>("UnitRoom");
        BeautyParkUnitRoom uRoom = room.gameObject.GetComponent<BeautyParkUnitRoom>();
        string tkt = jo.GetRecd<string>("b_t");
        if (jo.RecdHasKey("md"))
        {
            Hashtable md = jo.GetRecd<Hashtable>("md");
            DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(md, "rmb");
        }
        if (jo.RecdHasKey("all_bty_vote_cnt"))
        {
            DataFactory.MyUserData.allBtyVoteCnt = jo.GetRecd<int>("all_bty_vote_cnt");
        }
        // The ticket label is updated only when the room's name equals the house's bNum as text.
        if (uRoom != null && uRoom.name == u.bNum.ToString())
        {
            uRoom.tktNum.text = LocalLang.Park.bTkt + tkt;
        }
        // Int32.Parse throws if "b_t" is missing or not a number.
        u.bTkt = Int32.Parse(tkt);
        // In the older mode the remaining vote count drops by one, and the alert is shown only
        // while it stays at zero or above.
        if (!BaseData.IsBtyNew)
        {
            DataFactory.MyUserData.beautyCnt--;
            if (DataFactory.MyUserData.beautyCnt >= 0)
            {
                UserUi.i.UpdButyTicket();
                int leftT = DataFactory.MyUserData.beautyCnt;
                string sLeftT = leftT.ToString();
                MsgConfirmUI.i.Alert("10214", tkt, sLeftT);
            }
        }
            
        {
            Transform gObj = DogMgr.i.iDog;
            if (gObj != null)
                ItemFactory.DropCoin(gObj.position);
        }
    }

    private void DoAddButy(JSONObject jo)
    {
        
    }

    #endregion

    #region 美少年小屋装修
    /// <summary>
    /// Moves the selected item one step in direction -1. Windows use x and y as their grid position
    /// and fences use x and z; for any other key the position is written back unchanged and h and v
    /// become 0.
    /// </summary>
    public void MoveLeft()
    {
        if (m_selectItem == null)
        {
            return;
        }
        BeautyParkUnitRoom bpu = BeautyPark.i.GetMyHouse();
        if (bpu == null)
        {
            Debug.LogWarning("XXXXXXXXXXXXXXXXX");
            return;
        }

        m_selectObj = BeautyPark.i.GetHouseItemObjByKey(m_selectItem.key);
        if (m_selectObj != null)
        {
            Vector3 pos = m_selectObj.transform.localPosition;
            Vector2 v2 = Vector2.zero;
            int key = BeautyParkUnitRoom.GetHouseItemKeyByID(m_selectItem.sId);
            if (key == 1882193920)
            {
                pos = bpu.MoveWindow(m_selectItem.sId, pos, -1);
                v2 = new Vector2(pos.x, pos.y);
            }
            else if (key == 1886388224)
            {
                pos = bpu.MoveFence(m_selectItem.sId, pos, -1);
                v2 = new Vector2(pos.x, pos.z);
            }
            m_selectObj.transform.localPosition = pos;
            m_selectItem.h = (int)v2.x;
            m_selectItem.v = (int)v2.y;
            // The new grid position is saved to the bag item before the house records it.
            BagMgr.i.PlaceItem(m_selectItem);

            bpu.SetItemPos(m_selectItem.key, v2);
        }
    }
    /// <summary>
    /// Same steps as MoveLeft with direction 1.
    /// </summary>
    public void MoveRight()
    {
        if (m_selectItem == null)
        {
            return;
        }
        BeautyParkUnitRoom bpu = BeautyPark.i.GetMyHouse();
        if (bpu == null)
        {
            Debug.LogWarning("XXXXXXXXXXXXXXXXX");
            return;
        }
        m_selectObj = BeautyPark.i.GetHouseItemObjByKey(m_selectItem.key);
        if (m_selectObj != null)
        {
            Vector3 pos = m_selectObj.transform.localPosition;
            Vector2 v2 = Vector2.zero;
            int key = BeautyParkUnitRoom.GetHouseItemKeyByID(m_selectItem.sId);
            if (key == 1882193920)
            {
                pos = bpu.MoveWindow(m_selectItem.sId, pos, 1);
                v2 = new Vector2(pos.x, pos.y);
            }
            else if (key == 1886388224)
            {
                pos = bpu.MoveFence(m_selectItem.sId, pos, 1);
                v2 = new Vector2(pos.x, pos.z);
            }
            m_selectObj.transform.localPosition = pos;
            m_selectItem.h = (int)v2.x;
            m_selectItem.v = (int)v2.y;
            BagMgr.i.PlaceItem(m_selectItem);
            bpu.SetItemPos(m_selectItem.key, v2);
        }
    }
    /// <summary>
    /// Same steps as MoveLeft with direction 2.
    /// </summary>
    public void MoveUp()
    {
        if (m_selectItem == null)
        {
            return;
        }
        BeautyParkUnitRoom bpu = BeautyPark.i.GetMyHouse();
        if (bpu == null)
        {
            Debug.LogWarning("XXXXXXXXXXXXXXXXX");
            return;
        }
        m_selectObj = BeautyPark.i.GetHouseItemObjByKey(m_selectItem.key);
        if (m_selectObj != null)
        {
            Vector3 pos = m_selectObj.transform.localPosition;
            Vector2 v2 = Vector2.zero;
            int key = BeautyParkUnitRoom.GetHouseItemKeyByID(m_selectItem.sId);
            if (key == 1882193920)
            {
                pos = bpu.MoveWindow(m_selectItem.sId, pos, 2);
                v2 = new Vector2(pos.x, pos.y);
            }
            else if (key == 1886388224)
            {
                pos = bpu.MoveFence(m_selectItem.sId, pos, 2);
                v2 = new Vector2(pos.x, pos.z);
            }
            m_selectObj.transform.localPosition = pos;
            m_selectItem.h = (int)v2.x;
            m_selectItem.v = (int)v2.y;
            BagMgr.i.PlaceItem(m_selectItem);
            bpu.SetItemPos(m_selectItem.key, v2);
        }
    }
    /// <summary>
    /// Same steps as MoveLeft with direction -2.
    /// </summary>
    public void MoveDown()
    {
        if (m_selectItem == null)
        {
            return;
        }
        BeautyParkUnitRoom bpu = BeautyPark.i.GetMyHouse();
        if (bpu == null)
        {
            Debug.LogWarning("XXXXXXXXXXXXXXXXX");
            return;
        }
        m_selectObj = BeautyPark.i.GetHouseItemObjByKey(m_selectItem.key);
        if (m_selectObj != null)
        {
            Vector3 pos = m_selectObj.transform.localPosition;
            Vector2 v2 = Vector2.zero;
            int key = BeautyParkUnitRoom.GetHouseItemKeyByID(m_selectItem.sId);
            if (key == 1882193920)
            {
                pos = bpu.MoveWindow(m_selectItem.sId, pos, -2);
                v2 = new Vector2(pos.x, pos.y);
            }
            else if (key == 1886388224)
            {
                pos = bpu.MoveFence(m_selectItem.sId, pos, -2);
                v2 = new Vector2(pos.x, pos.z);
            }
            m_selectObj.transform.localPosition = pos;
            m_selectItem.h = (int)v2.x;
            m_selectItem.v = (int)v2.y;
            BagMgr.i.PlaceItem(m_selectItem);
            bpu.SetItemPos(m_selectItem.key, v2);
        }
    }
    #endregion
    #region 美少年排行榜

    public int GetAllFriendCount()
    {
        return allFrds.Count;
    }

    /// <summary>
    /// Insertion sort by tickets, highest first, with ties broken by lower sign-up id. For example,
    /// A(5 tickets, id 3), B(7, id 1) and C(5, id 2) give B, C, A.
    /// </summary>
    private List<BeautyHouseData> GetSortedBeautyHouseDataList()
    {
        List<BeautyHouseData> sortedList = new List<BeautyHouseData>();
        for (int i = 0; i < btyUserList.Count; ++i)
        {
            BeautyHouseData data = btyUserList[i];
           
            bool isIndert = true;
            for (int j = 0; j < sortedList.Count; ++j)
            {
                BeautyHouseData sortedData = sortedList[j];
                if (data.tickets > sortedData.tickets)
                {
                    sortedList.Insert(j, data);
                    isIndert = false;
                    break;
                }
                else if (data.tickets == sortedData.tickets)
                {
                    if (data.signUpId < sortedData.signUpId)
                    {
                        sortedList.Insert(j, data);
                        isIndert = false;
                        break;
                    }
                }
            }
            // An entry that beats no existing entry goes to the end.
            if (isIndert)
                sortedList.Add(data);
        }
        return sortedList;
    }

    public List<BeautyPHBItem> GetBeautyParkList()
    {
        // Positions start at 1 in the ticket order; each entry needs a non-null data.
        List<BeautyPHBItem> items = new List<BeautyPHBItem>();
        List<BeautyHouseData> sortedList = GetSortedBeautyHouseDataList();
        for (int i = 0; i < sortedList.Count; ++i)
        {
            BeautyHouseData data = sortedList[i];
            BeautyPHBItem item = new BeautyPHBItem();
            item.m_strUserID = data.data.sId;
            item.m_strUserNickName = data.data.uNick;
            item.m_nUserOrder = i + 1;
            item.m_nApplyID = data.signUpId;
            item.m_nTicketCount = data.tickets;
            items.Add(item);
        }
        return items;
    }

    public BeautyPHBItem GetMyBeautyParkPB()
    {
        // Returns an empty item when the player has no house; otherwise the position comes from
        // the same ticket order as GetBeautyParkList.
        BeautyPHBItem item = new BeautyPHBItem();
        BeautyHouseData data = GetBeautyHouseDataByUserId(DataFactory.MyUserId);
        if (data != null)
        {
            List<BeautyHouseData> sortedList = GetSortedBeautyHouseDataList();
            item.m_strUserID = data.data.sId;
            item.m_strUserNickName = data.data.uNick;
            item.m_nUserOrder = sortedList.IndexOf(data) + 1;
            item.m_nApplyID = data.signUpId;
            item.m_nTicketCount = data.tickets;
        }
        return item;
    }

    public bool IsMyHasSign()
    {
        // Checks the nb id map, which DoGetMsg and DoAddMsg fill from the house-list replies.
        return id_nbs.ContainsKey(DataFactory.MyUserId);
    }
    #endregion
}
