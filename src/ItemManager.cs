using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The items in the scene: builds them from bag items, moves the one dragged from the bag,
/// collects coins and experience, shakes furniture and shows the ball score. Items are kept by
/// key: a bag item's key, or a made-up key for dropped coins and orbs.
/// </summary>
public static class ItemManager {

	/// <summary>The item last built from the bag: the one a drag from the bag screen moves.</summary>
	public static ItemBase Item_Base;
	/// <summary>An item was just taken out of the bag and is waiting to be placed.</summary>
	public static bool HasItem;
	/// <summary>Key of the bag item being brought into the scene; cleared once it is placed.</summary>
	public static string itemKey;

	static Dictionary<string, ItemBase> items = new Dictionary<string, ItemBase>();
	// coins and orbs flying to the counter, not yet counted
	static List<ItemBase> collecting = new List<ItemBase>();
	// furniture being shaken, with the scale to return to
	static Dictionary<Transform, Vector3> shaking = new Dictionary<Transform, Vector3>();

	static Transform handTf;
	static NumberGO bestScore;
	static NumberGO nowScore;

	static int dropCnt;

	#region items

	/// <summary>
	/// Builds the model of a bag item (the family model for balls, frisbees and use items) with its
	/// script, in front of the camera at a screen position. The script comes with the model; a model without one gets
	/// the script of its kind.
	/// </summary>
	public static ItemBase BuildItem(BagItem item, Vector3 screenPos) {
		GameObject resGo = Store.i.GetRes<GameObject>(GameUtils.GetResModelById(item.sId));
		if (resGo == null) return null;
		GameObject go = GameObject.Instantiate(resGo) as GameObject;
		go.name = item.key;
		if (Global.i != null && Global.i.itemTier != null) go.transform.parent = Global.i.itemTier;
		go.transform.position = GameUtils.GetWorldPosNearCamera(new Vector3(screenPos.x, screenPos.y, screenPos.y / Screen.height * 200 + 150));

		ItemBase itemBase = go.GetComponent<ItemBase>();
		if (itemBase == null) itemBase = AddScript(go, item);
		itemBase.targetData = item;
		items[item.key] = itemBase;
		Item_Base = itemBase;
		HasItem = true;
		return itemBase;
	}

	/// <summary>
	/// The script for an item kind, with the collider it requires (a sphere for balls): toys by
	/// their sub type (balls 0x201, frisbees 0x202, balloons 0x204, fireworks 0x205); anything else
	/// falls and can be dragged.
	/// </summary>
	static ItemBase AddScript(GameObject go, BagItem item) {
		if (go.GetComponents<Collider>().Length == 0) {
			if (item.sub == 0x20100000) go.AddComponent<SphereCollider>();
			else go.AddComponent<BoxCollider>();
		}
		switch (item.sub) {
			case 0x20100000: return go.AddComponent<Ball>();
			case 0x20200000: return go.AddComponent<Frisbee>();
			case 0x20400000: return go.AddComponent<Balloon>();
			case 0x20500000: return go.AddComponent<FireWork>();
			default: return go.AddComponent<ItemRigibody>();
		}
	}

	/// <summary>Keeps an item built elsewhere (drops, droppings) so that leaving the place clears it.</summary>
	public static void AddItem(ItemBase item) {
		if (item == null) return;
		string key = item.targetData != null ? item.targetData.key : "drop_" + (++dropCnt);
		item.targetName = key;
		items[key] = item;
	}

	public static bool ContainsItem(string key) {
		if (key == null || !items.ContainsKey(key)) return false;
		// a destroyed item is forgotten
		if (items[key] == null) {
			items.Remove(key);
			return false;
		}
		return true;
	}

	public static T GetItem<T>(string sId, string key) where T : ItemBase {
		if (!ContainsItem(key)) return null;
		ItemBase item = items[key];
		if (item.targetData != null && item.targetData.sId != sId) return null;
		return item as T;
	}

	public static void RemoveItem(ItemBase item) {
		if (item == null) return;
		string found = null;
		foreach (KeyValuePair<string, ItemBase> kv in items) {
			if ((object)kv.Value == item) {
				found = kv.Key;
				break;
			}
		}
		if (found != null) items.Remove(found);
		collecting.Remove(item);
		if ((object)Item_Base == item) Item_Base = null;
	}

	/// <summary>Moves the item dragged from the bag to a screen position.</summary>
	public static void MoveItem(ItemBase item, Vector3 screenPos) {
		if (item == null) return;
		item.NewItemMove(screenPos);
	}

	/// <summary>Clears the scene items when the player leaves a place; coins on their way are counted first.</summary>
	public static void GC() {
		foreach (ItemBase item in collecting.ToArray()) FinishCollect(item);
		collecting.Clear();
		foreach (ItemBase item in new List<ItemBase>(items.Values)) {
			if (item == null) continue;
			item.GC();
			// an item that refuses (a ball in play) goes anyway
			if (item != null) Object.Destroy(item.gameObject);
		}
		items.Clear();
		foreach (KeyValuePair<Transform, Vector3> kv in shaking)
			if (kv.Key != null) kv.Key.localScale = kv.Value;
		shaking.Clear();
		ShowPlayScore(false, 0, 0);
		Item_Base = null;
		HasItem = false;
		itemKey = null;
	}

