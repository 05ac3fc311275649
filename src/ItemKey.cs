/// <summary>
/// Item ids (the hex sId parsed to an int) that code treats specially.
/// </summary>
public enum ItemKey {
	// the battle stone: the one prop the battle bag can use besides battle gear
	Item_BattleStone = 0x50F00001,
}
