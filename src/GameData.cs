using UnityEngine;

public class GameData {
}
