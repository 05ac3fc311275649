public enum BossType { Golem, BigBaoQ }
