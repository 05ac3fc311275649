/// <summary>
/// Where a street unit sits beside the shown one; also the dog's walking direction.
/// </summary>
public enum NbType { None, Prev, Curr, Next }
