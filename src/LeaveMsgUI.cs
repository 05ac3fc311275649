using UnityEngine;

/// <summary>
/// A box to type a message in: the request prepared in json goes out with the typed text (Base64)
/// under key. Opens as its own scene the first time.
/// </summary>
public class LeaveMsgUI : FamilyPanel {
	public const string SCENE = "LeaveMsgUI";

	/// <summary>The request to send, made by the caller before OpenUI.</summary>
	public static JSONObject json;
	/// <summary>The request key the text goes under.</summary>
	public static string key;

	private static LeaveMsgUI _i;
	private static bool isLoading;
	private UIInput input;

	public static void OpenUI() {
		if (_i == null) {
			if (!isLoading) {
				isLoading = true;
				Native.i.LoadLv(SCENE);
			}
			return;
		}
		_i.SetAwake(true);
	}

	void Awake() {
		_i = this;
		isLoading = false;
		transform.parent = Global.i.transform;
		Label(transform, "txt_title", LocalLang.CommConst.GIFT_EMAIL_TITLE);
		Transform t = Child(transform, "input");
		input = t.gameObject.AddComponent<UIInput>();
		input.label = Label(t, "label", string.Empty);
		t.gameObject.AddComponent<BoxCollider>();
		Button(transform, "btn_ok", LocalLang.PUBLISH, ClickOk);
		Button(transform, "btn_cancel", LocalLang.UITxtConst.BTNCANCEL, delegate(GameObject go) { SetAwake(false); });
	}

	public override void FreshUI() {
		input.text = string.Empty;
	}

	/// <summary>An empty box sends nothing; otherwise the message goes out and the box closes.</summary>
	private void ClickOk(GameObject go) {
		if (json == null || string.IsNullOrEmpty(input.text)) return;
		json.Add(key, CommonUtils.Base64Encode(input.text));
		GameUtils.SendMsg(json);
		json = null;
		SetAwake(false);
	}

	void OnDestroy() {
		if (_i == this) _i = null;
		isLoading = false;
	}
}
