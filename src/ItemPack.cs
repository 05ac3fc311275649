using UnityEngine;

public class ItemPack : ItemBase {
}
