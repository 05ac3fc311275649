using UnityEngine;

/// <summary>
/// Area 3 (shop): the cat shop's scene as its scene file holds it: the type tabs and the twenty
/// goods cells (each a prefab with its parts), the item detail panel, and the buttons wired to the
/// shop's handlers.
/// </summary>
public static partial class GameStart
{
    private static void RegisterScenes_Shop()
    {
        Application.RegisterScene("CatShopUI", BuildCatShop);
        Application.RegisterScene("Package", BuildPackage);
    }

    // The gift-pack screen: the code field, its title, and the OK and close buttons.
    private static void BuildPackage()
    {
        GameObject root = new GameObject("Package");
        Obj<PackageUI>(root.transform, "PackageUI", true, ui =>
        {
            ui.input = FamInput(ui.transform, "input");
            Button(ui.transform, "btnOK", ui.gameObject, "OnClickOK");
            Button(ui.transform, "btnClose", ui.gameObject, "OnClickClose");
        });
    }

    // The shop: tabs by category (row lengths: the category's sub tabs and the "all" tab before
    // them), the goods list with its grid and draggable camera, the detail panel, the buttons.
    private static void BuildCatShop()
    {
        GameObject root = new GameObject("CatShopUI");
        CatShopUI shop = (CatShopUI)Obj(root.transform, "CatShopUI", typeof(CatShopUI), false, null);
        shop.picFoodsType = Blanks("picFoodsType", 10);
        shop.picClothesType = Blanks("picClothesType", 9);
        shop.picPaintType = Blanks("picPaintType", 15);
        shop.picHouseType = Blanks("picHouseType", 9);
        shop.picBoneType = Blanks("picBoneType", 3);
        shop.ttOffs = Blanks("ttOffs", 5);
        GameObject target = shop.gameObject;
        shop.goodsGrid = shop.t_goodsLVParent.GetComponent<UIGrid>();
        shop.typeGrid = shop.t_typesLVParent.GetComponent<UIGrid>();
        shop.moveCamera.GetComponent<Camera>();
        shop.moveCamera.rootForBounds = shop.t_goodsLVParent;
        shop.cursorCamera.GetComponent<Camera>();

        for (int n = 0; n < 15; n++)
        {
            Obj(shop.t_typesLVParent, "type" + n, typeof(TypeItemAttr), true, t => SendsTo(t.gameObject, target, "ClickGoodsType"));
        }
        for (int n = 0; n < CatShopUI.ITEM_NUM; n++)
        {
            GoodsItemAttr cell = (GoodsItemAttr)Obj(shop.t_goodsLVParent, "goods" + n, typeof(GoodsItemAttr), false, null);
            ShopGoodsCell(cell, shop);
            cell.gameObject.SetActive(true);
        }
        shop.detail = (ItemDetailUI)Obj(shop.transform, "detail", typeof(ItemDetailUI), false, null);
        ShopDetailPanel(shop.detail);

        SendsTo(shop.tfBag.gameObject, target, "ClickBag");
        SendsTo(shop.tfShop.gameObject, target, "ClickShop");
        SendsTo(shop.tfBtnBack.gameObject, target, "OnClickBack");
        SendsTo(shop.tfBtnReset.gameObject, target, "OnClickReset");
        SendsTo(shop.tfBtnChg.gameObject, target, "OnClickChg");
        SendsTo(shop.tfBtnGoto.gameObject, target, "OnClickGoto");
        SendsTo(shop.ttMyCard.gameObject, target, "OnClickMyCard");
        SendsTo(shop.ttFreeBone.gameObject, target, "OnClickFreeBone");
        Button(shop.transform, "btnClose", target, "OnClickClose");
        shop.gameObject.SetActive(true);
    }

    // A goods cell: the item part (icon, price, lock, used mark, VIP badge, count, progress bar,
    // bag mark, sale button) and the page part (previous / next) over a background.
    private static void ShopGoodsCell(GoodsItemAttr cell, CatShopUI shop)
    {
        Transform item = cell.t_itemParent;
        ShopMove(item, cell.goodsTexture, cell.tfMoney, cell.tfLock, cell.tfUsed, cell.uiVIP, cell.itemNum, cell.bag, cell.btnBack);
        ShopMove(cell.tfMoney, cell.spriteTag, cell.txt_money);
        ShopMove(cell.t_pageParent, cell.txt_page);
        cell.yxProgress = (YxProgress)Obj(item, "yxProgress", typeof(YxProgress), true, null);
        UnityEngine.Object.DestroyImmediate(cell.draggableCamera.gameObject);
        cell.draggableCamera = shop.moveCamera;
        SendsTo(cell.btnBack.gameObject, cell.gameObject, "OnClickItemBack");
        SendsTo(cell.gameObject, shop.gameObject, "ClickGoodsItem");
        // the row's release ends the touch of the item a drag took out of the bag
        UIButtonMessage release = cell.gameObject.AddComponent<UIButtonMessage>();
        release.target = cell.gameObject;
        release.functionName = "OnRelease";
        release.trigger = UIButtonMessage.Trigger.OnRelease;
    }

    // The detail panel: picture, price, name, description, the condition line, and its buy,
    // close and get-bones buttons, each sending ClickFunc to the panel.
    private static void ShopDetailPanel(ItemDetailUI d)
    {
        ShopMove(d.detailMoney, d.detailMoneyTag, d.detailMoneyTxt);
        ShopMove(d.btnBuy, d.detailBuyTxt);
        ShopMove(d.btnGetBone, d.detailGetBoneTxt);
        foreach (Transform b in new[] { d.btnBuy, d.btnClose, d.btnGetBone }) SendsTo(b.gameObject, d.gameObject, "ClickFunc");
    }

    // Parts of a prefab sit under their own parent, not straight under the script.
    private static void ShopMove(Transform parent, params Component[] parts)
    {
        foreach (Component p in parts) p.transform.SetParent(parent, false);
    }
}
