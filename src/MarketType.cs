/// <summary>
/// The market tabs: listings of items, listings of pets, my listings, my listings taken down.
/// The values are the server's market_type and the tab order plus one.
/// </summary>
public enum MarketType { Item = 1, Pet = 2, MyAdd = 3, MyRemove = 4 }
