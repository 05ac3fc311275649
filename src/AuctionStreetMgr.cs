using UnityEngine;

public class AuctionStreetMgr {
}
