using UnityEngine;

public class ClientBattleManager {
}
