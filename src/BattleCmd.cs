/// <summary>
/// Battle requests sent through ClientBattleManager.ServerNotify; the value is the battlemsg cmd.
/// </summary>
public enum BattleCmd { ReqFreeServant = 18 }
