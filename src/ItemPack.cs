using UnityEngine;

/// <summary>
/// A toy from the bag (ball, balloon, firework, frisbee). It follows the finger while held, a
/// pet watches it, and letting it go over the pack icon of the tool menu puts it back.
/// </summary>
public class ItemPack : ItemBase {

	public override void FingerTouchBegin(FingerTouch evt) {
		base.FingerTouchBegin(evt);
		if (HandFlag()) {
			handItem = this;
			handItemDogTf = GetHandTf(targetData);
			SetCursor(true);
		}
		if (RMenuUi.i != null && evt != null) RMenuUi.i.PackDown(evt.position);
	}

	public override void FingerTouchMove(FingerTouch evt) {
		base.FingerTouchMove(evt);
		if (handItem == this) SetCursor(true);
		if (RMenuUi.i != null) RMenuUi.i.PackDown(evt.position);
	}

	/// <summary>Released over the pack icon, the toy goes back to the bag.</summary>
	public override void FingerTouchEnd(FingerTouch evt) {
		base.FingerTouchEnd(evt);
		ReleaseHand();
		if (RMenuUi.i != null && RMenuUi.i.PackUp(evt != null ? evt.position : Input.mousePosition) && targetData != null)
			RecoverItem(targetData);
	}

	public override void FingerTouchCancel(FingerTouch evt) {
		base.FingerTouchCancel(evt);
		ReleaseHand();
	}

	/// <summary>The toy is held at the finger, farther away the higher the finger is on the screen.</summary>
	public override void NewItemMove(Vector3 pos) {
		base.NewItemMove(pos);
		Vector3 worldPos = GameUtils.GetWorldPosNearCamera(new Vector3(pos.x, pos.y, pos.y / Screen.height * 200 + 100));
		if (House.i != null && worldPos.y < House.i.GetDogYPos() + 3) worldPos.y = House.i.GetDogYPos() + 3;
		transform.position = worldPos;
	}

	/// <summary>The toy leaves the scene and stays in the bag.</summary>
	public override bool RecoverItem(object param) {
		ReleasePack();
		return base.RecoverItem(param);
	}

	public override void GC() {
		ReleasePack();
		base.GC();
	}

	/// <summary>Lets go of the pets that were after this toy.</summary>
	public void ReleasePack() {
		ReleaseHand();
		if (DogTf != null) {
			BaseDogScript dog = DogTf.GetComponent<BaseDogScript>();
			if (dog != null && dog.TargetItem == transform) dog.ClearTarget();
		}
		if (handItemDogTf != null) {
			BaseDogScript dog = handItemDogTf.GetComponent<BaseDogScript>();
			if (dog != null && dog.TargetItem == transform) dog.ClearTarget();
		}
		DogTf = null;
		handItemDogTf = null;
	}

	/// <summary>The pet for the toy: the owner's healthy pet nearest to it.</summary>
	protected Transform GetDogTf(BagItem item) {
		return GetNearDog(item);
	}

	/// <summary>The selected pet when it can play, else the pet for the toy.</summary>
	protected Transform GetSltDogFirst(BagItem item) {
		Transform dog = DogMgr.i.GetNowSltDog();
		if (dog != null && !DataFactory.GetData<GameData>(dog.name).IsSick) return dog;
		return GetDogTf(item);
	}

	void SetCursor(bool hand) {
		if (handItemDogTf == null) return;
		CursorHit cursor = handItemDogTf.GetComponent<CursorHit>();
		if (cursor == null) return;
		cursor.handSomething = hand;
		cursor.itemPos = hand ? transform.position : Vector3.zero;
	}

	void ReleaseHand() {
		SetCursor(false);
		if (handItem == this) handItem = null;
	}
}
