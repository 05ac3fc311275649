public enum DamageStateType { None }
