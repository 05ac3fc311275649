using UnityEngine;

public class ItemKey {
}
