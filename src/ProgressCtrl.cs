using UnityEngine;

/// <summary>
/// A progress bar with its numbers: a range of values, the current value, the bar sprite filled
/// to its share of the range and a "value/max" label.
/// </summary>
public class ProgressCtrl : MonoBehaviour {

	public UISprite bar;
	public UILabel label;

	private float minVal;
	private float maxVal = 1f;
	private float curValue;

	/// <summary>The range the bar shows, from min to max.</summary>
	public void SetSize(float min, float max) {
		minVal = min;
		maxVal = max;
		Fresh();
	}

	/// <summary>The value reached.</summary>
	public void SetCurValue(float value) {
		curValue = value;
		Fresh();
	}

	/// <summary>Shows or hides the bar.</summary>
	public void activeUse(bool use) {
		NGUITools.SetActive(gameObject, use);
	}

	private void Fresh() {
		float range = maxVal - minVal;
		if (bar != null) bar.fillAmount = range > 0 ? Mathf.Clamp01((curValue - minVal) / range) : 0f;
		if (label != null) label.text = (int)curValue + "/" + (int)maxVal;
	}

} // ProgressCtrl
