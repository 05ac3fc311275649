using UnityEngine;

public class BaseBehaviour : MonoBehaviour {
	public virtual void FingerTouchBegin(FingerTouch evt) {}
	public virtual void FingerTouchEnd(FingerTouch evt) {}
	public virtual void FingerDoubleClick(FingerTouch evt) {}
}
