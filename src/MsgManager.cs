using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The game's messages: the message table (texts by id, read from xml/lang/msg on first use) and
/// the message board ("m"): asking for a user's messages and flagging new ones on the HUD.
/// </summary>
public class MsgManager : AbstractBaseAction {

	private const string MSG_XML = "xml/lang/msg";

	private static MsgManager _instance;
	public static MsgManager Instance {
		get {
			if (_instance == null) _instance = new MsgManager();
			return _instance;
		}
	}

	private static Dictionary<string, MsgProp> props;

	// rows: <msg id="10008" title="..." content="..."/>
	private static Dictionary<string, MsgProp> Props {
		get {
			if (props == null) {
				props = new Dictionary<string, MsgProp>();
				XmlNode root = XMLFactory.ParseXML(Store.i.GetRes<string>(MSG_XML));
				foreach (XmlNode row in root.ChildNodes) {
					if (row.Attributes == null) continue;
					MsgProp p = new MsgProp();
					foreach (XmlAttribute a in row.Attributes) {
						switch (a.Name) {
						case "id": p.id = a.Value; break;
						case "title": p.Title = a.Value; break;
						case "content": p.Content = a.Value.Replace("\\n", "\n"); break;
						}
					}
					if (!CommonUtils.IsEmpty(p.id)) props[p.id] = p;
				}
			}
			return props;
		}
	}

	/// <summary>The message with that id, or null when the table has none.</summary>
	public static MsgProp GetMsgProp(string msgId) {
		MsgProp p;
		if (msgId != null && Props.TryGetValue(msgId, out p)) return p;
		Debug.LogWarning("[MsgManager.GetMsgProp] no message " + msgId);
		return null;
	}

	public static string GetMsgContent(string msgId) {
		return GetMsgContent(msgId, null);
	}

	/// <summary>The message's content filled with vals; an unknown id gives the id itself.</summary>
	public static string GetMsgContent(string msgId, string[] vals) {
		MsgProp p = GetMsgProp(msgId);
		return p == null ? msgId : p.GetMsgContent(vals);
	}

	/// <summary>
	/// Asks for the messages of one type on a user's board; getType is ProtocolConstants'
	/// GET_TYPE ("1" first page, "2" newer, "3" older).
	/// </summary>
	public void SendMsg(string userId, int type, string getType) {
		JSONObject jo = new JSONObject();
		jo.Add("m", "m");
		jo.Add("cmd", "2");
		jo.Add("u", userId);
		jo.Add("t", type);
		jo.Add("gt", getType);
		GameUtils.SendMsg(jo);
	}

	/// <summary>New messages on the player's own board make the HUD's news button blink.</summary>
	public override void DoSuccess(JSONObject json) {
		base.DoSuccess(json);
		if (json.GetSend<string>("cmd") != "2") return;
		if (json.GetSend<string>("u") != DataFactory.MyUserId) return;
		ArrayList msgs = json.GetRecd<ArrayList>("msd");
		if (msgs != null && msgs.Count > 0 && UserUi.i != null) {
			UserUi.i.HasNewFeeds = true;
		}
	}
}
