using UnityEngine;

/// <summary>
/// Base of the actions that handle the server's replies, one action per message kind ("m").
/// HTTPClientManager hands each reply to DoProcess; an action either overrides DoProcess or lets it
/// split the reply by its result code into DoSuccess and DoFail.
/// </summary>
public abstract class AbstractBaseAction {

	public virtual void DoProcess(JSONObject json) {
		if (json.GetRecd<string>(ProtocolConstants.MsgCmdData.RTN) == ProtocolConstants.MsgCmdData.RTN_SUCC) DoSuccess(json);
		else DoFail(json);
	}

	public virtual void DoSuccess(JSONObject json) {
		Debug.Log("[" + GetType().Name + ".DoSuccess] " + json.RecdDataJosn);
	}

	public virtual void DoFail(JSONObject json) {
		Debug.LogWarning("[" + GetType().Name + ".DoFail] " + json.RecdDataJosn);
	}

} // AbstractBaseAction
