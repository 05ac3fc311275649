using UnityEngine;

public class BattleBagUI {
}
