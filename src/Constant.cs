/// <summary>
/// Page and tab codes of the cat shop: the page codes are the shop categories of ShopMgr, the tab
/// codes pick the bag or the shop list.
/// </summary>
public class Constant {
	// pages (CatShopUI.nowType)
	public const int CAT_SHOP_OUTFIT = ShopMgr.DRESS;
	public const int CAT_SHOP_HOUSE = ShopMgr.HOUSE;

	// tabs (CatShopUI.nowSltType)
	public const int CAT_SHOP_BAG = 1;
	public const int CAT_SHOP_SHOP = 2;
}
