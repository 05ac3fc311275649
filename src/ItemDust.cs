using UnityEngine;

public class ItemDust : ItemBase {
}
