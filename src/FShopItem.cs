/*
 * Shows one item of the family shop and handles buying it. SetItemId looks the id up in ShopMgr
 * and hides the whole cell if the id is unknown; otherwise it sets the icon, the price and the
 * sold-out mark. OnClickItem checks that the item isn't bought yet, that the balance is enough and
 * that the family level is reached, then asks for confirmation. OnClickOK sends the request and
 * charges the price locally.
 */
using UnityEngine;

public class FShopItem : MonoBehaviour
{
		public const int LINENUM = 30;
		private string itemId;
		public UITexture ttIcon;
		public TextMesh txtMoney;
		public UISprite spSaleOut;
		public void SetItemId(string itemId)
		{
				this.itemId = itemId;
				ShopItem item = ShopMgr.i.GetAnyData(itemId);
				if (item == null) {
						GameUtils.SetActive(false, gameObject);
						return;
				}

				ttIcon.mainTexture = Store.i.GetIconTt(itemId);
				txtMoney.text = item.sPrice;
				GameUtils.SetActive(DataFactory.MyUserData.prop.IsBuyed(itemId), spSaleOut.gameObject);

		}

		public void OnClickItem ()
		{
				if (DataFactory.MyUserData.prop.IsBuyed(itemId)) {
			
						return;
				}
				ShopItem item = ShopMgr.i.GetAnyData(itemId);
				if (DataFactory.MyUserData.allRMB < item.nPrice) {
						TipDlg.i.AlertMsg (LocalLang.TreeConst.BONE_NOT_ENOUGH);
						return;
				}
				if(FamilyMgr.i.self_familyInfo.f_level < item.std.lvl)
				{
					TipDlg.i.AlertMsg(string.Format (LocalLang.FAMILY_LEVEL_NOT_REACH, item.std.lvl, FamilyMgr.i.self_familyInfo.f_level));
					return;
				}
				// Asks for confirmation with the item's name, and OnClickOK runs as the callback.
				TipDlg.i.AlertMsg ("10279", new BtnClickCall (OnClickOK), null, item.std.name);

		}

		void OnClickOK (object param)
		{
				JSONObject js = new JSONObject ();
				js.Add ("m", "familylist");
				js.Add ("cmd", "19");
				js.Add ("id",DataFactory.MyUserData.family_id);
				js.Add ("item_id", itemId);
				// The local balance and bought flag change right after sending, without waiting
				// for a reply.
				GameUtils.SendMsg (js);
				ShopItem item = ShopMgr.i.GetAnyData(itemId);
				// The bound balance pays first: with a price of 100 and bindRMB 30, 70 is taken
				// from the other money and bindRMB becomes 0.
				if (DataFactory.MyUserData.bindRMB >= item.nPrice) {
						DataFactory.MyUserData.AddBindRMBMoney (-item.nPrice);
				} else {
						DataFactory.MyUserData.AddRMBMoney (- (item.nPrice - DataFactory.MyUserData.bindRMB));
						DataFactory.MyUserData.bindRMB = 0;
				}
				DataFactory.MyUserData.prop.SetBuyed(itemId);
				GameUtils.SetActive(DataFactory.MyUserData.prop.IsBuyed(itemId), spSaleOut.gameObject);
		}
}
