using System.Collections.Generic;

/// <summary>
/// Keeps the members (105) and applicants (106) of the player's family, by user id and as the
/// lists the screens page through.
/// </summary>
public class FamilyMembersMgr {
	private static FamilyMembersMgr _i;
	public static FamilyMembersMgr i { get { if (_i == null) _i = new FamilyMembersMgr(); return _i; } }

	public Dictionary<int, Dictionary<string, FamilyPerson>> fmembersDic = new Dictionary<int, Dictionary<string, FamilyPerson>>();
	public Dictionary<int, List<FamilyPerson>> currentListDic = new Dictionary<int, List<FamilyPerson>>();

	/// <summary>Count of members in the shown member list.</summary>
	public int officialSize { get { return currentListDic[105].Count; } }

	private FamilyMembersMgr() {
		foreach (int type in new int[] { 105, 106 }) {
			fmembersDic[type] = new Dictionary<string, FamilyPerson>();
			currentListDic[type] = new List<FamilyPerson>();
		}
	}

	/// <summary>Removes a user from the lists of one type (after firing, refusing or agreeing).</summary>
	public void Remove(int type, string userId) {
		FamilyPerson p;
		if (!fmembersDic[type].TryGetValue(userId, out p)) return;
		fmembersDic[type].Remove(userId);
		currentListDic[type].Remove(p);
	}

	/// <summary>Adds or replaces a person in the lists of one type.</summary>
	public void Put(int type, FamilyPerson p) {
		Remove(type, p.t_userid);
		fmembersDic[type][p.t_userid] = p;
		currentListDic[type].Add(p);
	}

	public static void GC() {
		_i = null;
	}
}
