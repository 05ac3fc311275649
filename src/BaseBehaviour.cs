using UnityEngine;

/// <summary>
/// Base of the farm's scene scripts (garden, cells, earth, flowers, care icons, buttons). The input
/// dispatcher (FingerManager) hands the touch gestures on the object hit to it; a part that does not
/// take a gesture leaves it to the nearest scripted object above it (its cell, the garden).
/// </summary>
public class BaseBehaviour : MonoBehaviour {

	/// <summary>The nearest BaseBehaviour on a parent object, or null at the top.</summary>
	protected BaseBehaviour Owner
	{
		get
		{
			Transform p = transform.parent;
			return p != null ? p.gameObject.GetComponentInParent<BaseBehaviour>() : null;
		}
	}

	public virtual void FingerTouchBegin(FingerTouch evt)
	{
		BaseBehaviour owner = Owner;
		if (owner != null) owner.FingerTouchBegin(evt);
	}

	public virtual void FingerTouchEnd(FingerTouch evt)
	{
		BaseBehaviour owner = Owner;
		if (owner != null) owner.FingerTouchEnd(evt);
	}

	public virtual void FingerDoubleClick(FingerTouch evt)
	{
		BaseBehaviour owner = Owner;
		if (owner != null) owner.FingerDoubleClick(evt);
	}
}
