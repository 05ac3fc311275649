using UnityEngine;

/// <summary>
/// Dirt left in the yard (a pet's droppings). It can be picked up and dragged; letting it go over
/// the dustbin of the tool menu throws it away. dustData holds the record it was built from.
/// </summary>
public class ItemDust : ItemBase {

	/// <summary>The record the dirt was built from (ShitData for droppings).</summary>
	public object dustData;

	public T GetDustData<T>() where T : class {
		return dustData as T;
	}

	public override void FingerTouchBegin(FingerTouch evt) {
		base.FingerTouchBegin(evt);
		if (RMenuUi.i != null && evt != null) RMenuUi.i.DustDown(evt.position);
	}

	public override void FingerTouchMove(FingerTouch evt) {
		base.FingerTouchMove(evt);
		if (RMenuUi.i != null) RMenuUi.i.DustDown(evt.position);
	}

	/// <summary>Released over the dustbin, the dirt is thrown away.</summary>
	public override void FingerTouchEnd(FingerTouch evt) {
		base.FingerTouchEnd(evt);
		if (RMenuUi.i != null && RMenuUi.i.DustUp(evt != null ? evt.position : Input.mousePosition) && dustData != null)
			RecoverItem(dustData);
	}

	public override void FingerTouchCancel(FingerTouch evt) {
		base.FingerTouchCancel(evt);
		if (RMenuUi.i != null) RMenuUi.i.DustUp(evt != null ? evt.position : Input.mousePosition);
	}

	/// <summary>The dirt is held close to the camera: depth 30 at the bottom of the screen, 230 at the top.</summary>
	public override void NewItemMove(Vector3 pos) {
		base.NewItemMove(pos);
		transform.position = GameUtils.GetWorldPosNearCamera(new Vector3(pos.x, pos.y, pos.y / Screen.height * 200 + 30));
	}
}
