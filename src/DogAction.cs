using UnityEngine;

/// <summary>
/// Pets ("d"): the replies of the storage requests. "20" brings the pets of a storage ("dd") with
/// the storage asked for ("store": 100 the player's own, 200 the family's); "19" answers a new
/// layout of the pets with the pets as they are now ("dd"), which the house builds again.
/// </summary>
public class DogAction : AbstractBaseAction {

	public override void DoSuccess(JSONObject jo) {
		base.DoSuccess(jo);
		switch (jo.GetSend<string>("cmd")) {
		case ProtocolConstants.DogData.CMD_STORE_GET:
			if (jo.GetSend<int>("store") == ProtocolConstants.DogData.STORE_FAMILY) {
				if (FMainPageUI.i != null) FMainPageUI.i.ParseGetStore(jo);
			} else {
				StorageMgr.i.ParseGetStore(jo);
			}
			break;
		case ProtocolConstants.DogData.CMD_STORAGE:
			StorageMgr.i.ParseAllDog(jo);
			break;
		}
	}

} // DogAction
