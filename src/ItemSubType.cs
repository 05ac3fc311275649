/// <summary>
/// Sub-type codes of items (the sub field of BaseItem, id masked by 0x7FF00000) that callers
/// single out.
/// </summary>
public static class ItemSubType {
	/// <summary>Meat: food that is laid out in the scene once received.</summary>
	public const int MEAT = 0x30200000;
	/// <summary>Sweet bone: food that is laid out in the scene once received.</summary>
	public const int SWEET_BONE = 0x30300000;
}
