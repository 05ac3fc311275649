using UnityEngine;

/// <summary>
/// A piece of battle gear, made from its row of the item table: the item, the slot it is worn in
/// and its attributes (the row's val2, split at '_').
/// </summary>
public class Equipment {

	/// <summary>The item id (hex text) the gear is kept under.</summary>
	public string id;
	public StdItem std;
	public EquimentIdx eqType;
	public string[] attrs;

	public Equipment(StdItem item) {
		std = item;
		id = item.sId;
		eqType = GetEquimentType(item.nId);
		attrs = item.equipmentAttrs ?? new string[0];
	}

	/// <summary>The slot of a gear id: its fifth hex digit (1 weapon, 2 head ...); None for others.</summary>
	public static EquimentIdx GetEquimentType(int nId) {
		if ((nId & 0x7FF00000) != ItemType.IN_BAG) return EquimentIdx.None;
		int slot = (nId >> 16) & 0xF;
		if (slot <= (int)EquimentIdx.None || slot > (int)EquimentIdx.Ring) return EquimentIdx.None;
		return (EquimentIdx)slot;
	}

	/// <summary>Items of the battle-gear head go into the battle bag.</summary>
	public static bool IsAddToBattleBag(string id) {
		if (CommonUtils.IsEmpty(id)) return false;
		return (CommonUtils.ParseInt16(id) & 0x7FF00000) == ItemType.IN_BAG;
	}

} // Equipment
