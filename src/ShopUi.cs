/// <summary>
/// Opens pages of the shop (CatShopUI) from other screens, and redraws it when the player's VIP
/// discount changes.
/// </summary>
public class ShopUi {

	/// <summary>The bone (recharge) page.</summary>
	public static void ActBonePage(object param) {
		CatShopUI.OpenUIBone(param);
	}

	/// <summary>The shop's category type (ShopMgr FEED..PROP) on its tab idx.</summary>
	public static void ActPage(int type, int idx) {
		CatShopUI.OpenUI(type, Constant.CAT_SHOP_SHOP, idx);
	}

	/// <summary>An open shop list shows the prices and the badge of the new VIP level.</summary>
	public static void iUpdVipLv() {
		if (CatShopUI.IsOpen && CatShopUI.nowSltType == Constant.CAT_SHOP_SHOP) {
			CatShopUI.i.ClickShop(null);
		}
	}
}
