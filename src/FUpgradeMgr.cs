using System.Collections.Generic;

/// <summary>
/// What raising the family, its storage and its shop by one level costs the family funds, by the
/// level raised from. The top level is FDeviceMgrMsg.MAX_LV.
/// </summary>
public class FUpgradeMgr {
	public const int KIND_FAMILY = 0;
	public const int KIND_STORE = 1;
	public const int KIND_SHOP = 2;

	private static FUpgradeMgr _i;
	public static FUpgradeMgr i { get { if (_i == null) _i = new FUpgradeMgr(); return _i; } }

	/// <summary>Cost by kind, then by current level.</summary>
	private Dictionary<int, Dictionary<int, int>> costDic = new Dictionary<int, Dictionary<int, int>>();

	private FUpgradeMgr() {
		// the family level costs twice what a facility level does
		int[] bases = { 2000, 1000, 1000 };
		for (int kind = KIND_FAMILY; kind <= KIND_SHOP; kind++) {
			costDic[kind] = new Dictionary<int, int>();
			for (int lv = 0; lv < FDeviceMgrMsg.MAX_LV; lv++) costDic[kind][lv] = bases[kind] * (lv + 1);
		}
	}

	/// <summary>Current level of a kind in the player's family.</summary>
	public int GetLv(int kind) {
		FamilyInfo info = FamilyMgr.i.self_familyInfo;
		if (info == null) return 0;
		switch (kind) {
			case KIND_STORE: return info.f_storage_lv;
			case KIND_SHOP: return info.f_shop_lv;
			default: return info.f_level;
		}
	}

	/// <summary>The cost of the next level, or -1 at the top level.</summary>
	public int GetCost(int kind) {
		int cost;
		return costDic[kind].TryGetValue(GetLv(kind), out cost) ? cost : -1;
	}

	public static void GC() {
		_i = null;
	}
}
