using UnityEngine;

public class FUpgradeUI {
}
