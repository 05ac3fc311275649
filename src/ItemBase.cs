using UnityEngine;

public class ItemBase : MonoBehaviour {
	public virtual void GC() {}
	public virtual void AwakeFunc() {}
	public virtual void StartFunc() {}
	public virtual void OverItem() {}
	public virtual bool HandFlag() { return false; }
	public virtual bool UpdFunction() { return false; }
	public virtual void ResetTexture(string s) {}
	public virtual void NewItemMove(Vector3 v) {}
	public virtual void InitItem(object o) {}
	public virtual bool RecoverItem(object o) { return false; }
	public virtual void AddItemToScene(BagItem item, Vector3 pos) {}
	public virtual void FingerTouchBegin(FingerTouch evt) {}
	public virtual void FingerTouchMove(FingerTouch evt) {}
	public virtual void FingerTouchEnd(FingerTouch evt) {}
	public virtual void FingerTouchCancel(FingerTouch evt) {}
	public virtual void FingerDoubleClick(FingerTouch evt) {}
	public virtual void OnCollisionEnter(Collision c) {}
	public virtual void PlayAnimNoticeStart(AnimState s) {}
	public virtual void PlayAnimNoticeEnd(AnimState s) {}
}
