/*
 * A touchable baby icon for the pet named in dogName. A tap does nothing while that pet's babyTime
 * is positive. Otherwise it raises a confirmation, and OK opens BabyUI and sends message "104". In
 * one's own room that message carries only the pet's id. When visiting, it carries the first of
 * one's own pets whose interaction with the visited pet has baby value 8 or 9.
 */
using UnityEngine;

public class BabyIcon : ItemBase {

	#region Unity method

	#endregion

	#region public method

	public string dogName;

	public override void FingerTouchBegin(FingerTouch evt) {
		base.FingerTouchBegin(evt);
		var dogData = DataFactory.GetData<GameData>(dogName);
		if (dogData.babyTime > 0) return;
		if (Global.i.IsMyRoom)
			MsgConfirmUI.i.Alert(true,new OkFunction(OkFunc), null, "10128");
		else {
			InterData interData = null; 
			var hasFlag = false;
            // The loop stops at the first matching pet, so interData holds that pet's data when it
            // is sent on.
            foreach (var md in DataFactory.MyUserData.dogDict.Values) {
				interData = InterMng.Instance.GetInterData(DataFactory.MyUserId, md.dogId, DataFactory.VisitUserId, dogData.dogId);
				// Any other baby value skips that pet. If no pet matches, hasFlag stays false and
				// the tap ends with no dialog.
				if (interData.baby != 8 && interData.baby != 9) continue;
                else { hasFlag = true; break; }
			}
            if (!hasFlag) return;
			MsgConfirmUI.i.Alert(true, new OkFunction(OkFunc),interData, null, null, "10128");
		}
	}

	/// <summary>
	/// When not in one's own room, param must be the InterData given to Alert above, since it is
	/// cast straight to that type.
	/// </summary>
	void OkFunc(object param) {
			if (Global.i.IsMyRoom) {
				BabyUI.OpenUI(new object[] { 4 });
				var dogData = DataFactory.GetData<GameData>(dogName);
				InterMng.Instance.SendMsg("104",
                          "di", dogData.dogId);
			} else {
				BabyUI.OpenUI(new object[] { 4, param });
				var interData = (InterData)param;
				InterMng.Instance.SendMsg("104",
                          "tu", interData.targetUserId, "di", 
                          interData.dogId, "tdi", interData.tDogId);
			}
	}

	#endregion private method

	#region private method

	#endregion
}
