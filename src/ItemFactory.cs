using UnityEngine;

public class ItemFactory {
}
