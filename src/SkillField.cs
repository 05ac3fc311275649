/// <summary>
/// A pet's skill slots, three on each side; Begin stands for "no slot". The value is the server's
/// slot number (eqsklfld).
/// </summary>
public enum SkillField { Begin = 0, LeftTop = 1, LeftMid = 2, LeftBtm = 3, RightTop = 4, RightMid = 5, RightBtm = 6 }
