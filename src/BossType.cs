/// <summary>
/// Boss kinds, as a fighter's CatID.BossType holds them.
/// </summary>
public enum BossType { Golem = 1, BigBaoQ = 2 }
