/*
 * A drop-in physics item that can be dragged in front of a pet. When not held, each frame snaps it
 * to the pets' floor height once it falls below it, then freezes its physics there. Touching it
 * starts the pet's "i_circle" animation toward it. Each drag step runs through NewItemMove into
 * HandItemDO, which moves the pet's circling behaviour on by distance. Touch end and
 * AddItemToScene release the hold. The hold state lives in the shared handItem and handItemDogTf.
 */
using UnityEngine;

public class ItemRigibody : ItemBase {
	#region Unity method
	/// <summary>
	/// Floor-level position where the current circling step began. HandItemDO measures drag
	/// distance from it.
	/// </summary>
	Vector3 startPos;
	/// <summary>
	/// Set once HandItemBegin has started circling. While it is false, HandItemDO tries to start
	/// circling itself. HandItemUndo clears it.
	/// </summary>
	bool checkCircleFlag;
	#endregion

	#region public method

	// each frame the item is kept from sinking below the floor (a plain item: the toy rocket)
	void Update() {
		UpdFunction();
	}

	/// <summary>
	/// Returns true when the item was snapped to the floor this frame. UpdCatch then still runs
	/// only for a held item, which UpdPos skips.
	/// </summary>
	public virtual bool UpdFunction() {
		if (!isCatched && UpdPos()) return true;
		UpdCatch();
		return false;
	}

