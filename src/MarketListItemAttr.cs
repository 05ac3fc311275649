using UnityEngine;

/// <summary>
/// One row of the market list: the listing's name, price and seller, a highlight when selected,
/// and the row's action button: buy on the item and pet tabs, take down on "my listings", put up
/// again on "taken down". Pressing the row selects it; dragging it scrolls the list.
/// </summary>
public class MarketListItemAttr : MarketRowAttr
{
    public UILabel txtName;
    public UILabel txtPrice;
    public UILabel txtSeller;
    public UISprite selectedBg;
    public GameObject btnAct;
    public UILabel txtAct;

    public MarketListItemData data;
    public MarketType type;
    public int index;

    protected override bool IsBuilt
    {
        get { return txtName != null; }
    }

    protected override void BuildParts()
    {
        txtName = Tool.BldChild("name", transform).gameObject.AddComponent<UILabel>();
        txtPrice = Tool.BldChild("price", transform).gameObject.AddComponent<UILabel>();
        txtSeller = Tool.BldChild("seller", transform).gameObject.AddComponent<UILabel>();
        selectedBg = Tool.BldChild("selected", transform).gameObject.AddComponent<UISprite>();
        selectedBg.spriteName = "selected";
        NGUITools.SetActive(selectedBg.gameObject, false);
        btnAct = Tool.BldChild("btnAct", transform).gameObject;
        btnAct.AddComponent<BoxCollider>();
        txtAct = Tool.BldChild("text", btnAct.transform).gameObject.AddComponent<UILabel>();
    }

    /// <summary>
    /// Shows listing data in the row at place index of a list of tab type.
    /// </summary>
    public void SetData(MarketListItemData data, int type, int index)
    {
        BuildUI();
        this.data = data;
        this.type = (MarketType)type;
        this.index = index;
        txtName.text = data.Name;
        txtPrice.text = data.price + " " + (data.priceIsGold ? LocalLang.CommConst.STR_MONEY : LocalLang.CommConst.STR_BONE);
        txtSeller.text = data.sellerName;
        switch (this.type)
        {
            case MarketType.MyAdd:
                txtAct.text = LocalLang.Market.CANCLEADD;
                NGUITools.SetActive(btnAct, true);
                break;
            case MarketType.MyRemove:
                txtAct.text = LocalLang.Market.ADD;
                NGUITools.SetActive(btnAct, true);
                break;
            default:
                txtAct.text = LocalLang.Market.BUY;
                // The player's own listings cannot be bought back.
                NGUITools.SetActive(btnAct, !data.IsMine);
                break;
        }
        // The template's listeners would call the template: each row sets its own.
        UIEventListener.Get(gameObject).onClick = OnClickRow;
        UIEventListener.Get(btnAct).onClick = OnClickAct;
        gameObject.SetActive(true);
        Selected(false);
    }

    public void Selected(bool bSel)
    {
        NGUITools.SetActive(selectedBg.gameObject, bSel);
    }

    void OnClickRow(GameObject go)
    {
        if (MarketUI.i != null)
        {
            MarketUI.i.SetSelected(this);
        }
    }

    void OnClickAct(GameObject go)
    {
        switch (type)
        {
            case MarketType.MyAdd:
                MarketMgr.i.Remove(data);
                break;
            case MarketType.MyRemove:
                MarketMgr.i.ContinueAdd(data);
                break;
            default:
                MarketMgr.i.Buy(data);
                break;
        }
    }
}
