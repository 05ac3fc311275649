using UnityEngine;

public class GiftManager {
}
