using UnityEngine;

/// <summary>
/// Gift packs ("package"): the reply to a code typed in the gift-pack screen ("1"). An opened pack
/// brings its items ("bd"), money ("md") and properties ("upda"): the player is told what came in,
/// the screen closes and the gift-pack button leaves the user bar. A refused code ("ret_type":
/// no pack with it, or opened already) is told, and the screen takes another.
/// </summary>
public class PackageAction : AbstractBaseAction {

	public override void DoSuccess(JSONObject jo) {
		base.DoSuccess(jo);
		string items = BagAction.ParseGains(jo);
		if (UserUi.i != null) UserUi.i.HideNewPackage();
		if (PackageUI.i != null) PackageUI.i.OnClickClose();
		if (!CommonUtils.IsEmpty(items)) TipDlg.i.AlertMsg(items);
	}

	public override void DoFail(JSONObject jo) {
		base.DoFail(jo);
		if (PackageUI.i != null) PackageUI.i.isSending = false;
		switch (jo.GetRecd<string>(ProtocolConstants.PackageConst.RET_TYPE)) {
		case ProtocolConstants.PackageConst.RET_TYPE_NO_RECODE:
			TipDlg.i.AlertMsg(LocalLang.PACKAGE_NO_CODE);
			break;
		case ProtocolConstants.PackageConst.RET_TYPE_OPENED:
			TipDlg.i.AlertMsg(LocalLang.PACKAGE_OPENED);
			break;
		}
	}

} // PackageAction
