using UnityEngine;

/// <summary>
/// The login screen: log in with an account id and password or with the device's id, register a
/// new account, or bind the device's account to an id and password (isBind). Its fields and
/// buttons are NGUI widgets made as children: Id, Pw, Nick (UIInput), BtnLogin, BtnDevice,
/// BtnReg, BtnBoy, BtnGirl, BtnBind, BtnBack, and the Msg label for what went wrong.
/// </summary>
public class LoginUi : MonoBehaviour {

	public static LoginUi i;
	/// <summary>The screen opens in bind mode: the device's account gets an id and password.</summary>
	public static bool isBind;
	/// <summary>Set when the player logs in again with another account.</summary>
	public static bool isSwitch;

	private LoginStep step = LoginStep.Entry;
	private UIInput id, pw, nick;
	private UILabel title, msg;
	private bool isBoy = true;

	/// <summary>Shows the login screen at a step, opening it if it is not shown.</summary>
	public static void iActStep(LoginStep s) {
		if (i == null) {
			if (LoadUi.i != null) LoadUi.i.Hide();
			new GameObject("LoginUi").AddComponent<LoginUi>();
		}
		i.ActStep(s);
	}

	public void Awake() {
		i = this;
		transform.parent = Global.i.transform;
		title = Label("Title");
		msg = Label("Msg");
		id = Field("Id", LocalLang.LoginAct.id);
		pw = Field("Pw", LocalLang.LoginAct.pw);
		pw.isPassword = true;
		nick = Field("Nick", LocalLang.LoginAct.nick);
		id.text = LoadMgr.i.uId;
		pw.text = LoadMgr.i.uPw;
		Button("BtnLogin", LocalLang.LoginAct.login, OnLogin);
		Button("BtnDevice", LocalLang.LoginAct.device, OnDevice);
		Button("BtnReg", LocalLang.LoginAct.reg, OnReg);
		Button("BtnBoy", LocalLang.LoginAct.boy, go => { isBoy = true; });
		Button("BtnGirl", LocalLang.LoginAct.girl, go => { isBoy = false; });
		Button("BtnBind", LocalLang.LoginAct.bind, OnBind);
		Button("BtnBack", LocalLang.UITxtConst.BTNCANCEL, go => ActStep(LoginStep.Entry));
		ActStep(isBind ? LoginStep.Bind : LoginStep.Entry);
	}

	public void OnDestroy() { if (i == this) i = null; }

	private UILabel Label(string name) {
		return transform.Find(name).GetComponent<UILabel>();
	}
	private UIInput Field(string name, string hint) {
		Transform tf = transform.Find(name);
		UIInput input = tf.GetComponent<UIInput>();
		input.label = tf.Find("Label").GetComponent<UILabel>();
		input.defaultText = hint;
		input.text = "";
		return input;
	}
	private void Button(string name, string text, UIEventListener.VoidDelegate onClick) {
		Transform tf = transform.Find(name);
		tf.GetComponent<BoxCollider>();
		tf.Find("Label").GetComponent<UILabel>().text = text;
		UIEventListener.Get(tf.gameObject).onClick = onClick;
	}

	/// <summary>Shows the widgets of a step.</summary>
	public void ActStep(LoginStep s) {
		step = s;
		bool entry = s == LoginStep.Entry, reg = s == LoginStep.Reg, bind = s == LoginStep.Bind;
		title.text = entry ? LocalLang.LoginAct.titleLogin : reg ? LocalLang.LoginAct.titleReg : LocalLang.LoginAct.titleBind;
		NGUITools.SetActive(transform.Find("BtnLogin").gameObject, entry);
		NGUITools.SetActive(transform.Find("BtnDevice").gameObject, entry);
		NGUITools.SetActive(transform.Find("BtnReg").gameObject, entry || reg);
		NGUITools.SetActive(nick.gameObject, reg);
		NGUITools.SetActive(transform.Find("BtnBoy").gameObject, reg);
		NGUITools.SetActive(transform.Find("BtnGirl").gameObject, reg);
		NGUITools.SetActive(transform.Find("BtnBind").gameObject, bind);
		NGUITools.SetActive(transform.Find("BtnBack").gameObject, !entry);
	}

	/// <summary>A message on the screen, such as why a login failed.</summary>
	public void ShowMsg(string text) { msg.text = text; }

	private void OnLogin(GameObject go) {
		if (Tool.IsEmpty(id.text) || Tool.IsEmpty(pw.text)) {
			ShowMsg(LocalLang.LoginAct.needIdPw);
			return;
		}
		ShowMsg("");
		LoginAction.i.ReqLogin(false, id.text, pw.text);
	}

	private void OnDevice(GameObject go) {
		ShowMsg("");
		LoginAction.i.ReqLogin(true, null, null);
	}

	/// <summary>From the entry the first press shows the registration fields, the second registers.</summary>
	private void OnReg(GameObject go) {
		if (step != LoginStep.Reg) {
			ActStep(LoginStep.Reg);
			return;
		}
		if (Tool.IsEmpty(nick.text)) {
			ShowMsg(LocalLang.LoginAct.needNick);
			return;
		}
		ShowMsg("");
		LoginAction.i.ReqReg(id.text, pw.text, nick.text, isBoy);
	}

	private void OnBind(GameObject go) {
		if (Tool.IsEmpty(id.text) || Tool.IsEmpty(pw.text)) {
			ShowMsg(LocalLang.LoginAct.needIdPw);
			return;
		}
		LoginAction.i.ReqBindId(id.text, pw.text);
	}

	/// <summary>Logged in: the screen goes and the loading screen takes over.</summary>
	public void LoginOk() {
		isSwitch = false;
		Destroy(gameObject);
		i = null;
		LoadUi.i.Go();
	}

	/// <summary>Registered: the new account's name and password are filled in and it logs in.</summary>
	public void RegOk(string userId, string[] names, string password) {
		string account = names.Length > 0 && names[0].Length > 0 ? names[0] : userId;
		id.text = account;
		pw.text = password;
		ShowMsg(string.Format(LocalLang.LoginAct.regOk, account, password));
		ActStep(LoginStep.Entry);
		LoginAction.i.ReqLogin(false, account, password);
	}

	public void RegErr(string text) { ShowMsg(text); }

	/// <summary>The device's account now has an id and password: they are kept and the screen returns to the entry.</summary>
	public void BindSucc() {
		isBind = false;
		Native.i.SaveIdPw(id.text, pw.text);
		ShowMsg(LocalLang.LoginAct.bindOk);
		ActStep(LoginStep.Entry);
	}

} // LoginUi
