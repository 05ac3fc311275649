using UnityEngine;

public class SettleUi {
}
