/// <summary>How new a shop item is, as the shop table's "gt" gives it (1 first, 2 new).</summary>
public enum ShopNewType { FIRST = 1, NEW = 2 }
