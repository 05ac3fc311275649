using UnityEngine;

public class BattleData {
}
