using UnityEngine;

public class BattleBeforeUI {
}
