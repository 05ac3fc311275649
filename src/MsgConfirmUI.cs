using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The confirmation dialog for the game's numbered messages: the message's text with OK (and
/// Cancel) running the given functions. Messages asked for while one is shown wait their turn.
/// Built as BaseDlg: MsgConfirmUI/Panel/{Title, Content, BtnOk, BtnCancel, BtnClose}.
/// Type 0 (false) shows OK alone, any other type (true) OK and Cancel; Close runs the cancel function.
/// </summary>
public class MsgConfirmUI : BaseDlg {

	private static MsgConfirmUI _i;
	public static MsgConfirmUI i { get { if (_i == null) _i = Make<MsgConfirmUI>("MsgConfirmUI"); return _i; } }

	private const int TYPE_OK = 0;
	private const int TYPE_OK_CANCEL = 1;
	private const int TYPE_BUY = 2;

	// one waiting message
	private class Msg {
		public string title, content, okTxt, cancelTxt;
		public OkFunction ok;
		public object okParam;
		public CancelFunction cancel;
		public object cancelParam;
	}
	private readonly List<Msg> waiting = new List<Msg>();

	protected override void Awake() {
		_i = this;
		base.Awake();
	}

	/// <summary>The message msgId with OK.</summary>
	public void Alert(string msgId, params string[] vals) {
		Alert(TYPE_OK, null, null, null, null, msgId, vals);
	}
	public void Alert(bool hasCancel, OkFunction ok, CancelFunction cancel, string msgId, params string[] vals) {
		Alert(hasCancel ? TYPE_OK_CANCEL : TYPE_OK, ok, null, cancel, null, msgId, vals);
	}
	public void Alert(bool hasCancel, OkFunction ok, object okParam, CancelFunction cancel, object cancelParam, string msgId, params string[] vals) {
		Alert(hasCancel ? TYPE_OK_CANCEL : TYPE_OK, ok, okParam, cancel, cancelParam, msgId, vals);
	}
	/// <summary>The message msgId; ok runs with okParam, cancel with cancelParam.</summary>
	public void Alert(int type, OkFunction ok, object okParam, CancelFunction cancel, object cancelParam, string msgId, params string[] vals) {
		Push(NewMsg(type, ok, okParam, cancel, cancelParam, msgId, vals));
	}

	/// <summary>The message msgId whose OK shares (share runs), with Cancel when hasCancel.</summary>
	public void AlertShare(bool hasCancel, OkFunction share, CancelFunction cancel, string msgId, params string[] vals) {
		Msg m = NewMsg(hasCancel ? TYPE_OK_CANCEL : TYPE_OK, share, null, cancel, null, msgId, vals);
		m.okTxt = LocalLang.UITxtConst.BTNSHARE;
		Push(m);
	}

	/// <summary>A plain text with a title and OK.</summary>
	public void AlertMsg(string titleTxt, string contentTxt) {
		Msg m = new Msg();
		m.title = titleTxt;
		m.content = contentTxt;
		m.okTxt = LocalLang.UITxtConst.BTNOK;
		Push(m);
	}

	private Msg NewMsg(int type, OkFunction ok, object okParam, CancelFunction cancel, object cancelParam, string msgId, string[] vals) {
		MsgProp prop = MsgManager.GetMsgProp(msgId);
		Msg m = new Msg();
		m.title = prop != null && !CommonUtils.IsEmpty(prop.Title) ? prop.Title : LocalLang.CommConst.STR_PROMPT;
		m.content = MsgManager.GetMsgContent(msgId, vals ?? new string[0]);
		m.okTxt = type == TYPE_BUY ? LocalLang.UITxtConst.BTNBUY : LocalLang.UITxtConst.BTNOK;
		m.cancelTxt = type == TYPE_OK ? null : LocalLang.UITxtConst.BTNCANCEL;
		m.ok = ok; m.okParam = okParam;
		m.cancel = cancel; m.cancelParam = cancelParam;
		return m;
	}

	private void Push(Msg m) {
		waiting.Add(m);
		if (!IsAct) Next();
	}

	private void Next() {
		if (waiting.Count == 0) return;
		Msg m = waiting[0];
		waiting.RemoveAt(0);
		Show(m.title, m.content, m.okTxt, m.cancelTxt,
			() => { if (m.ok != null) m.ok(m.okParam); },
			() => { if (m.cancel != null) m.cancel(m.cancelParam); });
	}

	protected override void OnHide() {
		Next();
	}

} // MsgConfirmUI
