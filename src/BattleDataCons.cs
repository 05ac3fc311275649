using UnityEngine;

public class BattleDataCons {
}
