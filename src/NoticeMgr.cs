using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps what the news screen (NewsUI) lists, by its tab: the notices ("n" replies: the city's,
/// tab 6, and the player's others by kind) and the notes left in a note box ("em" replies, tab
/// EmailType.leaveMsg). Handles both kinds of reply.
/// </summary>
public class NoticeMgr : AbstractBaseAction {
	public const int TAB_CITY = 6;

	private static NoticeMgr _i;
	public static NoticeMgr i { get { if (_i == null) _i = new NoticeMgr(); return _i; } }

	private NoticeMgr() { }

	/// <summary>Entries of each tab as the server sent them (names and texts Base64).</summary>
	private Dictionary<int, ArrayList> lists = new Dictionary<int, ArrayList>();
	/// <summary>Tabs asked for since the session began.</summary>
	private HashSet<int> asked = new HashSet<int>();
	/// <summary>Whose note box was asked for last.</summary>
	private string boxOwner;

	public ArrayList this[int tab] {
		get {
			ArrayList list;
			return lists.TryGetValue(tab, out list) ? list : new ArrayList();
		}
	}

	/// <summary>Whether a tab was asked for; the note box only if asked of the room's owner.</summary>
	public bool IsAsked(int tab) {
		return asked.Contains(tab) && (tab != EmailType.leaveMsg || boxOwner == BoxOwner);
	}

	private static string BoxOwner { get { return Global.i.IsMyRoom ? DataFactory.MyUserId : DataFactory.VisitUserId; } }

	/// <summary>Asks for a tab: the note box of the room's owner, the city notices, or a kind of the player's notices.</summary>
	public void Req(int tab) {
		asked.Add(tab);
		if (tab == EmailType.leaveMsg) {
			// another owner's box shows none of the last one's notes
			if (boxOwner != BoxOwner) lists.Remove(tab);
			boxOwner = BoxOwner;
			GameUtils.SendMsg(ProtocolConstants.EmailConst.MSG_VAL, ProtocolConstants.EmailConst.CMD_GET,
				ProtocolConstants.EmailConst.USER_ID, boxOwner);
		} else if (tab == TAB_CITY) {
			GameUtils.SendMsg(ProtocolConstants.NoticeUserConst.MSG_VAL, ProtocolConstants.NoticeUserConst.CMD_GET_CITY);
		} else {
			GameUtils.SendMsg(ProtocolConstants.NoticeUserConst.MSG_VAL, ProtocolConstants.NoticeUserConst.CMD_GET,
				ProtocolConstants.NoticeUserConst.STATE, tab);
		}
	}

	public override void DoSuccess(JSONObject json) {
		base.DoSuccess(json);
		string m = json.GetSend<string>(ProtocolConstants.MsgCmdData.MSG);
		string cmd = json.GetSend<string>(ProtocolConstants.MsgCmdData.CMD);
		if (m == ProtocolConstants.EmailConst.MSG_VAL) {
			if (cmd == ProtocolConstants.EmailConst.CMD_GET) Keep(EmailType.leaveMsg, json.GetRecd<ArrayList>(ProtocolConstants.EmailConst.DATA));
			// a note left: the box is shown again with it
			else if (cmd == ProtocolConstants.EmailConst.CMD_ADD) Req(EmailType.leaveMsg);
			return;
		}
		switch (cmd) {
			case ProtocolConstants.NoticeUserConst.CMD_GET_CITY:
				Keep(TAB_CITY, json.GetRecd<ArrayList>(ProtocolConstants.NoticeUserConst.DATA));
				break;
			case ProtocolConstants.NoticeUserConst.CMD_SEND_CITY:
				Req(TAB_CITY);
				break;
			case ProtocolConstants.NoticeUserConst.CMD_GET:
				Keep(json.GetSend<int>(ProtocolConstants.NoticeUserConst.STATE), json.GetRecd<ArrayList>(ProtocolConstants.NoticeUserConst.DATA));
				break;
		}
	}

	private void Keep(int tab, ArrayList list) {
		lists[tab] = list ?? new ArrayList();
		NewsUI.FreshNewUI(tab);
	}
}
