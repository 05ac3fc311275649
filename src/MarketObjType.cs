/// <summary>
/// What a listing sells (the server's obj_type).
/// </summary>
public enum MarketObjType { Item = 1, Pet = 2 }
