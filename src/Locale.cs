/// <summary>
/// The places of the game; None comes first, so it is the enum's default value of zero.
/// </summary>
public enum Locale { None, Room, Yard, Park, Buty, BeautyPark, Sport, Game, Prep, TowerOutSide, AuctionStreet }
