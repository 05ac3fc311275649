using System;
using UnityEngine;

/// <summary>
/// A dialog of the NGUI kind built in code: under the dialog's object a "Panel" with a "Title"
/// and a "Content" label and the buttons "BtnOk", "BtnCancel" and "BtnClose" (each with a
/// "Label"). OK runs the OK action, Cancel and Close the cancel action; each first closes the
/// dialog. The dialog lives under Global, so scene changes keep it.
/// </summary>
public class BaseDlg : MonoBehaviour {

	protected GameObject panel;
	protected UILabel title;
	protected UILabel content;
	protected GameObject btnOk;
	protected GameObject btnCancel;
	protected GameObject btnClose;
	private UILabel okLabel;
	private UILabel cancelLabel;

	private Action okAct;
	private Action cancelAct;

	/// <summary>Makes the dialog object T under Global, when there is none.</summary>
	protected static T Make<T>(string name) where T : BaseDlg {
		GameObject go = new GameObject(name);
		if (Global.i != null) go.transform.parent = Global.i.transform;
		return go.AddComponent<T>();
	}

	protected virtual void Awake() {
		Build();
	}

	/// <summary>Whether the dialog is shown.</summary>
	public bool IsAct { get { return panel != null && panel.activeSelf; } }

	/// <summary>Shows the dialog; a null cancelTxt shows no Cancel button.</summary>
	protected void Show(string titleTxt, string contentTxt, string okTxt, string cancelTxt, Action onOk, Action onCancel) {
		title.text = titleTxt ?? string.Empty;
		content.text = contentTxt ?? string.Empty;
		okLabel.text = okTxt ?? LocalLang.UITxtConst.BTNOK;
		cancelLabel.text = cancelTxt ?? string.Empty;
		okAct = onOk;
		cancelAct = onCancel;
		btnCancel.SetActive(cancelTxt != null);
		panel.SetActive(true);
	}

	/// <summary>Closes the dialog without running anything.</summary>
	protected void Hide() {
		okAct = null;
		cancelAct = null;
		panel.SetActive(false);
		OnHide();
	}

	/// <summary>After the dialog closed (a queued one may show).</summary>
	protected virtual void OnHide() { }

	private void OnOk(GameObject go) {
		Action a = okAct;
		Hide();
		if (a != null) a();
	}
	private void OnCancel(GameObject go) {
		Action a = cancelAct;
		Hide();
		if (a != null) a();
	}

	private void Build() {
		panel = Tool.BldChild("Panel", transform).gameObject;
		title = Label(panel.transform, "Title", new Vector3(0, 120, 0));
		content = Label(panel.transform, "Content", new Vector3(0, 30, 0));
		content.lineWidth = 420;
		btnOk = Btn(panel.transform, "BtnOk", new Vector3(-90, -90, 0), OnOk, out okLabel);
		btnCancel = Btn(panel.transform, "BtnCancel", new Vector3(90, -90, 0), OnCancel, out cancelLabel);
		UILabel closeLabel;
		btnClose = Btn(panel.transform, "BtnClose", new Vector3(230, 140, 0), OnCancel, out closeLabel);
		closeLabel.text = "X";
		panel.SetActive(false);
	}

	private static UILabel Label(Transform parent, string name, Vector3 pos) {
		GameObject go = Tool.BldChild(name, parent).gameObject;
		go.transform.localPosition = pos;
		return go.AddComponent<UILabel>();
	}
	private static GameObject Btn(Transform parent, string name, Vector3 pos, UIEventListener.VoidDelegate onClick, out UILabel label) {
		GameObject go = Tool.BldChild(name, parent).gameObject;
		go.transform.localPosition = pos;
		BoxCollider bc = go.AddComponent<BoxCollider>();
		bc.size = new Vector3(140, 50, 1);
		label = Label(go.transform, "Label", Vector3.zero);
		UIEventListener.Get(go).onClick = onClick;
		return go;
	}

} // BaseDlg
