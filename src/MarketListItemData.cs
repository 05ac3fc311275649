using UnityEngine;

public class MarketListItemData {
}
