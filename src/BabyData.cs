using UnityEngine;

/// <summary>A pair of pets that have (or wait for) a baby: one pet of each owner.</summary>
public class BabyData {

	public string userId;
	public int dogId;
	public string tUserId;
	public int tDogId;

} // BabyData
