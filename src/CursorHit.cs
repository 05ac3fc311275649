using UnityEngine;

/// <summary>
/// Sits on a pet: while the player holds an item near it (handSomething), the pet keeps turning
/// to face the item's position (itemPos).
/// </summary>
public class CursorHit : MonoBehaviour {

	public bool handSomething;
	public Vector3 itemPos;

	void Update() {
		if (!handSomething) return;
		Vector3 dir = itemPos - transform.position;
		dir.y = 0;
		if (dir.sqrMagnitude < 1) return;
		GameUtils.Rotate(transform, dir);
	}
}
