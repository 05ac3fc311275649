using System.Collections;
using UnityEngine;

/// <summary>
/// Player properties ("up"): the replies of the property messages (power "1", the lucky star's
/// bones "3", love given "4", a refresh "8", the message setting "11") carry the player's
/// properties ("upda", a refresh's "fresh_data") and money ("md"); the player takes them over and
/// the user bar shows them.
/// </summary>
public class UserPropAction : AbstractBaseAction {

	public override void DoSuccess(JSONObject jo) {
		base.DoSuccess(jo);
		UserDataAction.ParseMoneyData(DataFactory.MyUserData, jo.GetRecd<Hashtable>("md"));
		ParseProps(jo);
	}

	/// <summary>The player's properties a reply brings are taken over; the user bar shows the power and the level anew.</summary>
	public static void ParseProps(JSONObject jo) {
		UserData ud = DataFactory.MyUserData;
		foreach (string key in new string[] { ProtocolConstants.UserPropAttr.DATA, ProtocolConstants.UserPropAttr.FRESH_DATA }) {
			Hashtable upda = jo.GetRecd<Hashtable>(key);
			if (upda == null) continue;
			UserDataAction.ParseUserPropData(ud, upda);
			UserDataAction.ParseTreeData(ud, upda);
		}
		if (UserUi.i == null) return;
		UserUi.i.FreshPowerLine();
		UserUi.i.UpdateExpBar(ud);
	}

} // UserPropAction
