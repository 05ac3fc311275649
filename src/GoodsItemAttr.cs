/*
 * Drives one cell of a bag or shop grid. InitUI(data, type) stores the item and the cell kind,
 * then either shows a page-turn tile or fills the item tile. For shop items the tile gets a price,
 * lock and VIP badge; for bag items it gets a used marker and a count or progress bar. The icon
 * texture is loaded by Store, in most cases through the ResLoadCall callback. Press, drag and
 * scroll events are passed to a UIDraggableCamera so the grid scrolls. In one shop mode, an upward
 * drag also takes a bag item out into the room through ItemManager.
 */
using UnityEngine;

/// <summary>
/// 背包item属性.
/// </summary>
public class GoodsItemAttr : IgnoreTimeScale {
	
	public const string SPRITE_NAME_BONES = "bone";
	public const string SPRITE_NAME_COIN = "coin";
	public const string SPRITE_NAME_RMB = "money";
    public const string SPRITE_NAME_Q_DOT = "q_dot";


    /// <summary>
    /// Set once a drag has spawned this cell's item into the room, so later drag events move it
    /// instead of spawning it again. InitItemUI and OnRelease reset it.
    /// </summary>
    public bool isDraggled = false;

    /// <summary>
    /// Cell kind read by InitUI(): -1 shows the PRE_PAGE tile, 0 shows the item tile, 1 shows the
    /// NEXT_PAGE tile. Any other value leaves the cell unchanged.
    /// </summary>
    public int type = 0;
	public Transform t_itemParent;

	public Transform tfMoney;

	public Transform t_pageParent;
	public Transform t_selectedbg;
	public Transform t_bg;
    
	public TextMesh txt_page;
	public TextMesh txt_money;

    public UISprite spriteTag;

    public Transform btnBack;

	public Transform tfLock;
	public Transform tfUsed;
	public UITexture uiVIP;

    public YxProgress yxProgress;

    public Transform bag;

    public UITexture goodsTexture;
    public BaseItem data;


    public Material mat;

    public UIDraggableCamera draggableCamera;

    public TextMesh itemNum;

    [HideInInspector]
	[SerializeField] Component target;
	/// <summary>
	/// Base icon size, multiplied by the item's iconScale. For example, an iconScale of 1.5 gives
	/// (121.5, 121.5, 1.5).
	/// </summary>
	Vector3 initScale = new Vector3(81,81,1);

    private void Awake()
    {
        // A serialized target is used once to find or add the drag camera and is then cleared.
        // Without one, the nearest UIDraggableCamera up the hierarchy is used.
        if (target != null)
        {
            if (draggableCamera == null)
            {
                draggableCamera = target.GetComponent<UIDraggableCamera>();

                if (draggableCamera == null)
                {
                    draggableCamera = target.gameObject.AddComponent<UIDraggableCamera>();
                }
            }
            target = null;
        }
        else if (draggableCamera == null)
        {
            draggableCamera = NGUITools.FindInParents<UIDraggableCamera>(gameObject);
        }

        // Each texture gets its own material copy, so setting mainTexture on one cell does not
        // change every other cell that shares mat.
        goodsTexture.material = (Material)Instantiate(mat);
        uiVIP.material = (Material)Instantiate(mat);

        itemNum.text = string.Empty;
        NGUITools.SetActive(itemNum.gameObject, false);
    }

    private void InitFont()
    {
        txt_page.font = Global.i.nFont;
        txt_page.GetComponent<Renderer>().material = Global.i.nFontMat;

        txt_money.font = Global.i.nFont; 
        txt_money.GetComponent<Renderer>().material = Global.i.nFontMat;
        
        itemNum.font = Global.i.nFont;
        itemNum.GetComponent<Renderer>().material = Global.i.nFontMat;
        itemNum.text = string.Empty;
        NGUITools.SetActive(itemNum.gameObject, false);
    }
    
    /// <summary>
    /// The GameObject is renamed to the BagItem key or the ShopItem sId. Other BaseItem types keep
    /// their current name. Data and type must be set before the parameterless InitUI reads them.
    /// </summary>
    public void InitUI(BaseItem data, int type = 0)
    {
        if (data is BagItem)
        {
            name = (data as BagItem).key;
        }
        else if (data is ShopItem)
        {
            name = (data as ShopItem).sId;
        }
        SetDataAndType(data, type);
        InitUI();
    }

