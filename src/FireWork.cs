/*
 * A bag item that is used by double click: it spends a second bag item, plays a firework over
 * itself and gathers the healthy dogs in front of the camera to watch. DoubleClick fills itemId
 * and itemIdx with the combined ids. FireWorkMgr's coroutine later calls SendUseMsg, which reports
 * the use with those ids and destroys the object, so DoubleClick must run first for the ids to be
 * set.
 */
using System;
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class FireWork : ItemPack {
	private string itemId = string.Empty;
	private string itemIdx = string.Empty;
	private GameObject m_fireWork;
	public BagItem m_itemData;
	public override void FingerTouchBegin(FingerTouch evt) {
		base.FingerTouchBegin(evt);
	}
	public override void FingerTouchMove(FingerTouch evt) {
		base.FingerTouchMove(evt);
	}
	public override void FingerTouchEnd(FingerTouch evt) {
		base.FingerTouchEnd(evt);
	}
	public void DoubleClick(FingerTouch evt) {
		if (targetData == null) {
			return;
		}
		this.itemId = this.targetData.sId;
		this.itemIdx = this.targetData.idx;
		// Without the required second item the use stops here, and a confirm dialog with
		// GameUtils.BuyXiang as its OK handler is shown instead.
		BagItem dataById = BagMgr.i.GetDataById(545325060);
		if (dataById == null) {
			MsgConfirmUI.i.Alert(2, new OkFunction(GameUtils.BuyXiang), 545325057, null, null, "10332", new string[]
			{
				this.targetData.sId
			});
			return;
		}
		// Ids are joined with an underscore, so the report names both consumed items.
		this.itemId = this.itemId + "_" + dataById.sId;
		this.itemIdx = this.itemIdx + "_" + dataById.idx;
		BagMgr.i.DelItem(dataById);
		BagMgr.i.DelItemInUI(this.targetData);
		FireWorkMgr.i.PlayFireWork(base.transform);
		Transform dogTf = null;
		int index = 0;
		int sign = -1;
		foreach (Transform current in DogMgr.i.AllDogs.Values) {
			dogTf = current;
			if (!DataFactory.GetData<GameData>(dogTf.name).IsSick) {
				Vector3 worldPosition = GameUtils.GetWorldPosition(new Vector3(Cons.hScrnH, 0f, Global.i.actCamera.GetComponent<Camera>().nearClipPlane + 250f));
				// Every dog starts from the same base point, and offsets along x run 0, -20, +40,
				// -60 and so on, alternating sides with growing distance.
				worldPosition.x -= index * 20 * sign;
				index++;
				sign *= -1;
				worldPosition.y = House.i.GetDogYPos();
				dogTf.position = worldPosition;
				dogTf.localRotation = Quaternion.AngleAxis(0f, Vector3.up);
				AnimationManager.GetInstance(dogTf.name).PlayTargetAnimation(dogTf.GetComponent<Animation>(), "viewPlayBall");
			}
		}
	}
	public override void FingerTouchCancel(FingerTouch evt) {
		base.FingerTouchCancel(evt);
		this.FingerTouchEnd(evt);
	}
	public void SendUseMsg() {
		if (this.targetData != null) {
			GameUtils.UseFirwork(this.targetData, this.itemId, this.itemIdx, DataFactory.MyUserId,0);
		}
		ItemManager.RemoveItem(this);
		this.ReleasePack();
		UnityEngine.Object.Destroy(base.gameObject);
	}
	public override void ResetTexture(string itemId) {
		Texture res = Store.i.GetRes<Texture>(GameUtils.GetResPathById(itemId));
		base.GetComponent<Renderer>().material.mainTexture = res;
	}
}
