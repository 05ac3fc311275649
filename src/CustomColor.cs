using UnityEngine;

/// <summary>The text colours of the GUI-text screens.</summary>
public class CustomColor {

	/// <summary>Orange of plain texts.</summary>
	public static readonly Color COLOR_ORG = new Color(1f, 0.55f, 0.1f, 1f);
	/// <summary>Brown of button texts.</summary>
	public static readonly Color COLOR_BTN = new Color(0.45f, 0.25f, 0.05f, 1f);
	public static readonly Color COLOR_WHITE = Color.white;

} // CustomColor
