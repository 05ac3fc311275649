public enum SkillField { Begin, LeftTop, LeftMid, LeftBtm, RightTop, RightMid, RightBtm }
