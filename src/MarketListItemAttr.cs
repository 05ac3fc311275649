using UnityEngine;

public class MarketListItemAttr : MonoBehaviour {
}
