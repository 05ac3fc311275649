using UnityEngine;

/// <summary>
/// Drops pick-ups into the scene: coins, experience orbs, farm coins and bones, and other items by
/// id. A value is split into pieces of the largest worth first (coins 10/3/1, orbs 10/5/2/1), so
/// the pieces add up to it; each piece pops out with a random push.
/// </summary>
public static class ItemFactory {

	const string COIN_ID = "50110003";
	const string BONE_ID = "60000000";

	static readonly int[] COIN_TYPES = { Coin.COIN_KING, Coin.COIN_SLIVER, Coin.COIN_COPPER };
	static readonly int[] COIN_VALS = { Coin.COIN_KING_VAL, Coin.COIN_SLIVER_VAL, Coin.COIN_COPPER_VAL };
	static readonly int[] EXP_TYPES = { Exp.EXP_4, Exp.EXP_3, Exp.EXP_2, Exp.EXP_1 };

	#region coins

	/// <summary>One coin of a random kind, as a pet finds it.</summary>
	public static void DropCoin(Vector3 pos) {
		Coin coin = NewDrop(COIN_ID, pos).AddComponent<Coin>();
		coin.itemName = "dog";
		coin.RandomType();
		coin.RandomForce();
		ItemManager.AddItem(coin);
	}

	/// <summary>Coins worth val in all; parName tells whose they are ("dog" or the furniture key).</summary>
	public static void DropCoin(Vector3 pos, int val, string parName) {
		for (int k = 0; k < COIN_VALS.Length; k++) {
			for (; val >= COIN_VALS[k]; val -= COIN_VALS[k]) {
				Coin coin = NewDrop(COIN_ID, pos).AddComponent<Coin>();
				coin.itemName = parName;
				coin.Type = COIN_TYPES[k];
				coin.RandomForce();
				ItemManager.AddItem(coin);
			}
		}
	}

	/// <summary>Coins from the farm, worth val in all.</summary>
	public static void DropPickedCoin(Vector3 pos, int val) {
		for (int k = 0; k < COIN_VALS.Length; k++) {
			for (; val >= COIN_VALS[k]; val -= COIN_VALS[k]) {
				PickedCoin coin = NewDrop(COIN_ID, pos).AddComponent<PickedCoin>();
				coin.Type = COIN_TYPES[k];
				coin.RandomForce();
				ItemManager.AddItem(coin);
			}
		}
	}

	/// <summary>Bones from the farm, one a piece.</summary>
	public static void DropPickedBone(Vector3 pos, int val) {
		for (int n = 0; n < val; n++) {
			PickedBone bone = NewDrop(BONE_ID, pos).AddComponent<PickedBone>();
			bone.Type = 1;
			bone.RandomForce();
			ItemManager.AddItem(bone);
		}
	}

	#endregion

	#region experience

	/// <summary>Orbs worth val in all; expType tells what they add to (Exp.TYPE_*).</summary>
	public static void DropExp(Vector3 pos, int val, int expType) {
		DropExp(pos, val, expType, 0, false);
	}

	/// <summary>Experience a pet earned by playing; the orbs collect themselves when they land.</summary>
	public static void CreateExp(Vector3 pos, int val, GameData gd) {
		DropExp(pos, val, Exp.TYPE_DOG_EXP, gd.dogId, true);
	}

	static void DropExp(Vector3 pos, int val, int expType, int dogId, bool autoCollect) {
		foreach (int type in EXP_TYPES) {
			int one = Exp.GetVal(type);
			for (; val >= one; val -= one) {
				Exp exp = NewDrop(Exp.GetItemId(type), pos).AddComponent<Exp>();
				exp.Type = type;
				exp.expType = expType;
				exp.dogId = dogId;
				exp.isAutoCollect = autoCollect;
				exp.RandomForce();
				ItemManager.AddItem(exp);
			}
		}
	}

	#endregion

	/// <summary>An item of the given id dropped at pos, with script T on it.</summary>
	public static T DropItem<T>(Vector3 pos, string itemId) where T : Component {
		GameObject go = NewDrop(itemId, pos);
		T t = go.GetComponent<T>();
		if (t == null) t = go.AddComponent<T>();
		Rigidbody rigid = go.GetComponent<Rigidbody>();
		rigid.AddForce(new Vector3(CommonUtils.GetRandom(-30, 30), 10, 30), ForceMode.VelocityChange);
		if (t is ItemBase) ItemManager.AddItem(t as ItemBase);
		return t;
	}

	/// <summary>The model of an item id under the item tier, a little above pos.</summary>
	static GameObject NewDrop(string itemId, Vector3 pos) {
		GameObject res = Store.i.GetRes<GameObject>(GameUtils.GetResPathById(itemId));
		GameObject go = res != null ? GameObject.Instantiate(res) as GameObject : new GameObject(itemId);
		go.name = itemId;
		if (Global.i != null && Global.i.itemTier != null) go.transform.parent = Global.i.itemTier;
		go.transform.position = pos + Vector3.up * 10;
		if (go.GetComponents<Collider>().Length == 0) go.AddComponent<BoxCollider>();
		return go;
	}
}
