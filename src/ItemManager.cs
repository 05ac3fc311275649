using UnityEngine;

public class ItemManager {
}
