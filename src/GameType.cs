/// <summary>
/// The mini-game being played (Global.m_gameType); the values are the server's game_type.
/// </summary>
public enum GameType { ENUM_CatchFresbee = 3, ENUM_BigStomach = 4 }
