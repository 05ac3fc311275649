using UnityEngine;

/// <summary>
/// Marks an object the player's touches are for. On a GUI element it names how its screen gets
/// the touch (isParent: the element sits under another object, the screen is further up) and
/// the tip shown beside it while it is pressed; on a scene object (a coin, experience, a bone)
/// isPick makes it picked up by a touch.
/// </summary>
public class MsgRecvr : MonoBehaviour {

	/// <summary>A scene object picked up by touching it.</summary>
	public bool isPick;
	/// <summary>The element is not a direct child of its screen.</summary>
	public bool isParent;
	/// <summary>Where the tip shows, from the element.</summary>
	public Dir tipDir = Dir.R;
	public string tipTxt;

	private GUIText tip;

	void Update() {
		if (CommonUtils.IsEmpty(tipTxt)) {
			if (tip != null) tip.gameObject.SetActive(false);
			return;
		}
		if (Input.GetMouseButtonDown(0)) {
			GUIElement e = Element();
			if (e != null && e.HitTest(Input.mousePosition)) ShowTip(e);
		} else if (Input.GetMouseButtonUp(0) && tip != null) {
			tip.gameObject.SetActive(false);
		}
	}

	// the GUI element on this object (none on a scene object)
	private GUIElement Element() {
		GUIElement[] es = GetComponents<GUIElement>();
		return es.Length > 0 ? es[0] : null;
	}

	private void ShowTip(GUIElement e) {
		Rect r = e.GetScreenRect();
		float x, y;
		TextAnchor anchor;
		switch (tipDir) {
			case Dir.L: x = r.xMin; y = r.center.y; anchor = TextAnchor.MiddleRight; break;
			case Dir.U: x = r.center.x; y = r.yMax; anchor = TextAnchor.LowerCenter; break;
			case Dir.D: x = r.center.x; y = r.yMin; anchor = TextAnchor.UpperCenter; break;
			default: x = r.xMax; y = r.center.y; anchor = TextAnchor.MiddleLeft; break;
		}
		if (tip == null) {
			tip = FontTool.GetGUIText(transform, "Tip", FontType.CONTENT, CustomColor.COLOR_WHITE, anchor, 0, 0, tipTxt);
		}
		tip.gameObject.SetActive(true);
		tip.anchor = anchor;
		tip.text = tipTxt;
		Tool.GuiEHV(tip, Tool.UnPxH(x), Tool.UnPxV(y));
		Vector3 p = tip.transform.position;
		tip.transform.position = new Vector3(p.x, p.y, e.transform.position.z + 1);
	}

} // MsgRecvr
