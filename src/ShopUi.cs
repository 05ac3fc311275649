using UnityEngine;

public class ShopUi {
}