    public void InitUI()
    {
        switch (type)
        {
            case -1:
                NGUITools.SetActive(t_itemParent.gameObject, false);
                NGUITools.SetActive(t_pageParent.gameObject, true);
                NGUITools.SetActive(t_selectedbg.gameObject, false);
                txt_page.text = LocalLang.PRE_PAGE;
                break;

            case 0:
                NGUITools.SetActive(t_itemParent.gameObject, true);
                NGUITools.SetActive(t_pageParent.gameObject, false);
                NGUITools.SetActive(t_selectedbg.gameObject, false);
                InitItemUI();
                break;

            case 1:
                NGUITools.SetActive(t_itemParent.gameObject, false);
                NGUITools.SetActive(t_pageParent.gameObject, true);
                NGUITools.SetActive(t_selectedbg.gameObject, false);
                txt_page.text = LocalLang.NEXT_PAGE;
                break;
        } 
    }


    public void ShowBtnBack(bool state)
    {
        Tool.NGUIActive(btnBack, state);
    }
    /// <summary>
    /// Rebuilds the item tile from data. It splits on ShopItem versus bag item, then sets the icon
    /// scale and loads the icon for both.
    /// </summary>
    private void InitItemUI()
    {
        isDraggled = false;

        if (data is ShopItem)
        {//商城使用
            ShopItem item = data as ShopItem;
            // The price tag follows a fixed priority: pay items show a platform currency sprite
            // and prodPrice, cash items show bones with rmb, and all others show coins with money.
            if (PayAction.IsPayItem(item))
            {
                if (Native.i.myPlat == MyPlat.WEB_QQ)//QQ空间的
                {
                    spriteTag.spriteName = GoodsItemAttr.SPRITE_NAME_Q_DOT;
                }
                else
                {
			        spriteTag.spriteName = GoodsItemAttr.SPRITE_NAME_RMB;
                }
                txt_money.text = item.std.prodPrice;
            }
            else if (item.isCash)
            {
                spriteTag.spriteName = GoodsItemAttr.SPRITE_NAME_BONES;
                txt_money.text = item.rmb.ToString();
            }
            else
            {
				spriteTag.spriteName = GoodsItemAttr.SPRITE_NAME_COIN;
                txt_money.text = item.money.ToString();
            }
            // The lock is shown when either the item's level or its VIP requirement is above the
            // player's.
            Tool.NGUIActive(tfLock, data.std.lvl > DataFactory.MyUserData.level || data.std.vip > DataFactory.MyUserData.vipLvl);
            if (item.std.vip > 0)
			{
                Tool.NGUIActive(uiVIP.transform, true);
                uiVIP.material.mainTexture = ResRef.i.vipLvs(item.std.vip);
			}
			else
			{
                Tool.NGUIActive(uiVIP.transform, false);
			}
            // The used marker and the bag decoration never show on shop tiles.
            Tool.NGUIActive(false, tfUsed, bag);
			
			itemNum.text = string.Empty;
            NGUITools.SetActive(itemNum.gameObject, false);
        }
        else
        {
			itemNum.text = string.Empty;
            NGUITools.SetActive(itemNum.gameObject, false);
			
            Tool.NGUIActive(true, bag);
            // Any data that is not a ShopItem must be a BagItem, or this cast throws.
            BagItem item = (BagItem)data;
            Tool.NGUIActive(false, tfMoney, tfLock, uiVIP.transform);
            Tool.NGUIActive(item.isUse, tfUsed);
            StdItem stdItem = ItemMgr.i[item.sId];
            // The progress bar is only visible for items whose StdItem has isBar set. UpdItem then
            // fills either the bar or the count.
            Tool.NGUIActive(stdItem.isBar, yxProgress.gameObject);

            UpdItem(item);
        }

        goodsTexture.transform.localScale = initScale * data.std.iconScale;

        Debug.Log("data.std.iconId : " + data.std.iconId);
        // On one platform the icon is taken back directly. Everywhere else it arrives later
        // through ResLoadCall, with data passed as the callback parameter.
        if (SwithPlat.IsLenovo())
        {
            goodsTexture.material.mainTexture = Store.i.GetIconTt(data.std.iconId);
        }
        else
        {
            Store.i.GetIconTt(data.std.iconId, ResLoadCall, data);
        }
    }

    /// <summary>
    /// Store callback for the icon load. A null result keeps whatever texture is already set. A
    /// non-null object that is not a Texture sets mainTexture to null.
    /// </summary>
    void ResLoadCall(string path,object obj,object param) 
    {
        Debug.Log("data.std.iconId : " + obj);

        if (obj == null)
        {
            return ;
        }
        Texture tt = obj as Texture;
        goodsTexture.material.mainTexture = tt;
    }

    /// <summary>
    /// Refreshes only the dynamic part of a bag tile. The StdItem looked up by sId chooses between
    /// the progress bar and the count label.
    /// </summary>
    public void UpdItem(BagItem data)
    {
        StdItem std = ItemMgr.i[data.sId];

        if (std.isBar)
        {
            UpdItemBar(data);
        }
        else
        {
            UpdItemNum(data);
        }
    }

