using UnityEngine;

/// <summary>
/// Base of every item a finger can touch in the house and yard: toys, food, coins, the coin
/// furniture icon. FingerManager hands it the touch events; ItemManager builds, moves and removes
/// it. Awake and Start call AwakeFunc and StartFunc, so subclasses extend those instead.
/// </summary>
public class ItemBase : MonoBehaviour {

	/// <summary>The item the player is holding now (the pet circles it), if any.</summary>
	public static ItemBase handItem;

	/// <summary>The bag item this object shows.</summary>
	public BagItem targetData;
	/// <summary>Name the item had when it entered the scene.</summary>
	public string targetName;

	/// <summary>The pet that reacted to the item while it was held.</summary>
	public Transform handItemDogTf;
	/// <summary>The pet the item is played with.</summary>
	public Transform DogTf;

	/// <summary>A touch is down on the item.</summary>
	public bool begin;
	/// <summary>The item was dragged during the current touch.</summary>
	public bool moved;
	/// <summary>A pet holds the item in its mouth.</summary>
	public bool isCatched;
	/// <summary>Set to let the next floor contact pass without the pet reacting.</summary>
	public bool touchFloorDoNothing;

	/// <summary>The events of the current (or last) touch: press, last move (null when none), release.</summary>
	public FingerTouch beginEvt;
	public FingerTouch moveEvt;
	public FingerTouch endEvt;

	#region life cycle

	void Awake() {
		AwakeFunc();
	}

	void Start() {
		StartFunc();
	}

	public virtual void AwakeFunc() {
		targetName = name;
	}

	/// <summary>Gives the item the texture of its bag item once it is in the scene.</summary>
	public virtual void StartFunc() {
		if (targetData != null) ResetTexture(targetData.sId);
	}

	/// <summary>Takes the item out of the scene.</summary>
	public virtual void GC() {
		ItemManager.RemoveItem(this);
		if (handItem == this) handItem = null;
		Destroy(gameObject);
	}

	/// <summary>The item has done its work: it leaves the scene.</summary>
	public virtual void OverItem() {
		GC();
	}

	#endregion

	#region scene

	/// <summary>Places the item for the bag item at a screen position, in front of the camera.</summary>
	public virtual void AddItemToScene(BagItem itemData, Vector3 pos) {
		targetData = itemData;
		targetName = name;
		isCatched = false;
		moved = false;
		if (transform.parent == null && Global.i != null && Global.i.itemTier != null)
			transform.parent = Global.i.itemTier;
		// Depth follows the screen height as for a dragged item: 150 at the bottom, 350 at the top.
		transform.position = GameUtils.GetWorldPosNearCamera(new Vector3(pos.x, pos.y, pos.y / Screen.height * 200 + 150));
		CheckPosition();
	}

	/// <summary>
	/// Shows the item still under tfParent on the given layer (the detail view of the bag) and
	/// returns its transform.
	/// </summary>
	public Transform AddItemToScene(BagItem itemData, Vector3 pos, Transform tfParent, LayerMask layer) {
		targetData = itemData;
		targetName = name;
		transform.parent = tfParent;
		transform.localPosition = Vector3.zero;
		transform.localEulerAngles = Vector3.zero;
		if (itemData.std != null) transform.localScale = Vector3.one * itemData.std.fbxScale;
		GameUtils.SetLayerRecursively(transform, layer);
		Rigidbody rigid = GetComponent<Rigidbody>();
		rigid.useGravity = false;
		rigid.isKinematic = true;
		return transform;
	}

	/// <summary>Puts the item back from the scene: it is removed, the bag keeps it.</summary>
	public virtual bool RecoverItem(object param) {
		ItemManager.RemoveItem(this);
		if (handItem == this) handItem = null;
		Destroy(gameObject);
		return true;
	}

	/// <summary>Sets up the item from an item id (gift items).</summary>
	public virtual void InitItem(object param) {
		string itemId = param as string;
		if (!CommonUtils.IsEmpty(itemId)) ResetTexture(itemId);
	}

	public virtual void ResetTexture(string itemId) {
		Texture texture = Store.i.GetRes<Texture>(GameUtils.GetResPathById(itemId));
		GetComponent<Renderer>().material.mainTexture = texture;
	}

	/// <summary>Whether a pet reacts while the item is held.</summary>
	public virtual bool HandFlag() {
		return true;
	}

