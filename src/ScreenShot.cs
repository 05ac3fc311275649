using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Photo mode (GUITexture style): the game's menus are folded away and a shutter button saves the
/// screen as a picture in the phone's photos; close brings the menus back.
/// </summary>
public class ScreenShot : MouseUi {

	public const string SCENE = "ScreenShot";

	/// <summary>Where photo mode was opened from.</summary>
	public enum Type { ON_BTN }

	public static ScreenShot i;
	private static Type openType = Type.ON_BTN;

	/// <summary>Enters photo mode.</summary>
	public static void OpenUi(Type type) {
		openType = type;
		if (i == null) {
			Native.i.LoadLv(SCENE);
			return;
		}
		i.IsAct = true;
	}

	/// <summary>Leaves photo mode.</summary>
	public static void Hide() {
		if (i != null) i.IsAct = false;
	}

	public static bool InScreenShot() {
		return i != null && i.IsAct;
	}

	public Texture2D picShot;
	public Texture2D picShotDown;
	public Texture2D picClose;

	private GUITexture btnShot;
	private GUITexture btnClose;
	private GUIText txtSaved;
	private bool isAct;
	private bool shooting;

	public bool IsAct {
		get { return isAct; }
		set {
			if (isAct == value) return;
			isAct = value;
			if (isAct) {
				Global.i.FoldUi();
				txtSaved.text = string.Empty;
			} else {
				Global.i.RevertUi();
			}
			Tool.ActComp(isAct, btnShot, btnClose, txtSaved);
		}
	}

	void Awake() {
		i = this;
		if (Global.i != null) transform.parent = Global.i.transform;
	}

	void Start() {
		float w = Constants.CST_GAME_WIDTH;
		btnShot = Tool.BldGuiTt(picShot, w / 2 - 40f, 20f, this, null);
		btnShot.name = "btnShot";
		btnClose = Tool.BldGuiTt(picClose, w - 80f, Constants.CST_GAME_HEIGHT - 80f, this, null);
		btnClose.name = "btnClose";
		txtSaved = GameUtils.GetGUITextOrgMat(transform, "txtSaved", TextAnchor.MiddleCenter, w / 2, 120f, string.Empty);
		Tool.DepthComp(9500f, btnShot, btnClose, txtSaved);
		Debug.Log("[ScreenShot] open " + openType);
		IsAct = true;
	}

	void OnDestroy() {
		if (i == this) i = null;
	}

	public override void MouseDown(GUIElement guiE, Vector3 posi) {
		if (guiE == btnShot && picShotDown != null) btnShot.texture = picShotDown;
	}

	public override void MouseUp(GUIElement guiE, Vector3 posi) {
		if (guiE == btnShot) {
			btnShot.texture = picShot;
			if (!shooting) StartCoroutine(Shoot());
		} else if (guiE == btnClose) {
			IsAct = false;
		}
	}

	// the buttons are hidden for the frame that is read, then the picture goes to the photos
	private IEnumerator Shoot() {
		shooting = true;
		Tool.ActComp(false, btnShot, btnClose, txtSaved);
		yield return null;
		Texture2D tt = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		tt.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		tt.Apply();
		byte[] png = tt.EncodeToPNG();
		Destroy(tt);
		string dir = Path.Combine(Application.persistentDataPath, "photos");
		Directory.CreateDirectory(dir);
		string file = Path.Combine(dir, "shot_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".png");
		File.WriteAllBytes(file, png);
		PhoneDevice.Call("savePhoto", file);
		Tool.ActComp(isAct, btnShot, btnClose, txtSaved);
		txtSaved.text = Path.GetFileName(file);
		shooting = false;
	}
}
