/*
 * Runs a single panel that shows details for one shop item. Awake registers the static instance,
 * gives the picture its own material and sets the button labels. ShowItemDetail fills the icon,
 * price tag, name and wrapped description. It then decides between the buy button, the get-bone
 * button or neither, with a reason in the condition text. ClickFunc routes the panel's button
 * clicks; buying goes through BuyItem, directly or after a confirm.
 */
using UnityEngine;

public class ItemDetailUI : MonoBehaviour {
	
	public const string SPRITE_NAME_BONES = "bone";
	public const string SPRITE_NAME_COIN = "coin";
	public const string SPRITE_NAME_RMB = "money";
    public const string SPRITE_NAME_Q_DOT = "q_dot";

    /// <summary>
    /// Line width passed to Tool.BreakLine for the description.
    /// </summary>
    public const int DES_WIDTH = 18;

    public UITexture detailPic;

    public Transform detailMoney;
    public UISprite detailMoneyTag;
    public TextMesh detailMoneyTxt;

    public TextMesh detailNameTxt;
    public TextMesh detailDesTxt;
    public TextMesh detailConTxt;

    public TextMesh detailBuyTxt;
    public TextMesh detailGetBoneTxt;

    public Transform btnBuy;
    public Transform btnClose;
    public Transform btnGetBone;

    private BaseItem item;

    public Material mat;   

    // Singleton
    private static ItemDetailUI _i;
    /// <summary>
    /// Set in Awake, so it stays null until the panel object has been created. A later Awake
    /// replaces it.
    /// </summary>
    public static ItemDetailUI i { get { return _i; } }  
    
    // Use this for initialization
    public void Awake () 
    {
        _i = this;
        detailPic.material = (Material)Instantiate(mat);

        detailBuyTxt.text = LocalLang.UITxtConst.BTNBUY;
        detailGetBoneTxt.text = LocalLang.CommConst.STR_BONE;
    }


