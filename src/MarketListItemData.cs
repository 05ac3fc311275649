using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// One listing of the market as the server sends it (ProtocolConstants.MarketMsg fields): what is
/// sold (an item or a pet, described by data_json), its price in gold or bones, when it went up
/// and ends, and who sells it. uuid numbers the listings.
/// </summary>
public class MarketListItemData
{
    public int uuid;
    public MarketObjType objType;
    public string dataJson;
    public Hashtable data;
    public int price;
    public bool priceIsGold;
    public DateTime timeStart;
    public int timeLimit;
    public DateTime timeEnd;
    public string sellerId;
    public string sellerName;
    public string sellerDes;

    /// <summary>For an item: its id, bag index and count. For a pet: its data.</summary>
    public string itemId;
    public string itemIdx;
    public int num;
    public GameData pet;

    public MarketListItemData(Hashtable ht)
    {
        uuid = CommonUtils.GetVal<int>(ht, "uuid");
        objType = (MarketObjType)CommonUtils.GetVal<int>(ht, ProtocolConstants.MarketMsg.OBJ_TYPE);
        // data_json is a JSON text (or, from a data file, the table itself).
        object raw = ht[ProtocolConstants.MarketMsg.DATA_JSON];
        data = raw as Hashtable;
        if (data == null && raw != null)
        {
            dataJson = raw.ToString();
            data = JSONObject.ParseValue(dataJson) as Hashtable;
        }
        else if (data != null)
        {
            dataJson = JSONObject.ToString(data);
        }
        if (data == null)
        {
            data = new Hashtable();
        }
        price = CommonUtils.GetVal<int>(ht, ProtocolConstants.MarketMsg.PRICE);
        priceIsGold = CommonUtils.GetVal<bool>(ht, ProtocolConstants.MarketMsg.PRICE_IS_GOLD);
        timeStart = CommonUtils.GetVal<DateTime>(ht, ProtocolConstants.MarketMsg.TIME_START);
        timeLimit = CommonUtils.GetVal<int>(ht, ProtocolConstants.MarketMsg.TIME_LIMIT);
        timeEnd = CommonUtils.GetVal<DateTime>(ht, ProtocolConstants.MarketMsg.TIME_END);
        sellerId = CommonUtils.GetVal<string>(ht, ProtocolConstants.MarketMsg.SELLER_ID);
        sellerName = CommonUtils.GetVal<string>(ht, ProtocolConstants.MarketMsg.SELLER_NAME);
        sellerDes = CommonUtils.GetVal<string>(ht, ProtocolConstants.MarketMsg.SELLER_DES);

        if (objType == MarketObjType.Pet)
        {
            pet = new GameData();
            UserDataAction.ParseDogData(pet, data);
        }
        else
        {
            itemId = CommonUtils.GetVal<string>(data, "i");
            itemIdx = CommonUtils.GetVal<string>(data, "idx");
            num = Math.Max(1, CommonUtils.GetVal<int>(data, "n"));
        }
    }

    /// <summary>
    /// The name shown for the listing: the pet's name, or the item's name (its id when the item
    /// table lacks it) with the count.
    /// </summary>
    public string Name
    {
        get
        {
            if (pet != null)
            {
                return pet.Name;
            }
            StdItem std = ItemMgr.i[itemId];
            string n = std != null && !CommonUtils.IsEmpty(std.name) ? std.name : itemId;
            return num > 1 ? n + " x" + num : n;
        }
    }

    /// <summary>Listed by the player.</summary>
    public bool IsMine
    {
        get { return sellerId == DataFactory.MyUserId; }
    }
}