	#endregion

	#region coins and experience

	/// <summary>A coin, orb or bone was picked: it flies to the money counter and is counted there.</summary>
	public static void AddCoinOrExp(ItemBase item) {
		if (item == null || collecting.Contains(item)) return;
		collecting.Add(item);
		Global.i.StartCoroutine(FlyToCounter(item));
	}

	static IEnumerator FlyToCounter(ItemBase item) {
		Vector3 start = item.transform.position;
		Vector3 end = GameUtils.GetWorldPosNearCamera(new Vector3(Screen.width * 0.05f, Screen.height * 0.9f, 50));
		float time = 0;
		while (time < 0.5f) {
			if (item == null) yield break;
			time += Time.deltaTime;
			item.transform.position = Vector3.Lerp(start, end, time / 0.5f);
			yield return null;
		}
		if (item != null && collecting.Contains(item)) FinishCollect(item);
	}

	static void FinishCollect(ItemBase item) {
		collecting.Remove(item);
		if (item == null) return;
		if (item is Coin) ((Coin)item).Collect();
		else if (item is Exp) ((Exp)item).Collect();
		else if (item is PickedCoin) ((PickedCoin)item).Collect();
		else if (item is PickedBone) ((PickedBone)item).Collect();
		else if (item is RigItem) ((RigItem)item).Collect();
		else item.GC();
	}

	/// <summary>A short star burst at a screen position (in percent of the screen), where a pick is counted.</summary>
	public static void PlayStarEffect(Vector2 screenPer) {
		if (Global.i == null) return;
		GameObject star = Store.i.GetGo("other/star", Global.i.tempTier);
		Vector3 screenPos = new Vector3(screenPer.x / 100 * Screen.width, screenPer.y / 100 * Screen.height, 20);
		star.transform.position = GameUtils.GetWorldPosNearCamera(screenPos);
		Object.Destroy(star, 1);
	}

	#endregion

	#region furniture and guide

	public static void ShakeItem(Transform tf) {
		ShakeItem(tf, 0);
	}

	/// <summary>
	/// Shakes a piece of furniture when it is touched: type 0 squashes it, 1 stretches it, 2
	/// swells it; it is back to its size after 0.3 s.
	/// </summary>
	public static void ShakeItem(Transform tf, int shakeType) {
		if (tf == null || shaking.ContainsKey(tf) || Global.i == null) return;
		shaking[tf] = tf.localScale;
		Global.i.StartCoroutine(Shake(tf, shakeType));
	}

	static IEnumerator Shake(Transform tf, int shakeType) {
		Vector3 scale = shaking[tf];
		Vector3 amp;
		switch (shakeType) {
			case 1: amp = new Vector3(-0.1f, 0.15f, -0.1f); break;
			case 2: amp = new Vector3(0.1f, 0.1f, 0.1f); break;
			default: amp = new Vector3(0.1f, -0.1f, 0.1f); break;
		}
		float time = 0;
		while (time < 0.3f) {
			if (tf == null) {
				shaking.Remove(tf);
				yield break;
			}
			time += Time.deltaTime;
			float k = Mathf.Sin(time / 0.3f * Mathf.PI * 2);
			tf.localScale = Vector3.Scale(scale, Vector3.one + amp * k);
			yield return null;
		}
		if (tf != null) tf.localScale = scale;
		shaking.Remove(tf);
	}

	/// <summary>The pointing hand the guide shows beside an item.</summary>
	public static Transform HandTf {
		get {
			if (handTf == null) {
				handTf = Store.i.GetGo("other/hand", Global.i.itemTier).transform;
				handTf.name = "hand";
			}
			return handTf;
		}
	}

	/// <summary>Shows or hides the ball score in front of the camera: the record on the left, this round on the right.</summary>
	public static void ShowPlayScore(bool show, int best, int cnt) {
		if (!show) {
			if (bestScore != null) Tool.ActComp(false, bestScore, nowScore);
			return;
		}
		if (bestScore == null) {
			bestScore = NewScore("bestScore", NumberGO.ALIGN_RIGHT);
			nowScore = NewScore("nowScore", NumberGO.ALIGN_LEFT);
		}
		Transform cam = Global.i.actCamera;
		bestScore.transform.parent = cam;
		bestScore.transform.localPosition = new Vector3(-20, 60, 200);
		nowScore.transform.parent = cam;
		nowScore.transform.localPosition = new Vector3(20, 60, 200);
		Tool.ActComp(true, bestScore, nowScore);
		bestScore.ChgNumber(best);
		nowScore.ChgNumber(cnt);
		bestScore.ChgAlpha(1);
		nowScore.ChgAlpha(1);
	}

	static NumberGO NewScore(string name, int align) {
		NumberGO number = new GameObject(name).AddComponent<NumberGO>();
		number.Init(align);
		return number;
	}

	#endregion
}
