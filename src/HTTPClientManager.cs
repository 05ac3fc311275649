using System;
using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// Posts each message to the game server as JSON and hands the reply to the action of its "m".
/// A request that fails gets a reply whose "rm" says why (ERR_504 when the server can't be
/// reached), so the action's DoFail runs.
/// </summary>
public class HTTPClientManager {

	private static HTTPClientManager _i;
	public static HTTPClientManager i { get { if (_i == null) _i = new HTTPClientManager(); return _i; } }

	public void SendMsg(JSONObject obj) {
		Debug.Log("[HTTPClientManager.SendMsg] " + obj.SendDataJosn);
		Global.i.StartCoroutine(Post(obj));
	}

	private IEnumerator Post(JSONObject obj) {
		byte[] body = Encoding.UTF8.GetBytes(obj.SendDataJosn);
		System.Collections.Generic.Dictionary<string, string> headers = new System.Collections.Generic.Dictionary<string, string>();
		headers["Content-Type"] = "application/json";
		headers["Cookie"] = HTTPBase.CookieHeader();
		WWW www = new WWW(UrlMgr.server, body, headers);
		yield return www;
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogWarning("[HTTPClientManager.Post] " + www.error);
			Deliver(obj, null);
		} else Deliver(obj, www.text);
	}

	/// <summary>Puts the reply text into the message and hands it to its action.</summary>
	public void Deliver(JSONObject obj, string text) {
		Hashtable recd = JSONObject.ParseValue(text) as Hashtable;
		if (recd == null) {
			recd = new Hashtable();
			recd[ProtocolConstants.MsgCmdData.RTN] = text == null ? ProtocolConstants.MsgCmdData.ERR_504 : ProtocolConstants.MsgCmdData.NO_RET_VAL;
		}
		obj.RecdData = recd;
		Debug.Log("[HTTPClientManager.Deliver] " + obj.RecdDataJosn);
		string m = obj.GetSend<string>(ProtocolConstants.MsgCmdData.MSG);
		AbstractBaseAction action = BeanFactory.GetAction(m);
		if (action == null) {
			Debug.LogWarning("[HTTPClientManager.Deliver] no action for m=" + m);
			return;
		}
		action.DoProcess(obj);
	}

} // HTTPClientManager
