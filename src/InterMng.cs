using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps the relations between the player's pets and other users' pets (InterData), one for each
/// pair of pets, as the "i" replies bring them; sends the relation requests.
/// </summary>
public class InterMng {
	private static InterMng _i;
	public static InterMng Instance { get { if (_i == null) _i = new InterMng(); return _i; } }

	private Dictionary<string, InterData> inters = new Dictionary<string, InterData>();
	/// <summary>Users whose relations with the player came from the server.</summary>
	private HashSet<string> loadedUsers = new HashSet<string>();

	private static string Key(string userId, int dogId, string tUserId, int tDogId) {
		return userId + "_" + dogId + "_" + tUserId + "_" + tDogId;
	}

	/// <summary>The relation of two pets; an unknown pair is made and kept (as not from the server).</summary>
	public InterData GetInterData(string userId, int dogId, string tUserId, int tDogId) {
		string key = Key(userId, dogId, tUserId, tDogId);
		InterData inter;
		if (!inters.TryGetValue(key, out inter)) {
			inter = new InterData(userId, dogId, tUserId, tDogId);
			inter.IsBoy = DataFactory.GetData<GameData>(inter.userKey).IsBoy;
			inters[key] = inter;
		}
		return inter;
	}

	/// <summary>The closest relation between the two users (see GetMaxInterData).</summary>
	public InterData GetInterData(string userId, string tUserId) {
		return GetMaxInterData(userId, tUserId);
	}

	public InterData GetMaxInterData(string userId, string tUserId) {
		return Pick(userId, tUserId, true);
	}

	public InterData GetMinInterData(string userId, string tUserId) {
		return Pick(userId, tUserId, false);
	}

	/// <summary>
	/// The relation of the highest (or lowest) value between any pets of the two users. With none,
	/// a blank relation (value 0) that counts as from the server once their relations were loaded.
	/// </summary>
	private InterData Pick(string userId, string tUserId, bool max) {
		InterData best = null;
		foreach (InterData inter in inters.Values) {
			if (inter.userId != userId || inter.targetUserId != tUserId) continue;
			if (best == null || (max ? inter.Val > best.Val : inter.Val < best.Val)) best = inter;
		}
		if (best != null) return best;
		InterData blank = new InterData(userId, 0, tUserId, 0);
		blank.dbData = loadedUsers.Contains(tUserId);
		return blank;
	}

	/// <summary>The relations of the player's pets.</summary>
	public List<InterData> GetMyInters() {
		List<InterData> list = new List<InterData>();
		foreach (InterData inter in inters.Values) {
			if (inter.userId == DataFactory.MyUserId) list.Add(inter);
		}
		return list;
	}

	/// <summary>Sends an "i" request; keyValues are its key/value pairs.</summary>
	public void SendMsg(string cmd, params object[] keyValues) {
		GameUtils.SendMsg(ProtocolConstants.InterConst.MSG_VAL, cmd, keyValues);
	}

	/// <summary>
	/// Takes in the relation lists of the get replies (cmds 1, 3, 5, 7, 9): each entry ("iad") is
	/// kept as from the server; asking about one user ("tu") marks that user as loaded.
	/// </summary>
	public void MsgExecute(JSONObject json) {
		if (json.SendHasKey(ProtocolConstants.InterConst.T_USER_ID)) {
			loadedUsers.Add(json.GetSend<string>(ProtocolConstants.InterConst.T_USER_ID));
		}
		ArrayList list = json.GetRecd<ArrayList>(ProtocolConstants.InterConst.DATA);
		if (list != null) {
			foreach (Hashtable t in list) Parse(t);
		}
		NewsUI.FreshNewUI(5);
		CatInfo.FreshFriendList();
	}

	private void Parse(Hashtable t) {
		string userId = t.GetVal<string>(ProtocolConstants.InterConst.USER_ID);
		if (string.IsNullOrEmpty(userId)) userId = DataFactory.MyUserId;
		InterData inter = GetInterData(userId, t.GetVal<int>(ProtocolConstants.InterConst.DOG_ID),
			t.GetVal<string>(ProtocolConstants.InterConst.T_USER_ID), t.GetVal<int>(ProtocolConstants.InterConst.T_DOG_ID));
		inter.tUserName = CommonUtils.Base64Decode(t.GetVal<string>(ProtocolConstants.InterConst.T_USER_NAME));
		inter.Val = t.GetVal<int>(ProtocolConstants.InterConst.VAL);
		string opt = t.GetVal<string>(ProtocolConstants.InterConst.OPT_CNT);
		inter.opt = string.IsNullOrEmpty(opt) || opt == ProtocolConstants.InterConst.OPT_NONE_ZERO ? ProtocolConstants.InterConst.OPT_NONE : opt;
		inter.isMy = t.GetVal<string>(ProtocolConstants.InterConst.IS_MY) == ProtocolConstants.InterConst.IS_MY_TURE;
		inter.baby = t.GetVal<int>(ProtocolConstants.InterConst.BABY);
		inter.xoCnt = t.GetVal<int>(ProtocolConstants.InterConst.XO_CNT);
		inter.rate = t.GetVal<int>(ProtocolConstants.InterConst.RATE);
		inter.dbData = true;
		loadedUsers.Add(inter.targetUserId);
	}

	/// <summary>An offer the other side accepted: a confession ("2"/"3") becomes "4", a proposal ("5"/"6") "7".</summary>
	public void SetAccept(int dogId, string tUserId, int tDogId, bool isAccept) {
		InterData inter = GetInterData(DataFactory.MyUserId, dogId, tUserId, tDogId);
		if (!isAccept) {
			inter.opt = ProtocolConstants.InterConst.OPT_NONE;
			return;
		}
		switch (inter.opt) {
			case ProtocolConstants.InterConst.OPT_REQ_QH:
			case ProtocolConstants.InterConst.OPT_REQ_QH_T:
				inter.opt = ProtocolConstants.InterConst.OPT_ACCEPT_QH;
				break;
			default:
				inter.opt = ProtocolConstants.InterConst.OPT_ACCEPT_GB;
				break;
		}
	}

	public void SetAcceptName(int dogId, string tUserId, int tDogId, string name) {
		GetInterData(DataFactory.MyUserId, dogId, tUserId, tDogId).tUserName = name;
	}

	/// <summary>Entering another user's room: relations already loaded with them are asked for afresh.</summary>
	public static void OnEnterORoom() {
		string tu = DataFactory.VisitUserId;
		if (Instance.loadedUsers.Contains(tu)) {
			Instance.SendMsg(ProtocolConstants.InterConst.CMD_FRESH, ProtocolConstants.InterConst.T_USER_ID, tu);
		}
	}

	/// <summary>Leaving the room: the relation panels of its pets close.</summary>
	public static void OutRoom() {
		InterUI.UnactAll();
	}

	public static void OutYard() {
		InterUI.UnactAll();
	}
}
