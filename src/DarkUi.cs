using UnityEngine;

/// <summary>
/// The dark cover over the whole screen while the game waits (a scene or a reply loading): while
/// it is on, it lies above every other GUI element, so touches reach nothing else. It also holds
/// the one-pixel textures the screens use (black, dark, none, white). Built in code: DarkUi/Dark.
/// </summary>
public class DarkUi : MonoBehaviour {

	/// <summary>Above every screen's depth.</summary>
	private const float DEPTH = 30000f;

	private static DarkUi _i;
	public static DarkUi i {
		get {
			if (_i == null) {
				GameObject go = new GameObject("DarkUi");
				if (Global.i != null) go.transform.parent = Global.i.transform;
				_i = go.AddComponent<DarkUi>();
			}
			return _i;
		}
	}

	public Texture2D blackTt;
	public Texture2D darkTt;
	public Texture2D noneTt;
	public Texture2D whiteTt;

	private GUITexture dark;

	void Awake() {
		_i = this;
		blackTt = Tool.Bld1PxTt(0, 0, 0, 1);
		darkTt = Tool.Bld1PxTt(0, 0, 0, 0.5f);
		noneTt = Tool.Bld1PxTt(0, 0, 0, 0);
		whiteTt = Tool.Bld1PxTt(1, 1, 1, 1);
		dark = Tool.BldGuiTt(0, 0, (float)Constants.CST_GAME_WIDTH, (float)Constants.CST_GAME_HEIGHT, this);
		dark.name = "Dark";
		dark.texture = darkTt;
		Tool.DepthComp(DEPTH, dark);
		dark.gameObject.SetActive(false);
	}

	/// <summary>Whether the cover is on.</summary>
	public bool isAct {
		get { return dark != null && dark.gameObject.activeSelf; }
		set { if (dark != null) dark.gameObject.SetActive(value); }
	}

	/// <summary>Takes the cover away.</summary>
	public void Unact() {
		isAct = false;
	}

} // DarkUi
