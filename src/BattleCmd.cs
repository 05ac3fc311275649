using UnityEngine;

public class BattleCmd {
}
