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

	// post ids: 100 the leader ... 105 a member, 106 an applicant
	private const int LEADER = 100;
	private const int APPLICANT = 106;

	/// <summary>
	/// Until the server's list comes, every post is known without a name: the leader holds every
	/// permission (no one can take one from it), the others none.
	/// </summary>
	private FamilyPostMgr() {
		for (int post = LEADER; post <= APPLICANT; post++) {
			FamilyPostAuthory p = new FamilyPostAuthory();
			p.postId = post;
			p.postName = string.Empty;
			p.authory = post == LEADER ? ~0 : 0;
			postAuthoryDic[post] = p;
		}
	}

	public static void GC() {
		_i = null;
	}
}
