/// <summary>
/// Kind of battle asked for; the value is the server's battle type (btcbtype).
/// </summary>
public enum BattleType { BT_REVOLT = 4 }
