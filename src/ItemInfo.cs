using UnityEngine;

public class ItemInfo {
}