	/// <summary>
	/// Keeps the item on the floor: returns true on the frame it is found below the floor height
	/// and put back on it.
	/// </summary>
	public virtual bool UpdFunction() {
		if (House.i == null) return false;
		float floorY = House.i.GetDogYPos();
		if (transform.position.y >= floorY) return false;
		Vector3 pos = transform.position;
		pos.y = floorY;
		transform.position = pos;
		Rigidbody rigid = GetComponent<Rigidbody>();
		if (!rigid.isKinematic) rigid.velocity = Vector3.zero;
		return true;
	}

	/// <summary>Keeps the item inside the active area (House.actScope: min x, max x, min z, max z) and above the floor.</summary>
	protected void CheckPosition() {
		if (House.i == null) return;
		int[] scope = House.i.actScope;
		if (scope == null || scope.Length < 4) return;
		Vector3 pos = transform.position;
		Vector3 checkPos = pos;
		checkPos.x = Mathf.Clamp(pos.x, scope[0], scope[1]);
		checkPos.z = Mathf.Clamp(pos.z, scope[2], scope[3]);
		float floorY = House.i.GetDogYPos();
		if (checkPos.y < floorY) checkPos.y = floorY;
		if (checkPos == pos) return;
		transform.position = checkPos;
		Rigidbody rigid = GetComponent<Rigidbody>();
		if (!rigid.isKinematic) rigid.velocity = Vector3.zero;
	}

	public virtual void OnCollisionEnter(Collision collision) {
		// Landing on the floor or ground sets the item upright.
		if (collision.gameObject.layer == Constants.LAYER_FLOOR
		    || collision.gameObject.layer == Constants.LAYER_GROUND)
			transform.localRotation = Quaternion.identity;
	}

	#endregion

	#region pets

	/// <summary>
	/// The pet that watches the held item: the selected pet, else the healthy pet nearest to the
	/// item. It gets a CursorHit so it can face the item.
	/// </summary>
	protected Transform GetHandTf(BagItem item) {
		Transform dog = DogMgr.i.GetNowSltDog();
		if (dog == null || DataFactory.GetData<GameData>(dog.name).IsSick) dog = GetNearDog(item);
		if (dog != null && dog.GetComponent<CursorHit>() == null) dog.gameObject.AddComponent<CursorHit>();
		return dog;
	}

	/// <summary>
	/// The healthy pet nearest to the item; pets of the item's owner go first, so a visitor's toy
	/// goes to the visitor's pets.
	/// </summary>
	protected Transform GetNearDog(BagItem item) {
		Transform best = null;
		bool bestOwn = false;
		float bestDist = float.MaxValue;
		foreach (Transform dog in DogMgr.i.AllDogs.Values) {
			if (dog == null) continue;
			GameData gd = DataFactory.GetData<GameData>(dog.name);
			if (gd.IsSick) continue;
			bool own = item != null && gd.UserId == item.uId;
			float dist = (dog.position - transform.position).sqrMagnitude;
			if (best == null || (own && !bestOwn) || (own == bestOwn && dist < bestDist)) {
				best = dog;
				bestOwn = own;
				bestDist = dist;
			}
		}
		return best;
	}

	#endregion

	#region touch

	public virtual void FingerTouchBegin(FingerTouch evt) {
		begin = true;
		moved = false;
		isCatched = false;
		beginEvt = evt;
		moveEvt = null;
		endEvt = null;
	}

	/// <summary>The item follows the finger through NewItemMove.</summary>
	public virtual void FingerTouchMove(FingerTouch evt) {
		moveEvt = evt;
		NewItemMove(evt.position);
	}

	/// <summary>The touch ends; evt is null when the drag came from the bag screen.</summary>
	public virtual void FingerTouchEnd(FingerTouch evt) {
		begin = false;
		moved = false;
		endEvt = evt;
	}

	public virtual void FingerTouchCancel(FingerTouch evt) {
		begin = false;
		moved = false;
	}

	/// <summary>A double click is handed to the item's own DoubleClick, if it has one.</summary>
	public virtual void FingerDoubleClick(FingerTouch evt) {
		SendMessage("DoubleClick", evt, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>The finger moved the item to a screen position; subclasses place it.</summary>
	public virtual void NewItemMove(Vector3 pos) {
		moved = true;
	}

	#endregion

	#region animation notices

	// Hooks for GameUtils.PlayAnimNotice, which messages the start and the end of an item's
	// animation; an item without a reaction keeps these.
	public virtual void PlayAnimNoticeStart(AnimState param) {}
	public virtual void PlayAnimNoticeEnd(AnimState param) {}

	#endregion
}