    // 显示详细ui.
    public void ShowItemDetail(BaseItem item,bool shop = true)
    {
        this.item = item;

        Tool.NGUIActive(gameObject,true);

        if (item is ShopItem) 
        {
            ShopItem shopItem = item as ShopItem;
            Debug.Log("ShowItemDetail:" + shopItem.sId);

            // The icon arrives through a callback, and only a Texture2D result replaces the
            // picture.
            Store.i.GetIconTt(shopItem.std.iconId, (string path, object ret, object param1) =>
            {
                Texture2D tt = ret as Texture2D;
                if (tt != null)
                {
                    detailPic.material.mainTexture = tt;
                }
            }, null);

            if (PayAction.IsPayItem(shopItem))
            {
                if (Native.i.myPlat == MyPlat.WEB_QQ)//QQ空间的
                {
                    detailMoneyTag.spriteName = ItemDetailUI.SPRITE_NAME_Q_DOT;
                }
                else
                {
                    detailMoneyTag.spriteName = ItemDetailUI.SPRITE_NAME_RMB;
                }
                detailMoneyTxt.text = shopItem.std.prodPrice;
            }
            else if (shopItem.isCash)
            {
                detailMoneyTag.spriteName = ItemDetailUI.SPRITE_NAME_BONES;
                detailMoneyTxt.text = shopItem.rmb.ToString();
            }
            else
            {
                detailMoneyTag.spriteName = ItemDetailUI.SPRITE_NAME_COIN;
                detailMoneyTxt.text = shopItem.money.ToString();
            }

            

            detailNameTxt.text = shopItem.std.name;

            if (!string.IsNullOrEmpty(shopItem.std.des))
            {
                detailDesTxt.text = Tool.BreakLine(shopItem.std.des, ItemDetailUI.DES_WIDTH);
            }
            else
            {
                detailDesTxt.text = string.Empty;
            }
            detailConTxt.text = string.Empty;

            Tool.NGUIActive(btnBuy, true);
            Tool.NGUIActive(btnGetBone, false);

            // Bone items are bought with real money: this returns with the buy button shown and
            // no funds check.
            if (shopItem.type == ItemType.BONE) 
            {//系统装扮，不能买
                return;
            }

            // When not opened from the shop, PAINT_CROP items get neither button and skip the
            // funds check.
            if (!shop && shopItem.sub == ItemType.PAINT_CROP) 
            {
                Tool.NGUIActive(btnBuy, false);
                Tool.NGUIActive(btnGetBone, false);
                return;
            }

          
            bool bEnough = true;//金额是否足够
            if (shopItem.isCash)//如果物品是花骨朵买的
            {
                // The discounted price is floored and at least 1. For example, rmb 10 with saleOff
                // 0.8 gives 8, and rmb 1 with saleOff 0.5 floors to 0, which becomes 1.
                int p = Mathf.FloorToInt(shopItem.rmb * ShopMgr.i.saleOff);//打折价格
                if (p <= 0)
                {
                    p = 1;
                }
                if (DataFactory.MyUserData.allRMB < p)
                {
                    detailConTxt.text = LocalLang.ConfirmUi.rmbTip;
                    Tool.NGUIActive(btnBuy, false);
                    Tool.NGUIActive(btnGetBone, true);
                    bEnough = false;
                }
            }
            else
            {
                int p = Mathf.FloorToInt(shopItem.money * ShopMgr.i.saleOff);//打折价格
                if (p <= 0)
                {
                    p = 1;
                }

                if (DataFactory.MyUserData.gameMoney < p)
                {
                    detailConTxt.text = LocalLang.ConfirmUi.payTip;
                    Tool.NGUIActive(btnBuy, false);
                    Tool.NGUIActive(btnGetBone, false);
                    bEnough = false;
                }
            }

            // VIP and level are only checked once funds are enough, and VIP is checked first, so
            // at most one condition message is shown.
            if (bEnough && DataFactory.MyUserData.vipLvl < shopItem.std.vip)
            {
                detailConTxt.text = string.Format(LocalLang.ConfirmUi.vipTip, shopItem.std.vip);
                Tool.NGUIActive(btnBuy, false);
                Tool.NGUIActive(btnGetBone, false);
                bEnough = false;
            }
            else if (bEnough && DataFactory.MyUserData.level < shopItem.std.lvl)
            {
                detailConTxt.text = Tool.BreakLine(string.Format(LocalLang.ConfirmUi.lvTip, shopItem.std.std.lvl, DataFactory.MyUserData.level),22);
                Tool.NGUIActive(btnBuy, false);
                Tool.NGUIActive(btnGetBone, false);
                bEnough = false;
            }
           
        }
    }
    
    /// <summary>
    /// obj is matched against the button transforms. Bone items are bought at once, and everything
    /// else first goes through the "10279" confirm, which calls BuyItem with item.
    /// </summary>
    public void ClickFunc(GameObject obj) 
    {
        Transform t = obj.transform;
        if(t == btnBuy)// 购买.
        { 
            if (PayAction.IsBone(item))//是花骨朵就直接购买
            {
                BuyItem(item);
            }
            else
            {
                MsgConfirmUI.i.Alert(true, new OkFunction(BuyItem), item, null, null, "10279", item.std.name);
            }
        }
        else if(t == btnClose) // 关闭.
        {
            Tool.NGUIActive(gameObject, false);
        }
        else if (t == btnGetBone)
        {
            // Tears down paint state and goes back to the house before opening the bone shop.
            PaintMgr.i.Gc();
            BagMgr.i.OnHouse();
            CatShopUI.OpenUIBone(null);
        }
    }

    public void CloseUI()
    {
        Tool.NGUIActive(gameObject, false);
    }

    /// <summary>
    /// param must be a ShopItem, and its sId is passed to ShopMgr.
    /// </summary>
    void BuyItem(object param)
    {
        ShopItem itemD = param as ShopItem;
        ShopMgr.i.BuyItem(itemD.sId);
    }
}
