using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A user's battle side: the pet guarding the home and the items in the battle bag.</summary>
public class UserBattleData {

	/// <summary>The guard pet; a null CatID when none guards.</summary>
	public CatID defenceCat = new CatID();
	/// <summary>Items in the battle bag.</summary>
	public List<BagItem> bagList = new List<BagItem>();

} // UserBattleData
