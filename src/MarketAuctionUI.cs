using UnityEngine;

public class MarketAuctionUI {
}
