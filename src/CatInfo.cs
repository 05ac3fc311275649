/// <summary>
/// The friend list as the pets' relations show on it: refreshed whenever a relation changes.
/// </summary>
public static class CatInfo {
	/// <summary>Redraws the friend list if it is open, so relation states show at once.</summary>
	public static void FreshFriendList() {
		Friend.iUpdFrd();
	}
}
