using UnityEngine;

public class MarketMgr {
}
