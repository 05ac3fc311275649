using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dresses the pets' models: each piece of clothing (item type 0x10000000) is worn in the slot of
/// its sub type (hat, glasses, neck, shirt, shoes, face...), as a child "dress_&lt;slot&gt;" of the
/// pet built from the item's model. A pet's own clothes are GameData.clothes; pieces tried on in
/// the shop are only on the model until the pet is reset.
/// </summary>
public class Character {

	private const int SLOT_MASK = 0x7FF00000;
	private const string PART = "dress_";

	private static Character _i;
	public static Character i { get { if (_i == null) _i = new Character(); return _i; } }

	// what each pet's model wears now, slot -> item id, by model
	private readonly Dictionary<Transform, Dictionary<int, string>> worn = new Dictionary<Transform, Dictionary<int, string>>();

	private static int Slot(string sId) {
		return CommonUtils.ParseInt16(sId) & SLOT_MASK;
	}

	private Dictionary<int, string> Worn(Transform dog) {
		Dictionary<int, string> d;
		if (!worn.TryGetValue(dog, out d)) {
			d = new Dictionary<int, string>();
			worn[dog] = d;
		}
		return d;
	}

	/// <summary>Puts a piece on the model, in place of what it wore in that slot.</summary>
	public void PutOnItem(Transform dog, string sId) {
		if (dog == null || CommonUtils.IsEmpty(sId)) return;
		int slot = Slot(sId);
		RemovePart(dog, slot);
		GameObject res = GameUtils.GetResById<GameObject>(sId);
		GameObject go = res != null ? (GameObject)Object.Instantiate(res) : new GameObject();
		go.name = PART + slot.ToString("x");
		go.transform.parent = dog;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.layer = dog.gameObject.layer;
		Worn(dog)[slot] = sId;
	}

	/// <summary>Takes a piece off the model; the pet's own piece of that slot goes back on.</summary>
	public void TakeOffItem(Transform dog, string sId) {
		if (dog == null || CommonUtils.IsEmpty(sId)) return;
		int slot = Slot(sId);
		string now;
		if (!Worn(dog).TryGetValue(slot, out now) || now != sId) return;
		RemovePart(dog, slot);
		string own = OwnPiece(dog.name, slot);
		if (own != null && own != sId) PutOnItem(dog, own);
	}

	/// <summary>The pet wears its own clothes again (anything tried on is taken off).</summary>
	public void Reset(string dogName) {
		Transform dog = DogMgr.i.GetDog(dogName);
		if (dog == null) return;
		foreach (int slot in new List<int>(Worn(dog).Keys)) RemovePart(dog, slot);
		GameData gd = DataFactory.GetData<GameData>(dogName);
		if (gd == null || CommonUtils.IsEmpty(gd.clothes)) return;
		foreach (string sId in gd.clothes.Split(',')) {
			if (!CommonUtils.IsEmpty(sId)) PutOnItem(dog, sId);
		}
	}

	/// <summary>
	/// A bag piece goes on (or off, isOff) the pet; unless it is only tried (isTry), it becomes
	/// (or stops being) one of the pet's own clothes.
	/// </summary>
	public void UpdDress(bool isOff, bool isTry, Transform dog, BagItem item) {
		if (dog == null || item == null) return;
		if (isOff) TakeOffItem(dog, item.sId);
		else PutOnItem(dog, item.sId);
		if (isTry) return;

		GameData gd = DataFactory.GetData<GameData>(dog.name);
		if (gd == null) return;
		int slot = Slot(item.sId);
		List<string> own = new List<string>();
		if (!CommonUtils.IsEmpty(gd.clothes)) {
			foreach (string sId in gd.clothes.Split(',')) {
				if (!CommonUtils.IsEmpty(sId) && Slot(sId) != slot) own.Add(sId);
			}
		}
		if (!isOff) own.Add(item.sId);
		gd.clothes = string.Join(",", own.ToArray());
	}

	private static string OwnPiece(string dogName, int slot) {
		GameData gd = DataFactory.GetData<GameData>(dogName);
		if (gd == null || CommonUtils.IsEmpty(gd.clothes)) return null;
		foreach (string sId in gd.clothes.Split(',')) {
			if (!CommonUtils.IsEmpty(sId) && Slot(sId) == slot) return sId;
		}
		return null;
	}

	private void RemovePart(Transform dog, int slot) {
		Transform part = null;
		for (int n = 0; n < dog.childCount; n++) {
			Transform c = dog.GetChild(n);
			if (c.name == PART + slot.ToString("x")) { part = c; break; }
		}
		if (part != null) {
			part.parent = null;
			Object.Destroy(part.gameObject);
		}
		Worn(dog).Remove(slot);
	}
}
