/// <summary>
/// What a hit did to its target, shown over it as battle/Textures/damageState/NAME. The values are
/// the server's state flags (ProtocolConstants.BattleMsg INTERRUPT, DODGE, PARRY, STRIKE_BACK,
/// HIT).
/// </summary>
public enum DamageStateType { Interrupt = 1, Dodge = 2, Parry = 4, StrikeBack = 8, Hit = 16 }
