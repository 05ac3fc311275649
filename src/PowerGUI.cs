using UnityEngine;

/// <summary>
/// A "power spent" popup of the user panel: a background and the number, rising for a while and
/// then removed.
/// </summary>
public class PowerGUI {

	/// <summary>How long a popup rises, in seconds, and how far, in game pixels.</summary>
	private const float LIFE = 1.5f;
	private const float RISE = 45f;

	public GUITexture guiPowerBg;
	public GUITexture guiPowerNum;
	private float startTime = Time.time;

	public bool Visible {
		set { Tool.ActComp(value, guiPowerBg, guiPowerNum); }
	}

	/// <summary>Moves the popup up for this frame; once it has risen all the way it is removed and false is given.</summary>
	public bool ChgPos() {
		float t = Time.time - startTime;
		if (t >= LIFE || guiPowerBg == null || guiPowerNum == null) {
			Tool.Destroy(guiPowerBg, guiPowerNum);
			return false;
		}
		float step = RISE * Time.deltaTime / LIFE;
		Rise(guiPowerBg, step);
		Rise(guiPowerNum, step);
		return true;
	}

	private static void Rise(GUITexture gt, float step) {
		Rect r = gt.pixelInset;
		r.y += step * Screen.height / (float)Constants.CST_GAME_HEIGHT;
		gt.pixelInset = r;
	}

} // PowerGUI
