using UnityEngine;

/// <summary>
/// The relation between one of the player's pets and another user's pet: its value and level,
/// the offer in progress ("oc"), the breeding state and rate.
/// </summary>
public class InterData {

	/// <summary>Relation value each level starts at (level 0 .. 5).</summary>
	private static readonly int[] LVL_VALS = { 0, 50, 200, 500, 1000, 2000 };
	/// <summary>Extra money (percent) a visitor collects at each level; below 0: not allowed.</summary>
	private static readonly int[] MONEY_ADD_RATES = { -1, -1, 0, 10, 20, 30 };

	public string userId;
	public int dogId;
	public string targetUserId;
	public string tUserName;
	public int tDogId;

	/// <summary>The player's pet is the male one of the two.</summary>
	public bool IsBoy;
	/// <summary>The relation value.</summary>
	public int Val;
	/// <summary>The offer in progress ("1" none, "2".."7" see InterConst.OPT_*).</summary>
	public string opt = "1";
	/// <summary>Breeding state (InterConst.BABY_*).</summary>
	public int baby;
	public int rate;
	/// <summary>Breeding tries used.</summary>
	public int xoCnt;
	/// <summary>The relation is the player's own.</summary>
	public bool isMy;
	/// <summary>The data came from the server (not only made here).</summary>
	public bool dbData;

	public InterData() { }

	public InterData(string userId, int dogId, string targetUserId, int tDogId) {
		this.userId = userId;
		this.dogId = dogId;
		this.targetUserId = targetUserId;
		this.tDogId = tDogId;
	}

	/// <summary>Pet keys of both sides.</summary>
	public string userKey { get { return DataFactory.GenKey(userId, dogId); } }
	public string tUserKey { get { return DataFactory.GenKey(targetUserId, tDogId); } }

	/// <summary>The level the value has reached.</summary>
	public int GetLvl() {
		for (int i = LVL_VALS.Length - 1; i > 0; i--) {
			if (Val >= LVL_VALS[i]) return i;
		}
		return 0;
	}

	/// <summary>Percent a visitor collects above the normal share; negative when the level is too low.</summary>
	public int GetMoneyAddRate() {
		return MONEY_ADD_RATES[GetLvl()];
	}

} // InterData
