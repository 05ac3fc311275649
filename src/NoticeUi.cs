using UnityEngine;

/// <summary>
/// The notice line over the screen: a text that goes away by itself after a few seconds
/// (iNote), or stays until Unact (iNoteForever). Built in code: NoticeUi/Panel/Text.
/// </summary>
public class NoticeUi : MonoBehaviour {

	/// <summary>Seconds a notice shows.</summary>
	private const float NOTE_TIME = 2.5f;

	private static NoticeUi _i;
	public static NoticeUi i {
		get {
			if (_i == null) {
				GameObject go = new GameObject("NoticeUi");
				if (Global.i != null) go.transform.parent = Global.i.transform;
				_i = go.AddComponent<NoticeUi>();
			}
			return _i;
		}
	}

	private GameObject panel;
	private UILabel text;
	/// <summary>When the notice shown goes away; never for a lasting one.</summary>
	private float hideTime;

	/// <summary>Shows msg for a few seconds.</summary>
	public static void iNote(string msg) {
		i.Note(msg, Time.time + NOTE_TIME);
	}

	/// <summary>Shows msg until Unact.</summary>
	public static void iNoteForever(string msg) {
		i.Note(msg, float.MaxValue);
	}

	/// <summary>Takes the notice away.</summary>
	public static void Unact() {
		if (_i != null) _i.panel.SetActive(false);
	}

	void Awake() {
		_i = this;
		panel = new GameObject("Panel");
		panel.transform.parent = transform;
		panel.transform.localPosition = new Vector3(0, 200, 0);
		panel.transform.localScale = Vector3.one;
		GameObject t = new GameObject("Text");
		t.transform.parent = panel.transform;
		t.transform.localPosition = Vector3.zero;
		t.transform.localScale = Vector3.one;
		text = t.AddComponent<UILabel>();
		text.lineWidth = 600;
		panel.SetActive(false);
	}

	void Update() {
		if (panel.activeSelf && Time.time >= hideTime) panel.SetActive(false);
	}

	private void Note(string msg, float until) {
		text.text = msg ?? string.Empty;
		hideTime = until;
		panel.SetActive(true);
	}

} // NoticeUi
