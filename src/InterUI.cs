using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The relation panels of pets (scene "InterUI"), one for each pet whose panel is open; they all
/// close when their pets leave.
/// </summary>
public class InterUI : BaseUI {
	private static List<InterUI> opened = new List<InterUI>();

	public void Awake() {
		transform.parent = Global.i.transform;
		opened.Add(this);
	}

	public void OnDestroy() {
		opened.Remove(this);
	}

	/// <summary>Closes every open relation panel.</summary>
	public static void UnactAll() {
		foreach (InterUI ui in opened.ToArray()) Tool.Destroy(ui);
		opened.Clear();
	}
}
