using UnityEngine;

/// <summary>
/// One finger event handed to ItemBase and BaseBehaviour targets by FingerManager. A new one is
/// made for every event, so an item can keep its begin, last move and end events apart.
/// </summary>
public class FingerTouch {
	/// <summary>Screen position of the finger for this event.</summary>
	public Vector3 position;

	/// <summary>World point where the press first hit the target's collider.</summary>
	public Vector3 hitStartPos;

	public FingerTouch(Vector3 position, Vector3 hitStartPos) {
		this.position = position;
		this.hitStartPos = hitStartPos;
	}
}
