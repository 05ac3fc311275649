using UnityEngine;

/// <summary>
/// Shows the icons over the pets (TepmUI's alert icons) only where the pets are looked at: in the
/// room and the yard, not in the park or while planting.
/// </summary>
public class IconViewMng
{
	static IconViewMng _i;
	public static IconViewMng i
	{
		get
		{
			if (_i == null) _i = new IconViewMng();
			return _i;
		}
	}

	public void OnRoom() { Show(true); }
	public void OnYard() { Show(true); }
	public void OnPark() { Show(false); }
	public void OnFarm() { Show(false); }

	void Show(bool act)
	{
		if (TepmUI.i == null) return;
		foreach (GUITexture tt in TepmUI.i.guiTtDict.Values)
		{
			if (tt != null) tt.enabled = act;
		}
	}
}
