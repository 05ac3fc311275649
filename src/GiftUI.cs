using UnityEngine;

public class GiftUI {
}
