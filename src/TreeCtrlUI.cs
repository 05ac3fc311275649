using UnityEngine;

/// <summary>
/// The control panel of the tree in the yard (water, shake, exchange), on the tree's scene
/// object; other menus hide it when they open.
/// </summary>
public class TreeCtrlUI : MonoBehaviour {

	public static TreeCtrlUI i;

	void Awake() {
		i = this;
	}

	void OnDestroy() {
		if (i == this) i = null;
	}

	/// <summary>Hides the panel.</summary>
	public void HidePanel() {
		NGUITools.SetActive(gameObject, false);
	}
}
