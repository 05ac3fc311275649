using UnityEngine;

public class AuctionStreetScene {
}
