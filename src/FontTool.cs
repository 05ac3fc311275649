using UnityEngine;

/// <summary>
/// Makes the GUIText texts of the GUITexture-style screens: placed in game pixels, with the
/// content or the button font and a colour.
/// </summary>
public static class FontTool {

	private static readonly Color COLOR_GRAY = new Color(0.5f, 0.5f, 0.5f, 1f);

	/// <summary>A text named name under parent, anchored at (x, y) in game pixels.</summary>
	public static GUIText GetGUIText(Transform parent, string name, FontType font, Color color, TextAnchor anchor, float x, float y, string text) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent;
			go.layer = parent.gameObject.layer;
		}
		// placed by its pixel offset alone, as the GUITextures are
		Vector3 p = go.transform.position;
		go.transform.position = new Vector3(0, 0, p.z);
		go.transform.localScale = Vector3.one;
		GUIText gt = go.AddComponent<GUIText>();
		if (Global.i != null) {
			if (font == FontType.BTN) {
				gt.font = Global.i.btnFont;
				gt.material = Global.i.btnMat;
			} else {
				gt.font = Global.i.font;
				gt.material = Global.i.fontOrgMat;
			}
		}
		gt.color = color;
		gt.anchor = anchor;
		gt.text = text ?? string.Empty;
		Tool.GuiEHV(gt, x, y);
		return gt;
	}

	/// <summary>A content text centred on (x, y), in the orange text colour.</summary>
	public static GUIText GetGUITextCC(Component parent, float x, float y, string text) {
		return CC(parent, CustomColor.COLOR_ORG, x, y, text);
	}
	public static GUIText GetGUITextCC(Component parent, float x, float y) {
		return GetGUITextCC(parent, x, y, string.Empty);
	}
	/// <summary>A grey text centred on (x, y), as a placeholder is shown.</summary>
	public static GUIText GetGUITextGrayMatCC(Component parent, float x, float y, string text) {
		return CC(parent, COLOR_GRAY, x, y, text);
	}
	public static GUIText GetGUITextWhiteMatCC(Component parent, float x, float y, string text) {
		return CC(parent, CustomColor.COLOR_WHITE, x, y, text);
	}
	public static GUIText GetGUITextWhiteMatCC(Component parent, float x, float y) {
		return GetGUITextWhiteMatCC(parent, x, y, string.Empty);
	}

	private static GUIText CC(Component parent, Color color, float x, float y, string text) {
		return GetGUIText(parent != null ? parent.transform : null, "GUIText", FontType.CONTENT, color, TextAnchor.MiddleCenter, x, y, text);
	}

} // FontTool
