public enum BattleType { BT_REVOLT }
