using UnityEngine;

/// <summary>
/// The game's input dispatcher. Each frame it reads the pointer and hands a press, its moves and
/// its release to one target: first a GUI element (the nearest MouseUi above it), else the scene
/// object under the pointer (the nearest ItemBase, BaseBehaviour or MouseGo above the hit).
/// A second press on the same ItemBase or BaseBehaviour soon after the first is a double click:
/// that press gets FingerDoubleClick instead of a new touch.
/// </summary>
public class FingerManager : MonoBehaviour {

	public static FingerManager i;

	/// <summary>Longest gap between two presses that still makes a double click, in seconds.</summary>
	public const float DOUBLE_CLICK_TIME = 0.3f;

	/// <summary>Time of the last press that may start a double click; 0 means none.</summary>
	public float lastTouchTime;

	// the target of the press being held (one of these is set)
	MouseUi guiTarget;
	GUIElement guiElement;
	ItemBase itemTarget;
	BaseBehaviour behTarget;
	MouseGo goTarget;
	Transform hitTf;

	Component lastPressed;      // target of the previous press, for double clicks
	bool holding;
	Vector3 prePosi;
	Vector3 hitStartPos;

	void Awake() {
		i = this;
	}

	void Update() {
		Vector3 posi = Input.mousePosition;
		if (Input.GetMouseButtonDown(0)) {
			Press(posi);
		} else if (holding && Input.GetMouseButton(0) && posi != prePosi) {
			Move(posi);
		}
		if (Input.GetMouseButtonUp(0) && holding) {
			Release(posi);
		}
	}

	#region dispatch

	void Press(Vector3 posi) {
		Clear();
		prePosi = posi;

		// the GUI layer is above the scene
		GUIElement guiE = HitGui(posi);
		if (guiE != null) {
			MouseUi ui = guiE.GetComponentInParent<MouseUi>();
			if (ui != null) {
				guiTarget = ui;
				guiElement = guiE;
				holding = true;
				lastPressed = null;
				ui.MouseDown(guiE, posi);
				return;
			}
		}

		RaycastHit hit;
		Camera cam = ActCamera();
		if (cam == null || !Physics.Raycast(cam.ScreenPointToRay(posi), out hit)) {
			lastPressed = null;
			return;
		}
		hitTf = hit.transform;
		hitStartPos = hit.point;

		Component target = hitTf.GetComponentInParent<ItemBase>();
		if (target == null) target = hitTf.GetComponentInParent<BaseBehaviour>();
		if (target != null) {
			FingerTouch evt = new FingerTouch(posi, hitStartPos);
			if (target == lastPressed && lastTouchTime > 0 && Time.time - lastTouchTime < DOUBLE_CLICK_TIME) {
				// the second press of a double click gets no touch of its own
				lastTouchTime = 0;
				lastPressed = null;
				if (target is ItemBase) ((ItemBase)target).FingerDoubleClick(evt);
				else ((BaseBehaviour)target).FingerDoubleClick(evt);
				return;
			}
			lastPressed = target;
			lastTouchTime = Time.time;
			holding = true;
			if (target is ItemBase) {
				itemTarget = (ItemBase)target;
				itemTarget.FingerTouchBegin(evt);
			} else {
				behTarget = (BaseBehaviour)target;
				behTarget.FingerTouchBegin(evt);
			}
			return;
		}

		lastPressed = null;
		goTarget = hitTf.GetComponentInParent<MouseGo>();
		if (goTarget != null) {
			holding = true;
			goTarget.MouseDown(hitTf, posi);
		}
	}

	void Move(Vector3 posi) {
		prePosi = posi;
		if (guiTarget != null) {
			guiTarget.MouseMove(guiElement, posi);
		} else if (itemTarget != null) {
			if (!itemTarget.gameObject.activeInHierarchy) {
				Cancel(posi);
				return;
			}
			itemTarget.FingerTouchMove(new FingerTouch(posi, hitStartPos));
		} else if (goTarget != null) {
			goTarget.MouseMove(hitTf, posi);
		}
	}

	void Release(Vector3 posi) {
		if (guiTarget != null) {
			guiTarget.MouseUp(guiElement, posi);
		} else if (itemTarget != null) {
			if (!itemTarget.gameObject.activeInHierarchy) {
				Cancel(posi);
				return;
			}
			itemTarget.FingerTouchEnd(new FingerTouch(posi, hitStartPos));
		} else if (behTarget != null) {
			behTarget.FingerTouchEnd(new FingerTouch(posi, hitStartPos));
		} else if (goTarget != null) {
			goTarget.MouseUp(hitTf, posi);
		}
		Clear();
	}

	/// <summary>The held item went away (hidden or destroyed) before the finger was lifted.</summary>
	void Cancel(Vector3 posi) {
		if (itemTarget != null) itemTarget.FingerTouchCancel(new FingerTouch(posi, hitStartPos));
		Clear();
	}

	void Clear() {
		holding = false;
		guiTarget = null;
		guiElement = null;
		itemTarget = null;
		behTarget = null;
		goTarget = null;
		hitTf = null;
	}

	#endregion

	#region lookup

	/// <summary>The top GUI element under the pointer, through the main camera's GUI layer.</summary>
	static GUIElement HitGui(Vector3 posi) {
		GUILayer layer = null;
		if (Camera.main != null) layer = Camera.main.GetComponent<GUILayer>();
		if (layer == null) layer = Object.FindObjectOfType<GUILayer>();
		return layer != null ? layer.HitTest(posi) : null;
	}

	/// <summary>The camera the scene is seen through: the active one of the place, else the main one.</summary>
	static Camera ActCamera() {
		if (Global.i != null && Global.i.actCamera != null) {
			Camera cam = Global.i.actCamera.GetComponent<Camera>();
			if (cam != null && cam.enabled) return cam;
		}
		return Camera.main;
	}

	#endregion
}
