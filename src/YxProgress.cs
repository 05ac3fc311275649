using UnityEngine;

/// <summary>A progress bar of an NGUI list item: the bar sprite filled to a share.</summary>
public class YxProgress : MonoBehaviour {

	public UISprite bar;

	/// <summary>Fills the bar to per (0..1).</summary>
	public void UpdProgress(float per) {
		if (bar == null) return;
		bar.fillAmount = Mathf.Clamp01(per);
	}

} // YxProgress
