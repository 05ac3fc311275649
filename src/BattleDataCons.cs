using System.Collections.Generic;
using UnityEngine;

/// <summary>Battle tables: the equipment read from the item table, NPC idle animations, jump height.</summary>
public class BattleDataCons {

	/// <summary>Height of a fighter's jump at its top.</summary>
	public const float MAX_FLY_HIGHT = 40f;

	/// <summary>Animations an NPC fighter plays at random while waiting.</summary>
	public static readonly List<string> NPC_RAND_ANMS = new List<string> { "stand", "attack_wait", "bark" };

	/// <summary>Every battle equipment by its item id, filled when the item table is read.</summary>
	public static Dictionary<string, Equipment> equipmentTable = new Dictionary<string, Equipment>();

} // BattleDataCons
