/// <summary>
/// Item kinds by their id bits. Types (id &amp; 0x7F000000) say what an item does; heads and sub
/// types (id &amp; 0x7FF00000) narrow it.
/// </summary>
public class ItemType {

	// ---- types ----
	public const int DRESSABLE = 0x10000000;
	public const int PLAYABLE = 0x20000000;
	public const int FOOD_DRINK = 0x30000000;
	public const int PAINTABLE = 0x40000000;
	public const int BONE = 0x60000000;
	public const int HOUSEBLE = 0x70000000;

	// ---- heads ----
	/// <summary>Battle gear kept in the battle bag.</summary>
	public const int IN_BAG = 0x10C00000;
	/// <summary>Farm crops and flowers.</summary>
	public const int PAINT_CROP = 0x4F000000;
	public const int SEED = 0x4E000000;
	public const int TREE = 0x4D000000;

	// ---- sub types ----
	public const int FORMULA = 0x60300000;
	public const int BLUEPRINT = 0x60400000;

} // ItemType
