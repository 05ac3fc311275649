/*
 * Builds a window over the market screen where the player puts one item or pet up for sale. OpenUI
 * replaces any open window, and Init builds the widgets in code with Tool.BldChild. FillList then
 * adds one button per candidate, named "cand_" plus its place in the list of items or pets.
 * OnClickCand reads that place back into chosen. OnClickOk sends the chosen thing, the price and
 * the currency as JSON through MarketMgr.Add, and then closes the window.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The window for putting something up in the market: the player's items that may be sold (or
/// the player's pets), one of them chosen, a price typed in and its currency (gold or bones), then
/// put up through MarketMgr. Built in code over the market screen.
/// </summary>
public class MarketAuctionUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. OnDestroy clears it only while it still points at this window.
    /// </summary>
    public static MarketAuctionUI i;

    /// <summary>
    /// The text the price field starts with.
    /// </summary>
    public const int DEFAULT_PRICE = 100;

    public MarketObjType objType;
    public UILabel txtTitle;
    public UILabel txtChosen;
    public UIInput iptPrice;
    public GameObject btnGold;
    public UILabel txtGold;
    public GameObject btnOk;
    public GameObject btnClose;
    public Transform listRoot;

    private List<BagItem> items = new List<BagItem>();
    private List<GameData> pets = new List<GameData>();
    /// <summary>
    /// An index into pets or items, whichever matches objType; -1 until a candidate is clicked.
    /// </summary>
    private int chosen = -1;
    /// <summary>
    /// True means gold and false means bones; btnGold flips it.
    /// </summary>
    private bool isGold = true;

    public static void OpenUI(MarketObjType objType)
    {
        if (i != null)
        {
            // Destroy takes effect at the end of the frame, so i is cleared here at once. When the
            // old window's OnDestroy runs later, it finds i pointing at the new window and leaves
            // it alone.
            Destroy(i.gameObject);
            i = null;
        }
        GameObject go = new GameObject("MarketAuctionUI");
        // The window goes under the market screen if there is one, else under Global, else at the
        // scene root.
        if (MarketUI.i != null)
        {
            go.transform.parent = MarketUI.i.transform;
        }
        else if (Global.i != null)
        {
            go.transform.parent = Global.i.transform;
        }
        MarketAuctionUI ui = go.AddComponent<MarketAuctionUI>();
        ui.Init(objType);
        if (MarketUI.i != null)
        {
            MarketUI.i.ShowAddBtns(false);
        }
    }

    public void Awake()
    {
        i = this;
    }

    public void OnDestroy()
    {
        if (i == this)
        {
            i = null;
        }
    }

    void Init(MarketObjType objType)
    {
        this.objType = objType;
        txtTitle = Label("title", transform, objType == MarketObjType.Pet ? LocalLang.Market.PET : LocalLang.Market.ITEM);
        txtChosen = Label("chosen", transform, string.Empty);
        listRoot = Tool.BldChild("list", transform);

        GameObject price = Tool.BldChild("price", transform).gameObject;
        // NGUI needs a collider on the field before it can receive clicks and typing.
        price.AddComponent<BoxCollider>();
        iptPrice = price.AddComponent<UIInput>();
        iptPrice.label = Label("text", price.transform, string.Empty);
        iptPrice.text = DEFAULT_PRICE.ToString();

        btnGold = Button("btnGold", string.Empty, OnClickGold);
        // This finds the "text" label that Button made, so ShowGold can change it.
        txtGold = btnGold.GetComponentInChildren<UILabel>();
        btnOk = Button("btnOk", LocalLang.Market.ADD, OnClickOk);
        btnClose = Button("btnClose", LocalLang.UITxtConst.BTNCLOSE, OnClickClose);
        // This must run after txtGold is set, or it would write to a null label.
        ShowGold();
        FillList();
    }

    // The things that may be put up: items of the bag that the market takes and that are not in
    // use, or the player's pets.
    void FillList()
    {
        // Counting only the added candidates keeps each button's number equal to its index in pets
        // or items.
        int n = 0;
        if (objType == MarketObjType.Pet)
        {
            foreach (GameData gd in DataFactory.MyUserData.dogDict.Values)
            {
                pets.Add(gd);
                Button(listRoot, "cand_" + n, gd.Name, OnClickCand);
                n++;
            }
        }
        else
        {
            foreach (List<BagItem> list in BagMgr.i.itemTypeList.Values)
            {
                foreach (BagItem item in list)
                {
                    if (item.std == null || item.std.isMarket == 0 || item.isUse)
                    {
                        continue;
                    }
                    items.Add(item);
                    Button(listRoot, "cand_" + n, item.std.name, OnClickCand);
                    n++;
                }
            }
        }
        // Rows are stacked one above another, 40 units apart, so cand_2 sits 80 units below
        // cand_0.
        UIGrid grid = listRoot.gameObject.AddComponent<UIGrid>();
        grid.arrangement = UIGrid.Arrangement.Vertical;
        grid.cellHeight = 40;
        grid.repositionNow = true;
    }

    void OnClickCand(GameObject go)
    {
        // For example, "cand_12" loses its five-letter prefix and gives 12.
        chosen = CommonUtils.ParseInt(go.name.Substring("cand_".Length));
        txtChosen.text = objType == MarketObjType.Pet ? pets[chosen].Name : items[chosen].std.name;
    }

    void OnClickGold(GameObject go)
    {
        isGold = !isGold;
        ShowGold();
    }

    void ShowGold()
    {
        txtGold.text = isGold ? LocalLang.CommConst.STR_MONEY : LocalLang.CommConst.STR_BONE;
    }

    /// <summary>
    /// Puts the chosen thing up at the typed price; without a choice or a price above 0 nothing
    /// is sent.
    /// </summary>
    void OnClickOk(GameObject go)
    {
        int price = CommonUtils.ParseInt(iptPrice.text);
        if (chosen < 0 || price <= 0)
        {
            return;
        }
        Dictionary<string, object> data = new Dictionary<string, object>();
        if (objType == MarketObjType.Pet)
        {
            // Items send their server id, their slot index and their whole count, num; pets send
            // only their id.
            data["dog_id"] = pets[chosen].dogId;
        }
        else
        {
            BagItem item = items[chosen];
            data["i"] = item.sId;
            data["idx"] = item.idx;
            data["n"] = item.num;
        }
        MarketMgr.i.Add(objType, JSONObject.ToString(data), price, isGold);
        // The window closes right after the request goes out, without waiting for the server's
        // reply.
        Destroy(gameObject);
    }

    void OnClickClose(GameObject go)
    {
        Destroy(gameObject);
    }

    UILabel Label(string n, Transform parent, string text)
    {
        UILabel l = Tool.BldChild(n, parent).gameObject.AddComponent<UILabel>();
        l.text = text;
        return l;
    }

    GameObject Button(string n, string text, UIEventListener.VoidDelegate click)
    {
        return Button(transform, n, text, click);
    }

    GameObject Button(Transform parent, string n, string text, UIEventListener.VoidDelegate click)
    {
        // A collider lets NGUI route clicks to the listener, and the label child "text" holds the
        // caption.
        GameObject b = Tool.BldChild(n, parent).gameObject;
        b.AddComponent<BoxCollider>();
        Label("text", b.transform, text);
        UIEventListener.Get(b).onClick = click;
        return b;
    }
}
