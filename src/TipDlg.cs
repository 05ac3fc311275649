using UnityEngine;

/// <summary>
/// The tip dialog: a title, a text and OK (and Cancel) buttons running the given calls. A new
/// tip replaces the one shown. Built as BaseDlg: TipDlg/Panel/{Title, Content, BtnOk, BtnCancel, BtnClose}.
/// </summary>
public class TipDlg : BaseDlg {

	private static TipDlg _i;
	public static TipDlg i { get { if (_i == null) _i = Make<TipDlg>("TipDlg"); return _i; } }

	/// <summary>The text label, for callers that set the text themselves.</summary>
	public UILabel m_content { get { return content; } }

	protected override void Awake() {
		_i = this;
		base.Awake();
	}

	/// <summary>A plain message with OK.</summary>
	public void AlertMsg(string msg) {
		AlertMsg(LocalLang.CommConst.STR_PROMPT, msg, LocalLang.OK);
	}
	public void AlertMsg(string titleTxt, string msg, string okTxt) {
		AlertMsg(titleTxt, msg, okTxt, null, null, null, null, null);
	}
	public void AlertMsg(string titleTxt, string msg, string okTxt, string cancelTxt, BtnClickCall okCall) {
		AlertMsg(titleTxt, msg, okTxt, cancelTxt, okCall, null, null, null);
	}
	public void AlertMsg(string titleTxt, string msg, string okTxt, string cancelTxt, BtnClickCall okCall, object okParam) {
		AlertMsg(titleTxt, msg, okTxt, cancelTxt, okCall, okParam, null, null);
	}
	/// <summary>A message with OK and, when cancelTxt is given, Cancel; each runs its call with its parameter.</summary>
	public void AlertMsg(string titleTxt, string msg, string okTxt, string cancelTxt, BtnClickCall okCall, object okParam, BtnClickCall cancelCall, object cancelParam) {
		Show(titleTxt, msg, okTxt, cancelTxt,
			() => { if (okCall != null) okCall(okParam); },
			() => { if (cancelCall != null) cancelCall(cancelParam); });
	}

	/// <summary>The message msgId (its {0}.. filled by vals) to confirm with OK, or Cancel.</summary>
	public void AlertMsg(string msgId, BtnClickCall okCall, object okParam, params string[] vals) {
		AlertMsgType(2, msgId, okCall, okParam, null, null, vals);
	}

	/// <summary>The message msgId with type 1 (OK alone) or 2 (OK and Cancel) buttons.</summary>
	public void AlertMsgType(int type, string msgId, BtnClickCall okCall, object okParam, BtnClickCall cancelCall, object cancelParam, params string[] vals) {
		MsgProp prop = MsgManager.GetMsgProp(msgId);
		string titleTxt = prop != null && !CommonUtils.IsEmpty(prop.Title) ? prop.Title : LocalLang.CommConst.STR_PROMPT;
		string msg = MsgManager.GetMsgContent(msgId, vals ?? new string[0]);
		AlertMsg(titleTxt, msg, LocalLang.UITxtConst.BTNOK, type >= 2 ? LocalLang.UITxtConst.BTNCANCEL : null,
			okCall, okParam, cancelCall, cancelParam);
	}
	public void AlertMsgTypeNullParam(int type, string msgId, BtnClickCall okCall, BtnClickCall cancelCall, params string[] vals) {
		AlertMsgType(type, msgId, okCall, null, cancelCall, null, vals);
	}

} // TipDlg
