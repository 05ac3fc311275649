using System.Collections.Generic;

/// <summary>
/// Keeps the family (club) data of the session: the player's own family and member entry, and the
/// browsed family lists by search key (" " is the unfiltered list).
/// </summary>
public class FamilyMgr {
	private static FamilyMgr _i;
	public static FamilyMgr i { get { if (_i == null) _i = new FamilyMgr(); return _i; } }

	/// <summary>The player's own family, null until loaded or after leaving.</summary>
	public FamilyInfo self_familyInfo;
	/// <summary>The player's own member entry in that family.</summary>
	public FamilyPerson selfInfo;

	/// <summary>Current list key: " " for the full list, else the searched name.</summary>
	public string s_index = " ";
	public Dictionary<string, List<FamilyInfo>> familiesDic = new Dictionary<string, List<FamilyInfo>>();
	/// <summary>True once a list key has no more pages.</summary>
	public Dictionary<string, bool> familiesEndDic = new Dictionary<string, bool>();
	/// <summary>Next page index to ask for, by list key.</summary>
	public Dictionary<string, int> familiesCountDic = new Dictionary<string, int>();
	/// <summary>Maintenance funds by family level. No reply or data file gives them: it stays empty.</summary>
	public Dictionary<int, int> familyFixDic = new Dictionary<int, int>();

	private FamilyMgr() {
		familiesEndDic[s_index] = false;
		familiesCountDic[s_index] = 0;
	}

	/// <summary>Drops all family data, so the next access starts empty.</summary>
	public static void GC() {
		_i = null;
	}
}
