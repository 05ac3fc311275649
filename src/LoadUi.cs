using System.Collections;
using UnityEngine;

/// <summary>
/// The loading screen between login and the home scene: a progress label that fills over time and
/// faster with each stage the start passes (GoFaster), until the scene is entered.
/// </summary>
public class LoadUi : MonoBehaviour {

	public static LoadUi i;

	private UILabel progressLbl;
	private float progress;
	private float speed = 0.1f;
	private bool going;

	public void Awake() {
		i = this;
		transform.parent = Global.i.transform;
		progressLbl = transform.Find("Progress").GetComponent<UILabel>();
		NGUITools.SetActive(gameObject, false);
	}

	public void OnDestroy() { if (i == this) i = null; }

	/// <summary>Logged in: the screen shows and the login stage is passed.</summary>
	public void Go() {
		NGUITools.SetActive(gameObject, true);
		going = true;
		StartCoroutine(Progress());
		Checker.i.LoginOk();
	}

	/// <summary>A stage passed: the progress runs faster.</summary>
	public void GoFaster() { speed *= 1.5f; }

	private IEnumerator Progress() {
		while (going) {
			// the bar fills towards 99% and waits there for the scene
			progress = Mathf.Min(0.99f, progress + speed * Time.deltaTime);
			progressLbl.text = string.Format(LocalLang.LoadUi.progress, Mathf.FloorToInt(progress * 100));
			yield return null;
		}
	}

	/// <summary>The game is entered, or the login screen is back: the loading screen hides and starts over.</summary>
	public void Hide() {
		going = false;
		progress = 0;
		NGUITools.SetActive(gameObject, false);
	}

} // LoadUi
