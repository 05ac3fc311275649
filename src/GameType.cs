public enum GameType { ENUM_BigStomach, ENUM_CatchFresbee }
