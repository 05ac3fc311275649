using System.Collections.Generic;

/// <summary>
/// Keeps the posts of the player's family and their permission masks, by post id.
/// </summary>
public class FamilyPostMgr {
	private static FamilyPostMgr _i;
	public static FamilyPostMgr i { get { if (_i == null) _i = new FamilyPostMgr(); return _i; } }

	public Dictionary<int, FamilyPostAuthory> postAuthoryDic = new Dictionary<int, FamilyPostAuthory>();
	/// <summary>True once the post list came from the server.</summary>
	public bool isGetFromNet;

	public static void GC() {
		_i = null;
	}
}
