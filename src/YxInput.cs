using UnityEngine;

/// <summary>
/// A text input field of the NGUI screens, shown by a TextMesh label: what was typed (text), or
/// the default text while nothing is. A click on it brings up the phone's keyboard.
/// </summary>
public class YxInput : MonoBehaviour {

	public TextMesh label;
	/// <summary>Shown while the field is empty.</summary>
	public string mDefaultText = string.Empty;

	private string mText = string.Empty;

	/// <summary>What was typed.</summary>
	public string text {
		get { return mText; }
		set {
			mText = value ?? string.Empty;
			Fresh();
		}
	}

	/// <summary>The text the label shows, taken as the field's content.</summary>
	public string labelText {
		get { return label != null ? label.text : mText; }
		set { text = value; }
	}

	void Start() {
		Fresh();
	}

	// NGUI's click on the field's collider
	void OnClick() {
		Native.i.GuiTxSetting();
	}

	private void Fresh() {
		if (label != null) label.text = mText.Length > 0 ? mText : (mDefaultText ?? string.Empty);
	}

} // YxInput
