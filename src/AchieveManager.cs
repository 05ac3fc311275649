using UnityEngine;

public class AchieveManager {
}
