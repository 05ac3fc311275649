/// <summary>
/// The levels of the family, its storage and its shop. What raising one costs is the server's to
/// say: no reply or data file tells it beforehand, the upgrade's reply gives the funds left.
/// </summary>
public class FUpgradeMgr {
	public const int KIND_FAMILY = 0;
	public const int KIND_STORE = 1;
	public const int KIND_SHOP = 2;

	private static FUpgradeMgr _i;
	public static FUpgradeMgr i { get { if (_i == null) _i = new FUpgradeMgr(); return _i; } }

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

	public static void GC() {
		_i = null;
	}
}