	public virtual bool UpdPos() {
		var yPos = House.i.GetDogYPos();
		if (transform.position.y < yPos) {
			UpdOnCollision();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Turns physics off (kinematic, no gravity), sets the item upright and places it exactly at
	/// floor height. It stays frozen until AddItemToScene turns physics back on.
	/// </summary>
	public virtual bool UpdOnCollision() {
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Rigidbody>().isKinematic = true;
		transform.eulerAngles = Vector3.zero;
		var pos = transform.position;
		pos.y = House.i.GetDogYPos();
		transform.position = pos;
		return true;
	}

	/// <summary>
	/// A held item is pinned at local offset (0,-5,5) under its parent. If its world y then falls
	/// below 3, it is raised to 3 above the floor height.
	/// </summary>
	public virtual bool UpdCatch() {
		if (!isCatched) return false;
		transform.localEulerAngles = Vector3.zero;
		transform.localPosition = new Vector3(0, -5, 5);
		if (transform.position.y < 3) {
			var pos = transform.position;
			pos.y = 3 + House.i.GetDogYPos();
			transform.position = pos;
		}
		return true;
	}

	/// <summary>
	/// Angle 0 about any axis is the identity rotation, so landing resets the local rotation to
	/// upright.
	/// </summary>
	public virtual void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.layer == Constants.LAYER_FLOOR
		    || collision.gameObject.layer == Constants.LAYER_GROUND)
			transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);
	}

	/// <summary>
	/// After the base cleanup, an alert is shown when the item's stock count has reached zero or
	/// below. Then the data reference is dropped.
	/// </summary>
	public override void GC() {
		base.GC();
		if (targetData != null && targetData.num <= 0)
			MsgConfirmUI.i.Alert("10014", targetData.std.name);
		targetData = null;
	}

	/// <summary>
	/// Newly placed items start falling under gravity from rest. HandItemUndo clears any hold left
	/// from before.
	/// </summary>
	public override void AddItemToScene(BagItem itemData, Vector3 pos) {
		base.AddItemToScene(itemData, pos);
		GetComponent<Rigidbody>().useGravity = true;
		GetComponent<Rigidbody>().isKinematic = false;
		if (!GetComponent<Rigidbody>().isKinematic) {
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		}
		HandItemUndo();
	}

	public override void FingerTouchBegin(FingerTouch evt) {
		//按下操作
		base.FingerTouchBegin(evt);
		HandItemBegin();
	}

	public override void FingerTouchMove(FingerTouch evt) {
		base.FingerTouchMove(evt);
	}

	public override void FingerTouchEnd(FingerTouch evt) {
		base.FingerTouchEnd(evt);
		HandItemUndo();
	}
	#endregion

	#region proctect method

	#endregion private method

	/// <summary>
	/// Gives up early if begin is unset, HandFlag vetoes, no pet transform is found, the pet
	/// IsBusing, or the pet is already circling. handItem is set before the pet lookup, so it
	/// remains set even when no pet is found. The pet only gets the item as its target if the
	/// animation actually starts.
	/// </summary>
	void HandItemBegin() {
		if (!begin) return;
		if (!HandFlag()) return;
		handItem = this;
		handItemDogTf = GetHandTf(targetData);
		if (handItemDogTf == null) return;
		if (handItemDogTf.GetComponent<BaseDogScript>().IsBusing()) return;
		var dogData = DataFactory.GetData<CmdData>(handItemDogTf.name);
		if (dogData.NowState == "i_circle") return;

		checkCircleFlag = true;
		var pos = transform.position;
		pos.y = House.i.GetDogYPos();
		startPos = pos;
		if (AnimationManager.GetInstance(
            handItemDogTf.name).PlayTargetAnimation(handItemDogTf.GetComponent<Animation>(), "i_circle")) {
			handItemDogTf.GetComponent<BaseDogScript>().TargetItem = transform;
			handItemDogTf.GetComponent<BaseDogScript>().targetData = targetData;
			handItemDogTf.GetComponent<CursorHit>().handSomething = true;
            handItemDogTf.GetComponent<CursorHit>().itemPos = transform.position;
		}
	}

	/// <summary>
	/// Runs on every drag step. With nothing held yet, it claims this item and starts as on touch.
	/// Otherwise it keeps the pet's itemPos on the item. If circling never started, it retries
	/// starting it. Once circling, it looks at the behaviour. During "i_circle_wind", moving more
	/// than 10 units (squared 100) from startPos starts the sit. In any other behaviour, moving
	/// farther than about 31.6 units (squared 1000) from the pet restarts circling from here.
	/// </summary>
	public void HandItemDO() {
		if (!HandFlag()) return;
		
		#region
		if (ItemBase.handItem == null) {
			ItemBase.handItem = this;
			HandItemBegin();
			return;
		}
		#endregion
		if (handItemDogTf == null) return;
		if (handItemDogTf.GetComponent<BaseDogScript>().IsBusing()) return;
        
		handItemDogTf.GetComponent<CursorHit>().itemPos = transform.position;

		var pos = transform.position;
		pos.y = House.i.GetDogYPos();
		var dogData = DataFactory.GetData<CmdData>(handItemDogTf.name);
		if (!checkCircleFlag && dogData.NowState != "i_circle") {
			startPos = pos;
			if (AnimationManager.GetInstance(
                handItemDogTf.name).PlayTargetAnimation(handItemDogTf.GetComponent<Animation>(), "i_circle")) {
				handItemDogTf.GetComponent<BaseDogScript>().TargetItem = transform;
				handItemDogTf.GetComponent<BaseDogScript>().targetData = targetData;
                handItemDogTf.GetComponent<CursorHit>().handSomething = true;
                handItemDogTf.GetComponent<CursorHit>().itemPos = transform.position;
			}
			return;
		}
		if (dogData.NowState != "i_circle") return;
		switch (dogData.NowBehav) {
			case "i_circle_wind":
				if ((pos - startPos).sqrMagnitude > 100) {
					AnimationManager.GetInstance(
                        handItemDogTf.name)
							.PlayTargetAnimation(
                                handItemDogTf.GetComponent<Animation>(), 
                                dogData.NowState, "i_circle_sit_start");
				}
				break;
			default:
				if ((handItemDogTf.position - pos).sqrMagnitude > 1000) {
					startPos = pos;
					AnimationManager.GetInstance(
                        handItemDogTf.name)
							.PlayTargetAnimation(
                                handItemDogTf.GetComponent<Animation>(), 
                                dogData.NowState, "i_circle_start");
				}
				break;
		}
	}
	
	
	/// <summary>
	/// Clears only the hold flags and the pet's cursor state; handItemDogTf keeps its last value.
	/// </summary>
	public void HandItemUndo() {
		checkCircleFlag = false;
		handItem = null;
		if (handItemDogTf != null) {
			handItemDogTf.GetComponent<CursorHit>().handSomething = false;
			handItemDogTf.GetComponent<CursorHit>().itemPos = Vector3.zero;
		}
	}

	#region item move

	/// <summary>
	/// Screen y sets depth: z = y / Screen.height * 200 + 150. At half the screen height, z =
	/// 0.5*200+150 = 250, so on-screen z runs from 150 to 350. The 100 minimum only matters for
	/// negative y. The world point is then kept at least 3 above the floor and limited by
	/// House.i.actScope.
	/// </summary>
	public override void NewItemMove(Vector3 pos) {
		base.NewItemMove(pos);
		pos.z = pos.y / Screen.height * 200 + 150;
		
		if (pos.y < 3)
			pos.y = 3 + House.i.GetDogYPos();
		if (pos.z < 100)
			pos.z = 100;
		var worldPos = GameUtils.GetWorldPosNearCamera(pos);
		if (worldPos.y < 3)
			worldPos.y = 3 + House.i.GetDogYPos();
		var actScope = House.i.actScope;
		if (worldPos.x < actScope[0])
			worldPos.x = actScope[0];
		else if (worldPos.x > actScope[1])
			worldPos.x = actScope[1];
		else if (worldPos.z < actScope[2])
			worldPos.z = actScope[2];
		transform.position = worldPos;

		HandItemDO();
	}

	#endregion

	/// <summary>
	/// Overridable veto: returning false stops both HandItemBegin and HandItemDO.
	/// </summary>
	public virtual bool HandFlag() {
		return true;
	}

	public virtual bool RecoverItem(object param) {
		return true;
	}
}
