using UnityEngine;

/// <summary>
/// Experience ("e"): replies to the exp the player's actions send (Exp) carry the new value and,
/// when a level was reached, the new level; LevelUp applies a new level of the player (dog id 0)
/// or of one of the player's pets.
/// </summary>
public class ExpAction : AbstractBaseAction {

	// "Level up! You are now level {0}."
	public const string MSG_LVL_UP = "10402";
	// "{0} is now level {1}!"
	public const string MSG_DOG_LVL_UP = "10403";

	/// <summary>
	/// Reply fields: "v" the exp now, "ul" "1" when a level was reached, "lvl" the level; the dog
	/// id is the one sent ("di", 0 for the player).
	/// </summary>
	public override void DoSuccess(JSONObject jo) {
		base.DoSuccess(jo);
		int dogId = jo.GetSend<int>("di");
		if (jo.RecdHasKey("v")) {
			int exp = jo.GetRecd<int>("v");
			if (dogId == 0) DataFactory.MyUserData.exp = exp;
			else {
				GameData gd = DataFactory.GetMyGameData(dogId);
				if (gd != null) gd.DogExp = exp;
			}
		}
		if (jo.GetRecd<string>("ul") == "1") {
			LevelUp(jo.GetRecd<int>("lvl"), dogId);
		}
	}

	/// <summary>Sets the new level and tells the player.</summary>
	public static void LevelUp(int lv, int dogId) {
		if (dogId == 0) {
			UserData ud = DataFactory.MyUserData;
			ud.level = lv;
			if (UserUi.i != null) UserUi.i.UpdateExpBar(ud);
			MsgConfirmUI.i.Alert(MSG_LVL_UP, lv.ToString());
		} else {
			GameData gd = DataFactory.GetMyGameData(dogId);
			if (gd == null) return;
			gd.Level = lv;
			MsgConfirmUI.i.Alert(MSG_DOG_LVL_UP, new string[] { gd.Name, lv.ToString() });
		}
		Debug.Log("[ExpAction.LevelUp] dog " + dogId + " level " + lv);
	}
}