    private void UpdItemNum(BagItem data)
    {
        int num = data.num;
        // Because && binds tighter than ||, the count shows when num exceeds 1 and sub matches
        // that value, or whenever maxNum exceeds 1. For example, num 1 with maxNum 5 shows "1".
        if (num > 1 && data.sub == 547356672 || data.std.maxNum > 1)
        {
            itemNum.text = num.ToString();
            NGUITools.SetActive(itemNum.gameObject, true);
        }
        else
        {
            itemNum.text = string.Empty;
            NGUITools.SetActive(itemNum.gameObject, false);
        }
    }

    private void UpdItemBar(BagItem data)
    {
        yxProgress.UpdProgress(data.per);
    }

    /// <summary>
    /// Toggles the highlight. A PAINT_CROP item is recorded in BagMgr even when isSelected is
    /// false, because that check does not read the flag. For a non-BagItem, prevChooseSeed becomes
    /// null.
    /// </summary>
    public void Selected(bool isSelected)
    {
        NGUITools.SetActive(t_selectedbg.gameObject, isSelected);

        if (data != null && data.sub == ItemType.PAINT_CROP)//选的是种子
        {
            BagMgr.i.prevChooseSeed = data as BagItem;
            BagMgr.i.hasChoosed = true;
        }
    }



    private void SetDataAndType(BaseItem data, int type)
    {
        this.data = data;
        this.type = type;
    }

    //when you press.
    private void OnPress(bool isPressed)
    {
        // Forwarded so presses on a cell reach the camera that scrolls the grid.
        if (enabled && gameObject.active && draggableCamera != null)
        {
            draggableCamera.Press(isPressed);
        }
    }//OnPress end.


    //when you drag.
    private void OnDrag(Vector2 delta)
    {
        if (enabled && gameObject.active && draggableCamera != null)
        {
            draggableCamera.Drag(delta);
        }
        // Pulling items out of the bag only happens when CatShopUI.nowSltType is 1. In any other
        // mode the drag only scrolls.
        if (CatShopUI.nowSltType != 1)
            return;

        Vector3 clickPos = Input.mousePosition;
        Vector3 pos = GameUtils.GetWorldPosNearCamera(clickPos);

        // The direct cast means data must be a BagItem or null in this mode.
        BagItem data = (BagItem)this.data;

        if (data==null)
            return;        
        // Items with this sub value can only be placed in the Yard. Elsewhere, alert "10333" is
        // shown unless a confirm is already open, and the drag stops.
        if (data.sub==542113792&&Global.i.loc!=Locale.Yard)         
        {
            if (!MsgConfirmUI.i.IsAct)            
                MsgConfirmUI.i.Alert("10333", null);            
            return;
        }
        //now drag uninstall item.

        if (data.type != ItemType.FOOD_DRINK && data.type != ItemType.PLAYABLE)
        {
            // Only food, drinks and toys are dragged out of the bag into the room.
            return;
        }
        // A drag starts only if it is mostly vertical and y - x exceeds 5. For example, (1, 8)
        // gives 7 and starts, but (0, 5) gives exactly 5 and does not. It also needs no earlier
        // spawn and no item with this key already in ItemManager.
        if (Mathf.Abs(delta.y) > Mathf.Abs(delta.x) && delta.y - delta.x > 5 && !isDraggled && !ItemManager.ContainsItem(data.key))
        {//当没有过滤器的时候，并且y大于x，惯性仍继续运动的时候。。。
            GameUtils.UseBagItem(data, clickPos);

            isDraggled = true;
        }

        // After spawning, each drag event moves ItemManager.Item_Base to the current mouse
        // position.
        if (isDraggled && ItemManager.ContainsItem(data.key))
        {//更新item的位置
            ItemManager.MoveItem(ItemManager.Item_Base, clickPos);
        }
    }//OnDrag end.

    /// <summary>
    /// Ends the touch on the placed item, if there is one, and clears isDraggled so the next drag
    /// can spawn again.
    /// </summary>
    private void OnRelease()
    {
        if (ItemManager.Item_Base != null)
        {
            ItemManager.Item_Base.FingerTouchEnd(null);
        }
        isDraggled = false;
    }


    //when you scroll.
    private void OnScroll(float delta)
    {
        // Forwarded so scrolling over a cell scrolls the grid.
        if (enabled && gameObject.active && draggableCamera != null)
        {
            draggableCamera.Scroll(delta);
        }
    }

    /// <summary>
    /// Sells the cell's item by key through BagMgr. data must be a BagItem here.
    /// </summary>
    public void OnClickItemBack(GameObject obj)
    {
        BagItem bestItem = this.data as BagItem;
        BagMgr.i.SaleItem(bestItem.key);
    }

    /// <summary>
    /// Write-only switch for the used marker.
    /// </summary>
    public bool used { set { Tool.NGUIActive(value, tfUsed); } }

}
