using UnityEngine;

/// <summary>
/// The park's panel over the scene; the friend list hides it when the player presses elsewhere.
/// Hiding keeps the object for showing it again.
/// </summary>
public class ParkUi : MouseUi {
	public static ParkUi i;

	private bool act = true;

	public bool isAct {
		get { return act; }
		set {
			act = value;
			Tool.ActComp(value, this);
			gameObject.SetActive(true);
		}
	}

	public void Awake() {
		i = this;
	}

	public void OnDestroy() {
		if (i == this) i = null;
	}
}
